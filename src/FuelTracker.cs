/*
 * Each frame projects the target into screen space. While the target is on screen, the indicator
 * sprite is pushed far back out of view. Otherwise the sprite is placed on a 150-unit box toward
 * the target and rotated to point there.
 */
using UnityEngine;

public class FuelTracker : MonoBehaviour {
	
	public Transform obj;
	public tk2dSprite sprite;
	public tk2dCamera spriteCam;
	
	void Update()
	{
		var pos = Camera.main.WorldToScreenPoint(obj.transform.position);
		var screenMiddle = new Vector3(Screen.width,Screen.height,0) / 2f;   		
		var movementbounds = new Vector3(150,150,0);
		
		if( pos.x < Screen.width && pos.y < Screen.height && pos.x > 0 && pos.y > 0 )
		{			
			sprite.transform.localPosition = new Vector3(0,0,1000);
		}
		else
		{
			// Points behind the camera project mirrored; mirroring them through the screen centre
			// puts them on the correct side.
			if(pos.z < 0)             pos = screenMiddle * 2f - pos;
			
			pos = pos - screenMiddle;
			var slope = pos.y / pos.x;
			
			var angle = Mathf.Atan2(pos.y,pos.x);
			
            var cosine = Mathf.Cos(angle);
            var sine = Mathf.Sin(angle);
			
			var tempPos = Vector3.zero;
			
			// Picks the top edge when the direction points upward and the bottom edge otherwise.
			// If that lands past a side, it is clamped to x = ±150 along the same slope. For
			// example, slope 0.5 pointing right gives (300,150) and then (150,75).
			if( (cosine > 0 && slope > 0 ) || ( sine > 0 && slope < 0 ))
			{
				tempPos = new Vector3((movementbounds.y / slope),movementbounds.y,0);
			}
			else
			{
				tempPos = new Vector3((-movementbounds.y / slope),-movementbounds.y,0);
			}			
			
			if(tempPos.x > movementbounds.x)
			{
				tempPos = new Vector3(movementbounds.x,movementbounds.x * slope,0);
			}
			else if(tempPos.x < -movementbounds.x)
			{
				tempPos = new Vector3(-movementbounds.x,-movementbounds.x * slope,0);
			}			
			
			sprite.transform.localPosition = tempPos;
			sprite.transform.localRotation = Quaternion.Euler(0,0,angle*Mathf.Rad2Deg);
		}	
		
	}
}
