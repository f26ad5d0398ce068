/*
 * Drives the game through GameTest's Play commands, then reads back what they leave behind: plain
 * PlayerPrefs for active mission slots and the repair level, CryptoPlayerPrefs for mission
 * rewards, stage bests and mission flags, and shown texts and component state for the display.
 * Each test sets its starting prefs before the first Play call that reads them, so the game sees
 * them when it starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void SlotsTakeUnfinishedMissionsAndExactGoalsNeedTheExactValue()
	{
		CryptoPlayerPrefs.SetInt("Mission0", 1);
		CryptoPlayerPrefs.SetInt("Mission2", 1);
		Play("pref:PlayCar:1", "play");
		// With missions 0 and 2 marked done, slot 1 takes mission 1 and slot 2 takes mission 3,
		// the next unfinished ones in order.
		Assert.Equal(new[] { 1, 3 }, new[] { 1, 2 }.Select(i => PlayerPrefs.GetInt("Active" + i)));
		Assert.False(PlayerPrefs.HasKey("Active3"));
		Assert.Equal("", Text("Mission3Reward"));
		Play("hit", "hit", "hit");
		// Three hits while PlayCar is 1 earn no Reward2; the later run with PlayCar 0 earns it, so
		// the goal checks the exact car value.
		Assert.False(CryptoPlayerPrefs.HasKey("Reward2"));
		Play("pref:PlayCar:0", "play", "drift", "drift", "drift", "drift", "drift", "confirm", "hit", "hit", "hit");
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("Reward1"));
		Assert.Equal(3, CryptoPlayerPrefs.GetInt("Reward2"));
	}

	[Fact]
	public void DriftBestIsKeptPerStage()
	{
		Play("play", "drift", "drift", "drift", "confirm", "drift", "confirm");
		// Three drifts make 15, and a later one-drift run, worth 5, doesn't lower the stage best.
		Assert.Equal(15, CryptoPlayerPrefs.GetInt("StageMaxDrift1"));
		Assert.Equal("15", Text("BestDrift"));
		CryptoPlayerPrefs.SetInt("SelectedStage", 2);
		Play("drift", "confirm");
		// Stage 2 keeps a best of its own, and stage 1's 15 is left as it was.
		Assert.Equal(5, CryptoPlayerPrefs.GetInt("StageMaxDrift2"));
		Assert.Equal(15, CryptoPlayerPrefs.GetInt("StageMaxDrift1"));
	}

	[Fact]
	public void SavedRepairLevelGivesTheBarsOnceUntilTheGameEnds()
	{
		Play("pref:CarRepairJ:3", "play");
		// The saved level is read once and its key deleted, so a later game doesn't get the bars
		// again.
		Assert.False(PlayerPrefs.HasKey("CarRepairJ"));
		tk2dSprite[] bars = Get<DamageBar>("Damage").DamageBarDisplay;
		// Level 3 gives three bars, each 25 units left of the one before, starting at x 0.
		Assert.Equal(new[] { 0f, -25f, -50f }, bars.Select(b => b.transform.localPosition.x));
		Play("hit", "hit", "hit");
		Assert.True(bars.All(b => !b.renderer.enabled));
		// Three hits use up the three bars without ending the game; only the fourth hit ends it.
		Assert.False(Get<GameOver>("GameOver").GameFinished);
		Play("hit");
		Assert.True(Get<GameOver>("GameOver").GameFinished);
	}

	[Fact]
	public void EachFuelPickupCountsOnceAndSpawnsWithinItsTier()
	{
		Play("play");
		Transform canister = GameObject.Find("FuelCanister").transform;
		for (int i = 1; i <= 12; i++)
		{
			Play("fuel");
			Assert.Equal(i.ToString(), Text("FuelCount"));
			Assert.Equal(i, CryptoPlayerPrefs.GetInt("StageMaxFuel1"));
			// The spawn range widens with the count: x up to 600 for pickups 1–2, up to 1800 for
			// 3–4 and up to 3000 from 5 on.
			Assert.InRange(canister.position.x, 0, i <= 2 ? 600 : i <= 4 ? 1800 : 3000);
		}
	}

	[Fact]
	public void PastTheCapTheCanisterIsParkedAndItsTrackerHidden()
	{
		Play("play", "cap:1", "fuel");
		// With a cap of 1, the first pickup still shows the tracker; the second, past the cap,
		// parks the canister at (1024,0,0) with its collider off.
		Assert.True(Shown("TrackerArrow"));
		Play("fuel");
		Assert.Equal(new Vector3(1024, 0, 0), GameObject.Find("FuelCanister").transform.position);
		Assert.False(GameObject.Find("FuelCanister").collider.enabled);
		Assert.False(Shown("TrackerArrow"));
	}

	[Fact]
	public void OnlyTheCarCollectsCoins()
	{
		Play("play");
		// A coin touched by the wall rather than the car scores nothing and keeps its collider on,
		// so the car can still collect it.
		Engine.Trigger(GameObject.Find("Coin1"), GameObject.Find("Wall"));
		Assert.Equal(0, Get<CoinsScore>("Score").CurrentScore);
		Assert.True(GameObject.Find("Coin1").collider.enabled);
	}

	[Fact]
	public void LeaderboardShowsFiveRowsAndSkipsAMissingAvatar()
	{
		Play("menu", "login:Ann");
		foreach (string name in new[] { "A", "B", "C", "D", "E", "F" }) Play("friend:" + name + ":10");
		// With friend E's picture answer removed, its download fails: row 5 gets no texture and
		// the error is logged.
		Engine.Web.Remove("http://graph.facebook.com/e/picture?type=normal");
		Play("leaderboard", "wait:0.1");
		Assert.Equal("E", Text("Leader5NameText"));
		Assert.Equal("5", Text("Leader5Rank"));
		Assert.Null(GameObject.Find("Leader5Avatar").renderer.material.mainTexture);
		Assert.Contains("Error attempting to load profile image: Could not resolve host: graph.facebook.com", Engine.Log);
	}
}
