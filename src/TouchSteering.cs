using UnityEngine;

/// <summary>
/// The on-screen steering control. While a touch is on it, normalizedTurn is that touch's place
/// across it, from -1 at the left edge to 1 at the right; without one it is 0.
/// </summary>
public class TouchSteering : MonoBehaviour
{
	public GUITexture steeringControl;
	public float normalizedTurn = 0.0f;

	public void Update ()
	{
		normalizedTurn = 0.0f;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Vector2 position = Input.GetTouch(i).position;
			if (steeringControl.HitTest(position))
			{
				Rect area = steeringControl.GetScreenRect();
				normalizedTurn = (position.x - area.x) / area.width * 2 - 1;
			}
		}
	}
}
