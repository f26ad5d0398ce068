/*
 * Defines the action and goal categories that missions are matched on. It also defines a
 * serializable mission record that pairs one action and goal with a target amount, a description
 * and a reward.
 */
using UnityEngine;

public enum MissionActions {Collect, Race, Drift, Special, CarDestroy}
public enum MissionGoals { PerMissionCoins, TotalCoins, TimeCrossed, YellowCars, RaceMaster, RaceVsAI, RaceBattle, PerRoundDrift, TotalDrift, NOS, Shield, Horn, Jump, Fire, Slow, Car, DriftScore, Fuel }
public enum MissionReward{ Gold}

[System.Serializable]
public class Mission 
{
	public MissionActions missionAction;

	public MissionGoals missionGoal;

	/// <summary>
	/// MissionsManager compares reported values against this threshold, with &gt;= or, for exact
	/// checks, ==.
	/// </summary>
	public int goalAmount;

	public string missionDescription;

	public MissionReward rewardType;

	public int rewardAmount;
}
