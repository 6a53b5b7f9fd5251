using UnityEngine;

public class WheelAlignment_Script : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;
	private float RotationValue;        //these variables are not relevant, just used for UI aspects rather than function
	private int wheelRotation = 1;


	public void FixedUpdate()
	{
		RaycastHit hit;
		// The ray reaches suspension travel plus the wheel radius. On a hit, the visual hub is
		// placed one radius above the contact point. On a miss, the wheel keeps its last position.
		if (Physics.Raycast(CorrespondingCollider.transform.position,-CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))        //first checks to see if there is anything under the car body, if there is, sets it to a variable
		{ 
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius); //if raycast hits anything, readjusts the position of the wheel accordingly  
			//this doesn't actually modify the suspension, it only modifys the position of the hub of the wheel so that when the suspension does adjust, they're in a legal part of the world
		}

		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, wheelRotation);       //applies the rotation and steer angle from its collider to itself
		// 360/60 is integer division and equals 6, turning rpm into degrees per second. For
		// example, 100 rpm spins the wheel 600 degrees per second.
		RotationValue += CorrespondingCollider.rpm * (360 / 60) * Time.deltaTime;    
	}
}
