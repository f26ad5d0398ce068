/*
 * Chooses up to three unfinished missions into the PlayerPrefs slots "Active1" to "Active3" and
 * shows them in the display slots. It then checks gameplay events against those missions. A
 * mission stays unfinished while no encrypted "Mission"+index key exists. CheckMissions walks the
 * active slots, and ProcessMission flags a met goal by storing the mission index under encrypted
 * "Reward"+slot. MissionsRewarding reads that flag to pay out and mark the mission finished, then
 * calls MissionsStart again.
 */
using UnityEngine;
using System.Collections;

public class MissionsManager : MonoBehaviour {

	public Mission[] missions;
	public DisplayMission[] displayMission;
	public Transform MissionSuccessDisplay;
	public ArabicDisplay MissionDetails;
	public int TotalChecked = 1;
	public bool MissionsEnabled = true;

	// Use this for initialization
	void Start () 
	{
		MissionsStart ();
	}

	public void MissionsStart()
	{
		if(MissionsEnabled)
		{
			// Clears old slots first, so a slot that gets nothing this time stays empty instead of
			// keeping a previous mission.
			PlayerPrefs.DeleteKey ("Active" + 1);
			PlayerPrefs.DeleteKey ("Active" + 2);
			PlayerPrefs.DeleteKey ("Active" + 3);

			TotalChecked = 1;
			// Scans missions in index order. For example, with missions 0 and 2 finished, slots 1
			// to 3 receive indexes 1, 3 and 4.
			for (int i = 0; i < missions.Length; i++) 
			{
				if (!CryptoPlayerPrefs.HasKey ("Mission" + i)) 
				{
					PlayerPrefs.SetInt ("Active" + TotalChecked, i);
					TotalChecked++;
					// TotalChecked starts at 1 and ends one past the last filled slot, so at most
					// three slots are filled.
					if (TotalChecked > 3) 
					{
						break; 
					}
				}
			}

			// Display slot i shows active slot i+1, and display slots with no active mission are
			// blanked.
			for (int i = 0; i < displayMission.Length; i++) 
			{
				int tempID = i + 1;
				if (PlayerPrefs.HasKey ("Active" + tempID)) 
				{
					if (displayMission [i]) 
					{
						displayMission [i].MissionInfo (missions [PlayerPrefs.GetInt ("Active" + tempID)].rewardAmount.ToString (), missions [PlayerPrefs.GetInt ("Active" + tempID)].missionDescription);
					}
				} else 
				{
					if (displayMission [i]) 
					{
						displayMission [i].MissionInfo (string.Empty, string.Empty);
					}
				}
			}
		}else 
		{
			for (int i = 0; i < displayMission.Length; i++) 
			{
				if (displayMission [i]) 
				{
					displayMission [i].MissionInfo (string.Empty, string.Empty);
				}
			}
		}
	}

	/// <summary>
	/// Compares checkValue with the goalAmount of each active mission whose action and goal match.
	/// ExactCheck requires equality instead of reaching or passing the goal.
	/// </summary>
	public void CheckMissions(MissionActions mAction, MissionGoals mGoal, float checkValue, bool ExactCheck = false)
	{
		if (MissionsEnabled) 
		{
			for (int i = 1; i <= 3; i++) 
			{
				if (PlayerPrefs.HasKey ("Active" + i)) 
				{
					int missionID = PlayerPrefs.GetInt ("Active" + i);

					// Skips a stored index that lies beyond the current missions array.
					if(missionID < missions.Length)
					{
						ProcessMission (missionID, mAction, mGoal, checkValue, i, ExactCheck);
					}
				}
			}
		}
	}

	private void ProcessMission(int mId, MissionActions mAction, MissionGoals mGoal, float checkValue, int activeId = 1, bool ExactCheck = false)
	{
		if (missions [mId].missionAction == mAction && missions [mId].missionGoal == mGoal) 
		{
			if (ExactCheck) 
			{
				if (checkValue == missions [mId].goalAmount) 
				{
					Debug.Log ("Exact Reward Mission" + activeId + mId);
					// The success panel appears only the first time a slot is flagged, while the
					// stored index is written again each time the goal is met.
					if (!CryptoPlayerPrefs.HasKey("Reward" + activeId)) 
					{
						StartCoroutine(DisplayInGameMission(mId));
					}
					CryptoPlayerPrefs.SetInt ("Reward" + activeId , mId);
				}
			} else if (checkValue >= missions [mId].goalAmount) 
			{
				Debug.Log ("Reward Mission" + activeId + mId);
				if (!CryptoPlayerPrefs.HasKey("Reward" + activeId)) 
				{
					StartCoroutine(DisplayInGameMission(mId));
				}
				CryptoPlayerPrefs.SetInt ("Reward" + activeId , mId);
			}
		}
	}

	public IEnumerator DisplayInGameMission(int mId)
	{
		// Moves the success panel into view at y -50 for six seconds, then back to y 100.
		MissionSuccessDisplay.localPosition = new Vector3 (0,-50,0);
		MissionDetails.ShowText (missions [mId].missionDescription);

		yield return new WaitForSeconds (6f);

		MissionSuccessDisplay.localPosition = new Vector3 (0,100,0);
	}

}
