using UnityEngine;

public class CarImpact : MonoBehaviour
{
	public delegate void CarImpactHandler();
	public static event CarImpactHandler CarImpacted;
	
	/// <summary>
	/// Sits on the car; anything it hits counts as one impact.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (CarImpacted != null) CarImpacted();
	}
}
