// Stand-in for CryptoPlayerPrefs: ints kept in PlayerPrefs under a hashed key, the value masked by
// that hash, so neither reads as plain and they stay apart from plain PlayerPrefs keys.
using UnityEngine;

public static class CryptoPlayerPrefs
{
	static int Hash(string key)
	{
		int h = -2128831035;
		foreach (char c in key) h = (h ^ c) * 16777619;
		return h;
	}

	static string Key(string key) { return "cpp" + Hash(key).ToString("x8"); }

	public static bool HasKey(string key) { return PlayerPrefs.HasKey(Key(key)); }
	public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? PlayerPrefs.GetInt(Key(key)) ^ Hash(key + "#") : defaultValue; }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(Key(key), value ^ Hash(key + "#")); }
	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(Key(key)); }
}
