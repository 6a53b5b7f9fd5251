/*
 * Lets the player pick a tractor by touching one of two named models seen through tractorCam,
 * recording the choice in GameVars.tractorColor. A pick and the back button both hide this object
 * and turn the main camera back on, then show either the level buttons or the main menu.
 */
using UnityEngine;
using System;

[System.Serializable]
public class tractorSelect : MonoBehaviour
{
	public float originalWidth = 1280f ;
	public float originalHeight = 800f ;
	private Vector3 scale ;
	public Transform mainMenuHandler ;
	public Transform levelButtons ;
	public GUIStyle styleS ;
	public Texture2D backBtn ;
	public Camera mainCam ;
	public Camera tractorCam ;
	
	public virtual void Update()
	{
		Ray ray;
		RaycastHit hit;
		if (Input.touchCount > 0)
		{
			// Only the start of the first touch counts, and only while no colour is set, so one
			// pick is taken until a back button clears it.
			if (Input.GetTouch(0).phase == TouchPhase.Began && GameVars.tractorColor == null)
			{
				ray = this.tractorCam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray,out hit))
				{
					// Hits on any other object are ignored.
					if (hit.transform.name == "TractorR")
					{
						GameVars.tractorColor = "Red";
						this.proceedToLevels();
					}
					else if (hit.transform.name == "TractorB")
					{
						GameVars.tractorColor = "Blue";
						this.proceedToLevels();
					}
				}
			}
		}
	}
	
	public virtual void OnGUI()
	{
		this.scale.x = Screen.width / this.originalWidth;
		this.scale.y = Screen.height / this.originalHeight;
		this.scale.z = 1;
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, this.scale);
		GUI.Label(new Rect(280, 70, 600, 150), "Select your tractor by clicking on it :)", this.styleS);
		if (GUI.Button(new Rect(640 - backBtn.width - 20, 635, backBtn.width, backBtn.height), this.backBtn, this.styleS))
		{
			GameVars.tractorColor = null;
			this.gameObject.SetActive(false);
			this.mainCam.gameObject.SetActive(true);
			this.mainMenuHandler.gameObject.SetActive(true);
		}
		GUI.matrix = oldMatrix;
	}
	
	public virtual void proceedToLevels()
	{
		this.gameObject.SetActive(false);
		this.mainCam.gameObject.SetActive(true);
		this.levelButtons.gameObject.SetActive(true);
	}
}
