/*
 * At start, shows the raw inspector text next to its ArabicFixer-reshaped form, without tashkeel
 * or Hindu numerals, in this GUIText.
 */
using UnityEngine;
using ArabicSupport;

public class SetArabicTextExample : MonoBehaviour {
	
	public string text;
	
	// Use this for initialization
	void Start () {
		this.gameObject.guiText.text = "This sentence (wrong display):\n" + text + "\n\nWill appear correctly as:\n" + ArabicFixer.Fix(text, false, false);
	}
	
	void Update() {
	
	}
		
}
