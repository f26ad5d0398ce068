/*
 * Handles one coin inside a coin shape: its animation runs only while it is visible, and a car
 * touching it raises the static CoinCollected event, tells the root CoinShape, plays the collect
 * animation and sound, and hides the coin a second later.
 */
using UnityEngine;

public class CoinCollect : MonoBehaviour
{
	private CoinShape coinShape;
	private Renderer shapeRenderer;
	private Collider shapeCollider;
	private Animation shapeAnimation;

    public delegate void CoinCollectedHandler();
    public static event CoinCollectedHandler CoinCollected;
	
	void Awake()
	{
		coinShape = gameObject.transform.root.gameObject.GetComponent<CoinShape>();
		shapeRenderer = gameObject.renderer;
		shapeCollider = gameObject.collider;
		shapeAnimation = gameObject.animation;
	}
	
	void OnBecameVisible()
	{
		shapeAnimation.Play();
	}
	
	void OnBecameInvisible()
	{
		shapeAnimation.Stop();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Car")
		{
			// Disabling the collider at once stops a second trigger from counting the same coin.
			shapeCollider.enabled = false;
			
			if (	CoinCollected != null )
				CoinCollected();
			
			if (coinShape)
			{
				coinShape.CoinTaken();
				
				Invoke("HideCoin",1);
		
				shapeAnimation.CrossFade("Coin Collect");
				
				if(audio)	audio.Play();
			}
		}
	}
	
	void HideCoin()
	{
		shapeCollider.enabled = false;
		shapeRenderer.enabled = false;
		shapeAnimation.Stop();
		
	}
}
