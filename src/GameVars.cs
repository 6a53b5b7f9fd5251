/*
 * Static values shared by the menu scripts: sign-in state, flags, and the tractor colour picked,
 * or null.
 */
using UnityEngine;

[System.Serializable]
public class GameVars : MonoBehaviour
{
	public static System.Boolean isLoggedIn ;
	public static System.Int32 timesFailed ;
	public static System.Boolean closeBtnClicked ;
	public static System.Boolean removeAds ;
	public static System.Boolean unlockAllLevels ;
	public static System.String tractorColor ;
}
