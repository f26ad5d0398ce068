using UnityEngine;
using System.Collections;

public class LeaderBoardPlayer : MonoBehaviour {

	public PlayerNameDisplay playerName;
	public tk2dTextMesh playerRank;
	public tk2dTextMesh playerScore;
	public GameObject avatar;

	/// <summary>
	/// Fills one leaderboard row and starts loading the user's avatar.
	/// </summary>
	public void DisplayDetails (string pName, string pRank, string pScore = "", string userid = "") 
	{
		if (playerName != null) 
		{
			playerName.PlayerInfo(pName);
		}

		if (playerRank != null) 
		{
			playerRank.text = pRank;
			playerRank.Commit();
		}

		if (playerScore != null) 
		{
			playerScore.text = pScore;
			playerScore.Commit();
		}

		StartCoroutine (LoadAvatar (userid));
	}


	/// <summary>
	/// Fetches the public avatar of the user from the Graph API.
	/// </summary>
	IEnumerator LoadAvatar (string userId)
	{
		string url = "http://graph.facebook.com/" + userId+ "/picture?type=normal";
		WWW www = new WWW(url);

		// Wait for download to complete
		yield return www;

		// Defensive coding to not let it get stuck waiting.
		// In case user has lost internet connection, return.
		float elapsedTime = 0.0f;

		// This loop only runs if the yield above ends early, and it stops after about four seconds
		// of frame time.
		while (!www.isDone)
		{
			elapsedTime += Time.deltaTime;

			if (elapsedTime >= 4.0f)
			{	// Taking too long, bail and leave image blank
				break;
			}		
			yield return null;	
		}

		// Error downloading image
		if (!string.IsNullOrEmpty(www.error)) 
		{
			Debug.Log("Error attempting to load profile image: " + www.error);
		}
		else
		{
			// The avatar is applied only when no download error was reported.
			avatar.renderer.material.mainTexture = www.texture;
		}
	}
}
