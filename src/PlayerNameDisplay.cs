/*
 * Forwards a player name to its ArabicDisplay, if one is assigned.
 */
using UnityEngine;

public class PlayerNameDisplay : MonoBehaviour {

	public ArabicDisplay pText;

	public void PlayerInfo(string pName)
	{
		if (pText != null)
		{
			pText.ShowText (pName);
		}
	}
}
