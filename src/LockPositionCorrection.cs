/*
 * Centres this lock between the left and right buttons at a fixed height and shows a price on its
 * text mesh.
 */
using UnityEngine;

public class LockPositionCorrection : MonoBehaviour
{	
	public Transform rightButton;
	public Transform leftButton;
	
	public tk2dTextMesh objPrice;
	
	public float Yoffset;
	
	
	// Use this for initialization
	void Start ()
	{
		// After Start, Yoffset holds the absolute height, so local y 2 with an offset of 1 gives
		// 3.
		Yoffset = transform.localPosition.y + Yoffset;
		CorrectPosition();
	}
	
	public void CorrectPosition()
	{
		float middle = (rightButton.position.x - leftButton.position.x) / 2;
		
		transform.localPosition = new Vector3(rightButton.localPosition.x - middle , Yoffset, transform.localPosition.z);
	}
	
	public void DisplayPrice(int price)
	{
		if(objPrice)
		{
			objPrice.text = price.ToString();
			objPrice.Commit();
		}
	}
}
