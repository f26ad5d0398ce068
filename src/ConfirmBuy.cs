/*
 * Shows a purchase confirmation popup by moving it to its parent's origin, and hides it by parking
 * it at hidelocation. One of several message sprites is shown by index, along with the price and
 * balance text.
 */
using UnityEngine;

public class ConfirmBuy : MonoBehaviour
{
	public tk2dSprite[] BuyMessages;
	public tk2dTextMesh priceSprite;
	public tk2dTextMesh totalScoreSprite;
	
	public Vector3 hidelocation = new Vector3(3000,0,0);
		
	// Use this for initialization
	void Start ()
	{
		HidePopup();
		
		for(int i=0; i < BuyMessages.Length; i++)
		{
			BuyMessages[i].gameObject.renderer.enabled = false;
		}
	}
	
	public void DisplayPopup( int id=0, int price=0, int TotalScore=0)
	{
		transform.localPosition = Vector3.zero;
		if(BuyMessages.Length > 0)
		{
			for(int i=0; i < BuyMessages.Length; i++)
			{
				BuyMessages[i].gameObject.renderer.enabled = false;
			}
			// An id past the end shows no message, but the texts still update.
			if(id < BuyMessages.Length)		BuyMessages[id].gameObject.renderer.enabled = true;
			
			//sprite update
			if(priceSprite)
			{
				priceSprite.text = price.ToString();
				priceSprite.Commit();
			}
			
			if(totalScoreSprite)
			{
				totalScoreSprite.text = TotalScore.ToString();
				totalScoreSprite.Commit();
			}
		}
	}
	
	public void HidePopup()
	{
		transform.localPosition = hidelocation;
	}
}
