/*
 * At start, pays out every slot that MissionsManager flagged under encrypted "Reward"+slot. For
 * each slot it marks the mission finished, grants its gold and shows it in the popup for five
 * seconds. Afterwards the popup moves off screen and MissionsStart refills the active slots
 * without the finished missions.
 */
using UnityEngine;
using System.Collections;

public class MissionsRewarding : MonoBehaviour {

	public Transform MissionRewardPopup;

	public MainMenuManager mainMenuManager;
	public MissionsManager missionManager;
	public DisplayMission displayMission;

	public Vector3 HideObject = new Vector3(3000,0,0);

	// Use this for initialization
	void Start () 
	{
		DoReward ();
	}
	
	public void DoReward () 
	{
		StartCoroutine ("RewardMissions");
	}

	IEnumerator RewardMissions () 
	{
		for (int i = 1; i <= 3; i++) 
		{
			if (CryptoPlayerPrefs.HasKey ("Reward" + i)) 
			{
				Debug.Log ("Mission" + CryptoPlayerPrefs.GetInt ("Reward" + i));
				// Setting "Mission"+index is what makes MissionsStart skip this mission from now
				// on.
				CryptoPlayerPrefs.SetInt ("Mission" + CryptoPlayerPrefs.GetInt ("Reward" + i), 1);

				if (mainMenuManager) 
				{
					mainMenuManager.GiveGold(missionManager.missions [ CryptoPlayerPrefs.GetInt ("Reward" + i)].rewardAmount);
				}

				if ( MissionRewardPopup ) 
				{
					MissionRewardPopup.localPosition = Vector3.zero;
					if( displayMission )
					{
						displayMission.MissionInfo(missionManager.missions [ CryptoPlayerPrefs.GetInt ("Reward" + i)].rewardAmount.ToString(), missionManager.missions [ CryptoPlayerPrefs.GetInt ("Reward" + i)].missionDescription);
					}

				}

				// Deleting the flag keeps a slot from being paid again on the next start.
				CryptoPlayerPrefs.DeleteKey("Reward" + i);
				yield return new WaitForSeconds (5f);
			}
		}

		if ( MissionRewardPopup ) 
		{
			// HideObject defaults to an x of 3000, which places the popup off screen.
			MissionRewardPopup.localPosition = HideObject;
		}
		missionManager.MissionsStart ();
	}
}
