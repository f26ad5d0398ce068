/*
 * Shows the first totalDisplay sprites and hides the rest, so a level of 3 on five sprites lights
 * three.
 */
using UnityEngine;

public class DisplayBar : MonoBehaviour
{
	
	public tk2dSprite[] BarSprites;
	
	public void UpdateBar(int totalDisplay=0)
	{
		for(int i = 0; i < BarSprites.Length; i ++)
		{
			if (i < totalDisplay)	BarSprites[i].gameObject.renderer.enabled = true;
			else	BarSprites[i].gameObject.renderer.enabled = false;
		}
	}
}
