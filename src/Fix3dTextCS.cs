/*
 * At start, writes the inspector text, reshaped by ArabicFixer with the tashkeel and Hindu-numeral
 * options, into this object's TextMesh.
 */
using UnityEngine;
using ArabicSupport;

public class Fix3dTextCS : MonoBehaviour {
	public string text;
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	
	void Start () {        
     this.gameObject.GetComponent<TextMesh>().text = ArabicFixer.Fix(text,tashkeel , hinduNumbers);
	}
	
	void Update () {
		
	}
}
