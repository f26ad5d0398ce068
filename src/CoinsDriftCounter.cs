/*
 * Tracks drift scoring for a run. DisplayCoin bumps the running score and plays coin effects in
 * rotation. ConfirmScore banks that score into the final total, the stage best and missions. A car
 * impact wipes the unbanked score. Both scoring calls do nothing once the game is finished or when
 * no GameOver is set.
 */
using UnityEngine;

	public class CoinsDriftCounter : MonoBehaviour
	{
		public DriftCoinsEffect[] Coins;
		public CoinsScore ScoreDisplay;
		public CoinsScore FinalDisplay;
		public tk2dTextMesh highestDriftScore;
		public GameOver gameOver;

		private MissionsManager missions;
		private int currentHighestDrift;
		/// <summary>
		/// Index of the next coin effect, cycling through Coins.
		/// </summary>
		private int currentCoin;

		void Awake()
		{
			missions = GameObject.Find("_Missions").GetComponent<MissionsManager>();
		}

		void OnEnable()
		{
			CarImpact.CarImpacted += DamageResetScore;
		}
		
		void OnDisable()
		{
			CarImpact.CarImpacted -= DamageResetScore;
		}
	
		public void DisplayCoin()
		{
			if (gameOver && !gameOver.GameFinished)
			{
				if (ScoreDisplay)
				{
					ScoreDisplay.ScoreUpdate();
				}
				// Each drift coin plays the next coin effect in turn.
				if (Coins.Length > 0)
				{
					Coins[currentCoin].CoinEffect();
					currentCoin = (currentCoin + 1) % Coins.Length;
				}
			}
		}
		
		public void ConfirmScore()
		{
			if (gameOver && !gameOver.GameFinished)
			{
				if (CryptoPlayerPrefs.HasKey("SelectedStage"))
				{
					int maxDrift = 0;
					// The per-stage best key is the prefix plus the selected stage number, so
					// stage 3 reads StageMaxDrift3. A missing key is created as 0.
					if (CryptoPlayerPrefs.HasKey("StageMaxDrift" + CryptoPlayerPrefs.GetInt("SelectedStage").ToString()))
					{
						maxDrift = CryptoPlayerPrefs.GetInt("StageMaxDrift" + CryptoPlayerPrefs.GetInt("SelectedStage").ToString());
					}
					else
					{
						CryptoPlayerPrefs.SetInt("StageMaxDrift" + CryptoPlayerPrefs.GetInt("SelectedStage").ToString(), 0);
						maxDrift = 0;
					}
				
					//Save maxScore
					if (ScoreDisplay.CurrentScore > maxDrift)
					{
						CryptoPlayerPrefs.SetInt("StageMaxDrift" + CryptoPlayerPrefs.GetInt("SelectedStage").ToString(), ScoreDisplay.CurrentScore);
					}
					
					// Holds the best banked drift of this session, which is shown apart from the
					// saved stage best.
					if (currentHighestDrift < ScoreDisplay.CurrentScore)
					{
						currentHighestDrift = ScoreDisplay.CurrentScore;
					}
					if (highestDriftScore != null)
					{
						highestDriftScore.text = currentHighestDrift.ToString();
						highestDriftScore.Commit();
					}
				}
				
				if (missions != null)
				{
					missions.CheckMissions(MissionActions.Drift, MissionGoals.DriftScore, ScoreDisplay.CurrentScore, false);
				}
				FinalDisplay.AddScore(ScoreDisplay.CurrentScore);
				// Resetting after adding keeps each drift from being banked twice.
				ScoreDisplay.ScoreReset();
			}
		}

		public void DamageResetScore()
		{
			ScoreDisplay.ScoreReset();
		}
	}
