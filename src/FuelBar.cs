using UnityEngine;

public class FuelBar : MonoBehaviour
{
	public tk2dSprite FuelSlice;//The bar, scaled along x by the fuel left
	public float TotalFuel = 100;
	public float FuelPerSecond = 2;
	public float CurrentFuel;
	public GameOver gameOver;
	
	void Start ()
	{
		CurrentFuel = TotalFuel;
	}
	
	/// <summary>
	/// Fuel runs down with time; when it runs out the game ends with message 0.
	/// </summary>
	void Update ()
	{
		if (CurrentFuel > 0 && !gameOver.GameFinished)
		{
			CurrentFuel -= FuelPerSecond * Time.deltaTime;
			if (CurrentFuel <= 0)
			{
				CurrentFuel = 0;
				gameOver.EndGame(0);
			}
			FuelSlice.scale = new Vector3(CurrentFuel / TotalFuel, 1, 1);
		}
	}
	
	public void FuelRefill()
	{
		CurrentFuel = TotalFuel;
	}
}
