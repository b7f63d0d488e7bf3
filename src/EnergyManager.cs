using UnityEngine;

/// <summary>
/// The energy that each level costs, kept in PlayerPrefs. It is full at 10 and refills only
/// through FillEnergy.
/// </summary>
public static class EnergyManager
{
	public const int MAX_ENERGY = 10;

	public static int EnergyValue
	{
		get { return PlayerPrefs.GetInt("Energy", MAX_ENERGY); }
	}

	public static float EnergyPercentage
	{
		get { return EnergyValue / (float)MAX_ENERGY; }
	}

	public static bool HasEnoughEnergyToPlay()
	{
		return EnergyValue >= 1;
	}

	public static void UseEnergy()
	{
		if (EnergyValue > 0)
			PlayerPrefs.SetInt("Energy", EnergyValue - 1);
	}

	public static void FillEnergy()
	{
		PlayerPrefs.SetInt("Energy", MAX_ENERGY);
	}
}
