using UnityEngine;

/// <summary>
/// The levels view: level i + 1 shows lockIcons[i] while it is locked.
/// </summary>
public class LevelButtonsInitializer : MonoBehaviour
{
	public GameObject[] lockIcons;

	public void refreshLevels()
	{
		for (int i = 0; i < lockIcons.Length; i++)
			lockIcons[i].SetActive(!PreferenceManager.isLevelUnlocked(i + 1));
	}

	// A level button's tap.
	public void OnLevelPressed(int level)
	{
		if (!PreferenceManager.isLevelUnlocked(level))
			return;
		Constants.Selected_Level = level;
		FindObjectOfType<MainMenu>().loadGameplayScene();
	}
}
