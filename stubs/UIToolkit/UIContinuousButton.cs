// Stand-in for UIToolkit's continuous button: it is made and remembered; no touch screen here.
using System.Collections.Generic;
using UnityEngine;

public class UIContinuousButton
{
	public static readonly List<UIContinuousButton> created = new List<UIContinuousButton>();
	public string filename;
	public bool allowTouchBeganWhenMovedOver;

	public static UIContinuousButton create(string filename, string highlightedFilename, int xPos, int yPos)
	{
		Debug.Log("UIContinuousButton " + filename + " at " + xPos + "," + yPos);
		UIContinuousButton button = new UIContinuousButton { filename = filename };
		created.Add(button);
		return button;
	}
}
