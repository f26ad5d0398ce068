/*
 * On any trigger entry, raises the static RepairCollected event and deactivates this pickup so it
 * stops triggering.
 */
using UnityEngine;

public class RepairPickUp : MonoBehaviour
{
	
	public delegate void RepairCollectHandler();
	public static event RepairCollectHandler RepairCollected;
	
	void OnTriggerEnter(Collider other)
	{
		if (RepairCollected != null) RepairCollected();
		gameObject.SetActive(false);
	}
}
