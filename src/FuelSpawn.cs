/*
 * Moves the single fuel canister to a new spawn point each time it is collected, counting pickups
 * for missions, the saved per-stage best and an on-screen counter. With maxCollectible at -1, the
 * choice of points widens by tier as pickups add up. Otherwise any point is used until the limit
 * is passed, after which the canister is disabled and moved away and the tracker hidden.
 */
using UnityEngine;

public class FuelSpawn : MonoBehaviour
{
	public Transform[] SpawnPoints;
	public FuelCollect FuelCanister;
	
	/// <summary>
	/// A value of -1 means unlimited pickups with tiered spawning, and any other value is a pickup
	/// cap.
	/// </summary>
	public int maxCollectible = -1;
	public tk2dSprite trackerSprite;
	private int totalCollected;
	public tk2dTextMesh fuelText;

	public int easySpawnPoints = 10;
	public int mediumSpawnPoints = 20;
	
	public int easyTotal = 20;
	public int mediumTotal = 30;
	
	private MissionsManager missions;
	
	void Awake()
	{
		missions = GameObject.Find("_Missions").GetComponent<MissionsManager>();
	}
	
	void OnEnable()
	{
		FuelCanister.FuelCollected += RespawnCanister;
	}
	
	void OnDisable()
	{
		FuelCanister.FuelCollected -= RespawnCanister;
	}
	
	void Start()
	{
		// If the tier sizes are out of order or exceed the point count, both tiers fall back to
		// every point. For example, easy 10 with only 8 points gives 8 and 8.
		if((easySpawnPoints > mediumSpawnPoints) || (easySpawnPoints > SpawnPoints.Length) || (mediumSpawnPoints > SpawnPoints.Length))
			easySpawnPoints = mediumSpawnPoints = SpawnPoints.Length;
	}
	
	void RespawnCanister()
	{
		totalCollected++;
		
		if (missions)
		{
			missions.CheckMissions(MissionActions.Collect, MissionGoals.Fuel, totalCollected, false);
		}
		
		if (CryptoPlayerPrefs.HasKey("SelectedStage"))
		{
			int maxFuel = 0;
			// Reads StageMaxFuel plus the selected stage number, creating the key as 0 if it is
			// absent.
			if (CryptoPlayerPrefs.HasKey("StageMaxFuel" + CryptoPlayerPrefs.GetInt("SelectedStage").ToString()))
			{
				maxFuel = CryptoPlayerPrefs.GetInt("StageMaxFuel" + CryptoPlayerPrefs.GetInt("SelectedStage").ToString());
			}
			else
			{
				CryptoPlayerPrefs.SetInt("StageMaxFuel" + CryptoPlayerPrefs.GetInt("SelectedStage").ToString(), 0);
				maxFuel = 0;
			}		
			
			//Save maxFuel
			if (totalCollected > maxFuel)
			{	
				CryptoPlayerPrefs.SetInt("StageMaxFuel" + CryptoPlayerPrefs.GetInt("SelectedStage").ToString(), totalCollected);
			}
			
			// The counter text only updates when a stage is selected.
			if (fuelText != null)
			{
				fuelText.text = totalCollected.ToString();
				fuelText.Commit();
			}
		}
		
	if (maxCollectible == -1)
	{
		int arrayNumber = 0;
		// With defaults, pickups 1–20 use the first 10 points, 21–50 the first 20, then all
		// points. Picking the spot the canister already occupies picks again from the same tier,
		// without counting the pickup again.
		do
		{
		if(totalCollected <= easyTotal)
			arrayNumber = UnityEngine.Random.Range(0, easySpawnPoints);
		else if(totalCollected <= (easyTotal + mediumTotal))
			arrayNumber = UnityEngine.Random.Range(0, mediumSpawnPoints);
		else
			arrayNumber = UnityEngine.Random.Range(0, SpawnPoints.Length);
		}
		while (FuelCanister.gameObject.transform.position == SpawnPoints[arrayNumber].transform.position);
			
		FuelCanister.gameObject.transform.position = SpawnPoints[arrayNumber].transform.position;
	}	
	else
	{
		// With a cap of 5, pickups 1 to 5 respawn the canister and the sixth removes it.
		if (totalCollected <= maxCollectible)
		{
			int arrayNumber = UnityEngine.Random.Range(0, SpawnPoints.Length);
			FuelCanister.gameObject.transform.position = SpawnPoints[arrayNumber].transform.position;
		}
		else
		{
			FuelCanister.collider.enabled = false;
			FuelCanister.transform.position = new Vector3(1024, 0, 0);
			if (trackerSprite)
			{
				trackerSprite.renderer.enabled = false;
			}
		}
	}
	}
}
