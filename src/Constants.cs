/*
 * Shared tags and static game state; reset sets the selected level back to 1 and clears the in-app
 * event string, leaving the rest.
 */
using UnityEngine;

public static class Constants
{
	public const string TANK3D_TAG_PLAYER = "Player";
	public const string TANK3D_TAG_ENEMY = "Enemy";

	public enum Android_Scene
	{
		MENU,
		GAMEPLAY
	}

	public static Android_Scene Current_Scene;
	public static int Selected_Level = 1;
	public static int level;
	public static string IAPEventFlowString = "";

	public static void reset()
	{
		Selected_Level = 1;
		IAPEventFlowString = "";
	}
}
