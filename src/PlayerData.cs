using System;
using UnityEngine;

/// <summary>
/// Progress kept in PlayerPrefs. Scenes 0 to 2 are the menus, the levels are scenes 3 to 22
/// (level 1 is scene 3) and scene 23 is the loading screen.
/// </summary>
public class PlayerData
{
	/// <summary>The highest unlocked level's scene.</summary>
	public static int getLevel()
	{
		return PlayerPrefs.GetInt("level", 3);
	}
	
	public static void SetLevel(int scene)
	{
		PlayerPrefs.SetInt("level", scene);
		PlayerPrefs.Save();
	}
	
	public static int getLevelMode(int scene)
	{
		return scene - 2;
	}
	
	public static int getCurrentNextLevel(int level)
	{
		return level + 1;
	}
	
	public static int getCurrentLevel(int level)
	{
		return level + 2;
	}
}
