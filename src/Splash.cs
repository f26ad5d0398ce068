/*
 * Shows each splash sprite alone for waitTime seconds in order, then loads the Loading scene
 * asynchronously and clears levelToLoad.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour
{
	public tk2dSprite[] splashScreens;
	
	public float waitTime = 3;
	
	public static string levelToLoad = string.Empty;
	
	void Start()
	{
		StartCoroutine (SplashDisplay ());
	}
	
	IEnumerator SplashDisplay()
	{
		int currentSplash = 0;
		
		while(true)
		{
			foreach(tk2dSprite splashScreen in splashScreens)
			{
				splashScreen.renderer.enabled = false;
			}
			
			splashScreens[currentSplash].renderer.enabled = true;
			
			yield return new WaitForSeconds(waitTime);
			
			currentSplash ++;
			// Breaking once the index reaches the array length ends the sequence after the last
			// sprite.
			if(currentSplash == splashScreens.Length)	break;
		}
		StartCoroutine (LoadStage ("Loading"));
	}
	
	IEnumerator LoadStage(string levelName)
	{
		AsyncOperation syncOp = Application.LoadLevelAsync(levelName);
		
		levelToLoad = string.Empty;
		
		while(!syncOp.isDone)	yield return null;
	}
}
