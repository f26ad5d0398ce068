/*
 * Counts down the remaining coins and tells RandomCoins once the last is taken.
 */
using UnityEngine;

public class CoinShape : MonoBehaviour
{
	public int TotalCoins;
	public RandomCoins randomCoins;
	
	public void CoinTaken()
	{
		TotalCoins--;
		if (TotalCoins <= 0)
		{
			randomCoins.CoinsEnded();
		}
	}
}
