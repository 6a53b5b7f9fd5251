/*
 * Counts ParkingTrigger colliders now inside this object's triggers and, the first time four
 * overlap at once, sets the wagon script's unloadNow flag.
 */
using UnityEngine;

public class Parkingspace : MonoBehaviour
{
	int parkingTriggerCount = 0;
	public string nextLevelName;
	public ingameGUI ingame;
	public wagonEmptyScript wagonScript;
    private bool startedUnload = false;

	public void OnTriggerEnter (Collider coll)
	{
		if ( coll.tag == "ParkingTrigger" ) 
		{
			parkingTriggerCount ++;
            // startedUnload stops a later re-entry from unloading again.
            if (parkingTriggerCount == 4 && !startedUnload)
            {
                wagonScript.unloadNow = true;
                startedUnload = true;
            }
		}
	}

	public void OnTriggerExit (Collider coll) 
	{
		if (coll.tag == "ParkingTrigger")
			parkingTriggerCount --;
	}
}
