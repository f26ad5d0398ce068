/*
 * Writes a string into the assigned tk2d text mesh and commits it, doing nothing when no mesh is
 * set.
 */
using UnityEngine;

public class ArabicDisplay : MonoBehaviour {

	public tk2dTextMesh ArabicText;
	public string ArabicString;

	public void ShowText (string displayText)
	{
		if (ArabicText) 
		{
			ArabicText.text = displayText;
			ArabicText.Commit();
		}
	}
}
