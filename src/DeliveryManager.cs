/*
 * Keeps a flag of whether a delivery is underway, toggled by its start and done methods.
 */
using UnityEngine;

public class DeliveryManager : MonoBehaviour
{
	public GameObject DeliveryDestination;	
	private bool DeliveryStarted;
	
	void DeliveryStart()
	{
		DeliveryStarted = true;
	}
	
	void DeliveryDone()
	{
		DeliveryStarted = false;
	}
}
