/*
 * Holds one car's price, lock state, upgrade levels and per-level upgrade price tables, and pushes
 * the four current levels to optional bar displays.
 */
using UnityEngine;

public class CarInformation : MonoBehaviour
{
	public int CarId;
	public int CarPrice = 100000;
	public int Engine;
	public int Tire;
	public int Repair;
	public int Gas;
	
	public bool CarLocked = true;
	
	public int[] EngineUpgradePrices;
	public int[] RepairUpgradePrices;
	public int[] TireUpgradePrices;
	public int[] GasUpgradePrices;
	public DisplayBar displayEngine;
	public DisplayBar displayTire;
	public DisplayBar displayRepair;
	public DisplayBar displayGas;
	
	/// <summary>
	/// Each level is drawn as that many lit segments, and a missing display is skipped.
	/// </summary>
	public void ShowInfo()
	{
		if(displayEngine)
		{
			displayEngine.UpdateBar(Engine);
		}
		if(displayTire)
		{
			displayTire.UpdateBar(Tire);
		}
		if(displayRepair)
		{
			displayRepair.UpdateBar(Repair);
		}
		if(displayGas)
		{
			displayGas.UpdateBar(Gas);
		}
	}
}
