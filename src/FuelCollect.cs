/*
 * Any trigger entry raises FuelCollected, refills the fuel bar, and plays the pickup sound if both
 * the clip and an AudioSource exist.
 */
using UnityEngine;

public class FuelCollect : MonoBehaviour
{
	public FuelBar Fuel;
	public AudioClip fuelPickAudio;
	
	public delegate void FuelCollectHandler();
	public event FuelCollectHandler FuelCollected;
	
	void OnTriggerEnter(Collider other)
	{
		if (FuelCollected != null)
		{
			FuelCollected();
		}
		Fuel.FuelRefill();
		if(fuelPickAudio && audio)
			audio.PlayOneShot(fuelPickAudio, 1);
	}
}
