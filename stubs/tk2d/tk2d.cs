// Stand-in for 2D Toolkit: sprites that switch by name, text meshes that print what they show when
// committed, and buttons that the host presses and releases in place of a touch.
using System;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour
{
	public string[] spriteNames = new string[0];
	public int spriteId;
	public Vector3 scale = Vector3.one;
	public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public void Commit() { Engine.Print(name + ": " + text); }
}

public class tk2dCamera : MonoBehaviour { }

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent, ButtonUpEvent;
	public GameObject targetObject;
	public string messageName = "";

	/// <summary>Host side: a touch goes down on the button.</summary>
	public void Press() { if (ButtonDownEvent != null) ButtonDownEvent(this); }

	/// <summary>Host side: the touch lifts; a click sends messageName to targetObject.</summary>
	public void Release()
	{
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (targetObject && messageName != "") targetObject.SendMessage(messageName);
	}
}
