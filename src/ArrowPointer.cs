/*
 * Each frame turns this arrow smoothly toward the assigned fuel canister on the horizontal plane,
 * keeping a fixed tilt.
 */
using UnityEngine;

public class ArrowPointer : MonoBehaviour
{
	public Transform fuelCannister;
	
	// Update is called once per frame
	void Update ()
	{
		if (fuelCannister)
		{
			Vector3 targetDir = fuelCannister.transform.position - transform.position;
			// Zeroing the height keeps the turn to yaw only.
			targetDir.y = 0;
			Quaternion rotateTarget = Quaternion.LookRotation(targetDir);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotateTarget, Time.deltaTime * 8);
			transform.eulerAngles = new Vector3(10, transform.eulerAngles.y, transform.eulerAngles.z);
		}
	}
}
