using UnityEngine;

/// <summary>
/// Empties the wagon once Parkingspace sets unloadNow. Unloading runs on game time times timeScale,
/// which ingameGUI sets to 0 while its success dialog shows; when it is done the level is complete.
/// </summary>
public class wagonEmptyScript : MonoBehaviour
{
	public bool unloadNow = false;
	public float timeScale = 1;
	public float unloadTime = 5.0f;
	public float unloadedTime = 0.0f;
	public ingameGUI ingame;

	public void Update ()
	{
		if (unloadNow && unloadedTime < unloadTime)
		{
			unloadedTime += Time.deltaTime * timeScale;
			if (unloadedTime >= unloadTime)
				ingame.parked = true;
		}
	}
}
