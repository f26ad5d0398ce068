/*
 * Fills one mission slot by setting the reward text directly and passing the description through
 * an ArabicDisplay, each only if it is assigned.
 */
using UnityEngine;

public class DisplayMission : MonoBehaviour {

	public tk2dTextMesh rewardText;
	public ArabicDisplay missionText;

	public void MissionInfo(string rewardAmount, string missionDescription)
	{
		if (rewardText != null)
		{
			rewardText.text = rewardAmount;
			rewardText.Commit ();
		}

		if (missionText)
		{
			missionText.ShowText(missionDescription);
		}
	}
}
