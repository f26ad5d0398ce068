/*
 * Plays one drift coin's feedback: the coin animation plus an explosion sprite scaled up linearly
 * from zero to ExplosionMax over ExplosionDuration seconds, after which the sprite is shrunk to
 * zero.
 */
using UnityEngine;
using System.Collections;

public class DriftCoinsEffect : MonoBehaviour
{
	public Animation Coin;
	public tk2dSprite CoinExplode;
	public float ExplosionDuration = 1;
	public float ExplosionMax = 1;
	
	void Awake()
	{
		
	}
	
	void Start()
	{
		
	}
	
	public void CoinEffect()
	{
		if (Coin)
		{
			Coin.Play();
		}
		if (CoinExplode)
		{
			StartCoroutine(ExplosionTween());
		}
	}
	
	/// <summary>
	/// Grows the explosion from zero to ExplosionMax over ExplosionDuration, then hides it.
	/// </summary>
	IEnumerator ExplosionTween()
	{
		for (float elapsed = 0; elapsed < ExplosionDuration; elapsed += Time.deltaTime)
		{
			// Halfway through a one-second tween with a max of 1, the scale is 0.5.
			SpriteTween(Vector3.one * (ExplosionMax * elapsed / ExplosionDuration), null);
			yield return null;
		}
		SpriteTween(Vector3.one * ExplosionMax, null);
		TweenComplete();
	}
	
	public void SpriteTween(Vector3 val, Hashtable hash)
	{
		CoinExplode.scale = val;
	}
	
	public void TweenComplete()
	{
		CoinExplode.scale = Vector3.zero;
	}
}
