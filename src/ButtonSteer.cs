/*
 * Relays a tk2d button's press and release to the car controls object as messages whose names are
 * set in the inspector.
 */
using UnityEngine;

public class ButtonSteer : MonoBehaviour
{
	public tk2dButton SteerButton;
	public GameObject CarControls;
	public string pressMsg;
	public string releaseMSg;
	
	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps handlers from stacking across
		// enable cycles.
		SteerButton.ButtonDownEvent += ButtonPressed;
		SteerButton.ButtonUpEvent += ButtonReleased;
	}
	
	void OnDisable()
	{
		SteerButton.ButtonDownEvent -= ButtonPressed;
		SteerButton.ButtonUpEvent -= ButtonReleased;
	}
	
	void ButtonPressed (tk2dButton source)
	{
		CarControls.SendMessage(pressMsg);
	}
	
	void ButtonReleased (tk2dButton source)
	{
		CarControls.SendMessage(releaseMSg);
	}
}
