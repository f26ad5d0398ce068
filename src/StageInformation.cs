/*
 * Holds a stage's price and whether it is locked; a stage starts locked.
 */
using UnityEngine;

public class StageInformation : MonoBehaviour {

	public int StagePrice;
	public bool StageLocked = true;

}
