using UnityEngine;

/// <summary>
/// Sits on the trailer. When the tractor's hitch enters the trailer's trigger, the trailer's joint is
/// connected to the tractor's body. It attaches once and stays attached.
/// </summary>
public class attachTrailer : MonoBehaviour
{
	public Joint trailerJoint;
	public bool isAttached = false;

	public void OnTriggerEnter (Collider coll)
	{
		if (coll.tag == "TractorHitch" && !isAttached)
		{
			trailerJoint.connectedBody = coll.attachedRigidbody;
			isAttached = true;
		}
	}
}
