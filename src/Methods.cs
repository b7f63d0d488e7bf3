/*
 * Plays a sound only while the saved sound setting is on.
 */
using UnityEngine;

public static class Methods
{
	public static bool isSoundEnabled
	{
		get { return PreferenceManager.getSoundStatus(); }
	}

	public static void playSound(AudioSource sound)
	{
		if (isSoundEnabled)
			sound.Play();
	}
}
