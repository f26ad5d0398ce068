using UnityEngine;

public class CoinsScore : MonoBehaviour {
	public tk2dTextMesh ScoreDisplay;//Text for score on GUI
	public int CoinValue = 10;//default coin value to be given
	public int CurrentScore;//Total Score during game
	public bool DisableCoinCounting;//enable or disable coin counting

	public AudioClip ScoreAddAudio;//The audio when AddScore function is called
	public AudioClip ScoreCountAudio;//The Audio when ScoreUpdate is called

	MissionsManager missions;

	void OnEnable () 
	{
		if(!DisableCoinCounting)
		{
			CoinCollect.CoinCollected += ScoreUpdate;
		}
	}

	void OnDisable () 
	{
		if(!DisableCoinCounting)
		{
			CoinCollect.CoinCollected -= ScoreUpdate;//remove this event from listeners
		}
	}
	
	void Awake () 
	{
		missions = GameObject.Find ("_Missions").GetComponent<MissionsManager>();
	}

	// Use this for initialization
	void Start () 
	{
		ScoreDisplay.text = CurrentScore.ToString();//Current Score
		ScoreDisplay.Commit ();//Score Updated
	}

	//This is the function called when the Coin Collection Scripts Triggers
	public void ScoreUpdate () 
	{
		CurrentScore+=CoinValue;
		ScoreDisplay.text = CurrentScore.ToString(); //the current coins collected
		ScoreDisplay.Commit ();

		if (ScoreCountAudio && audio) 
		{
			audio.PlayOneShot(ScoreCountAudio, 0.5f);// playing the collection sound effect, if given
		}
	}

	// Add function to add score directly
	public void AddScore(int Score)
	{
		if(Score>0)
		{
			ScoreDisplay.text = ScoreDisplay.text + " +" + Score.ToString(); //Displaying  the added score on the gui text with sign +
			if (ScoreAddAudio && audio) //playing the sound effect while score is added
			{

				audio.PlayOneShot(ScoreAddAudio, 0.5f);
			}
			ScoreDisplay.Commit ();	
			CurrentScore+=Score;//adding the score
			Invoke ("DisplayText", 2f);//displays only the current score after 2 seconds
		}
		

	}

	// Subtract function to Subtract score directly
	public void SubtractScore(int Score)
	{
		if(Score<=CurrentScore)//checking the score to be subtract is smaller than the current score
		{
			ScoreDisplay.text = ScoreDisplay.text + " - " + Score.ToString();//Displaying  the subtracted score on the gui text with sign -
			ScoreDisplay.Commit ();
			CurrentScore-=Score;
			Invoke ("DisplayText", 2f);
		}
		
	}

	//This function is to Reset the score to zero
	public void ScoreReset () 
	{
		CurrentScore = 0;
		ScoreDisplay.text = CurrentScore.ToString();
		ScoreDisplay.Commit ();
	}

	public void SetScore(int Score) {
		CurrentScore = Score;
		ShowScore(Score);
	}

	#region Private functions
	/// <summary>
	/// Only updates the text; CurrentScore is left unchanged.
	/// </summary>
	public void ShowScore(int Score) {
		ScoreDisplay.text =Score.ToString();
		ScoreDisplay.Commit ();
	}

	//displaying the current score
	private void  DisplayText()
	{
		ScoreDisplay.text = CurrentScore.ToString();
		ScoreDisplay.Commit ();

		if (missions) 
		{
			missions.CheckMissions(MissionActions.Collect, MissionGoals.PerMissionCoins, CurrentScore);
		}
	}

	#endregion
}
