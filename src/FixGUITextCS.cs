/*
 * At start, sets this object's GUIText to the inspector text passed through ArabicFixer with both
 * options.
 */
using UnityEngine;
using ArabicSupport;

public class FixGUITextCS : MonoBehaviour {

	public string text;
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	
	void Start () {
        this.gameObject.guiText.text = ArabicFixer.Fix(text,tashkeel,hinduNumbers);
	}
	
	void Update () {
		
	}
}
