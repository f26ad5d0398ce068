using UnityEngine;

public class DamageBar : MonoBehaviour {
	public tk2dSprite DamageSlice;//The displaying bar[left ]
	public Transform HoldingBar;//The Parent Gameobject for bar[left]

	public int totalDamage;//The total damage
	public tk2dSprite[] DamageBarDisplay;//array containing each bar
	int activeDamage;
	MissionsManager missions;

	public GameOver gameOver;//the game over script
	public int DisplaySpace = 25;//The space between bars on GUI

	void OnEnable() {
		RepairPickUp.RepairCollected += RepairDamage;//event for Repair
		CarImpact.CarImpacted += RemoveDamageBar;//event car damaged
	}

	void OnDisable() {
		RepairPickUp.RepairCollected -= RepairDamage;//remove the  repair event
		CarImpact.CarImpacted -= RemoveDamageBar;//remove the car damaged event
	}
	
	// Use this for initialization
	void Awake () 
	{
		missions = GameObject.Find ("_Missions").GetComponent<MissionsManager>();
		// The bar count is read once and the key is deleted, so it defaults to 2 unless set again
		// before the next game. For example, 3 makes three bars and activeDamage starts at 2.
		totalDamage= PlayerPrefs.GetInt("CarRepairJ",2);//getting total car damage
		PlayerPrefs.DeleteKey("CarRepairJ");
		DamageBarDisplay = new tk2dSprite[totalDamage];//initializing the bars
		activeDamage = totalDamage - 1;
		DamageBarDisplay [0] = DamageSlice;
		
		for (int i = 1; i < DamageBarDisplay.Length; i++) 
		{
			DamageBarDisplay [i] = Instantiate (DamageSlice, Vector3.zero, Quaternion.identity) as tk2dSprite;
			DamageBarDisplay [i].transform.parent = HoldingBar;
			// Each copy sits DisplaySpace to the left of the previous one. With the default 25,
			// copies sit at x-25, x-50 and so on from the first bar.
			DamageBarDisplay [i].transform.localPosition = new Vector3 (DamageBarDisplay [i - 1].transform.localPosition.x - DisplaySpace, 0, 0);
		}
	}

	/// <summary>
	/// Each impact hides the rightmost visible bar. An impact with no bars left reports the
	/// destroyed car to the missions and ends the game.
	/// </summary>
	void RemoveDamageBar () 
	{
		if (activeDamage >= 0) 
		{
			DamageBarDisplay [activeDamage].gameObject.renderer.enabled = false;
			activeDamage--;
		} else 
		{
			if( gameOver)
			{
				if(missions != null)
				{
					missions.CheckMissions(MissionActions.CarDestroy, MissionGoals.Car, PlayerPrefs.GetInt("PlayCar", 0), true);
				}
				gameOver.EndGame(1);
			}
		}
	}

	//Called when a repair is collected
	public void RepairDamage ()
	{
		for (int i = 0; i < DamageBarDisplay.Length; i++) 
		{
			DamageBarDisplay [i].gameObject.renderer.enabled = true;
		}

		activeDamage = totalDamage - 1;
	}
}
