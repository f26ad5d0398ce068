using UnityEngine;

public class CarControlsPad : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		UIContinuousButton button = UIContinuousButton.create("Gas.png", "Gas.png", 0, 0);
		// Lets a touch that slides onto the gas button start pressing it.
		button.allowTouchBeganWhenMovedOver = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
