using UnityEngine;

public class MainMenuManager : MonoBehaviour
{
	public tk2dTextMesh goldText;
	public Transform rateusPopup;
	
	public Vector3 hidelocation = new Vector3(3000,0,0);
	
	/// <summary>
	/// Adds to the player's saved gold and shows the new total.
	/// </summary>
	public void GiveGold(int gold)
	{
		CryptoPlayerPrefs.SetInt("Gold", CryptoPlayerPrefs.GetInt("Gold") + gold);
		if (goldText)
		{
			goldText.text = CryptoPlayerPrefs.GetInt("Gold").ToString();
			goldText.Commit();
		}
	}
	
	public void HidePopup(Transform popup)
	{
		popup.localPosition = hidelocation;
	}
}
