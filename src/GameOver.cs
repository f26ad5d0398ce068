using UnityEngine;

public class GameOver : MonoBehaviour
{
	public tk2dSprite[] GameOverMessages;
	public bool GameFinished;
	
	/// <summary>
	/// Hiding moves the popup off screen, as the other popups are hidden.
	/// </summary>
	public Vector3 hidelocation = new Vector3(3000,0,0);
	
	void Start ()
	{
		transform.localPosition = hidelocation;
		
		for(int i=0; i < GameOverMessages.Length; i++)
		{
			GameOverMessages[i].gameObject.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Ends the game and shows the popup with message id only, e.g. 0 for no fuel, 1 for a wrecked car.
	/// </summary>
	public void EndGame(int id)
	{
		GameFinished = true;
		transform.localPosition = Vector3.zero;
		for(int i=0; i < GameOverMessages.Length; i++)
		{
			GameOverMessages[i].gameObject.renderer.enabled = (i == id);
		}
	}
}
