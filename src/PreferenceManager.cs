/*
 * Reads and writes saved progress as PlayerPrefs integers: flags stored as 1 under per-level and
 * per-item keys, counters, and an XP total from which the level is derived. Missing keys read as
 * 0, so nothing is unlocked or bought, the game counts as never launched, and sound counts as on
 * until written.
 */
using UnityEngine;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs.
/// </summary>
public static class PreferenceManager
{
	const int POINTS_PER_LEVEL = 100;

	public static void setLevelUnlocked(int level)
	{
		PlayerPrefs.SetInt("LevelUnlocked" + level, 1);
	}

	public static bool isLevelUnlocked(int level)
	{
		return PlayerPrefs.GetInt("LevelUnlocked" + level) == 1;
	}

	public static void setitemBought(int item)
	{
		PlayerPrefs.SetInt("ItemBought" + item, 1);
	}

	public static bool isItemBought(int item)
	{
		return PlayerPrefs.GetInt("ItemBought" + item) == 1;
	}

	// 0 while no item is equipped.
	public static int getItemEquipped()
	{
		return PlayerPrefs.GetInt("ItemEquipped");
	}

	public static void setItemEquipped(int item)
	{
		PlayerPrefs.SetInt("ItemEquipped", item);
	}

	public static int getXP_LEVEL()
	{
		// Each 100 points is one level, starting at level 1: 250 points gives 250 / 100 + 1 = 3.
		return PlayerPrefs.GetInt("XPPoints") / POINTS_PER_LEVEL + 1;
	}

	public static int getXP_LEVEL(out int currentPoints, out int allocatedPoints)
	{
		// Points inside the current level, so 250 gives 50 of 100.
		currentPoints = PlayerPrefs.GetInt("XPPoints") % POINTS_PER_LEVEL;
		allocatedPoints = POINTS_PER_LEVEL;
		return getXP_LEVEL();
	}

	public static bool isFirstLaunch()
	{
		return PlayerPrefs.GetInt("Launched") == 0;
	}

	public static void setFirstLaunch()
	{
		PlayerPrefs.SetInt("Launched", 1);
	}

	public static int getPlayerCoins()
	{
		return PlayerPrefs.GetInt("Coins");
	}

	public static int getPlayerCash()
	{
		return PlayerPrefs.GetInt("Cash");
	}

	public static void decrementPlayerCoins(int coins)
	{
		// There is no floor at zero: taking 30 from 20 coins stores -10.
		PlayerPrefs.SetInt("Coins", getPlayerCoins() - coins);
	}

	public static bool getSoundStatus()
	{
		return PlayerPrefs.GetInt("SoundOff") == 0;
	}

	public static bool HasRatedUs
	{
		get { return PlayerPrefs.GetInt("HasRatedUs") == 1; }
		set { PlayerPrefs.SetInt("HasRatedUs", value ? 1 : 0); }
	}

	public static bool AdsRemoved
	{
		get { return PlayerPrefs.GetInt("AdsRemoved") == 1; }
		set { PlayerPrefs.SetInt("AdsRemoved", value ? 1 : 0); }
	}

	public static int NumberOfTimesGameIsPlayed
	{
		get { return PlayerPrefs.GetInt("TimesPlayed"); }
		set { PlayerPrefs.SetInt("TimesPlayed", value); }
	}
}
