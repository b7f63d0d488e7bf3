using UnityEngine;

/// <summary>
/// The store: item i + 1 shows lockIcons[i] while it is not bought.
/// </summary>
public class NewStoreScript : MonoBehaviour
{
	public GameObject[] lockIcons;
	public GameObject inAppPanel;

	public void refreshItems()
	{
		for (int i = 0; i < lockIcons.Length; i++)
			lockIcons[i].SetActive(!PreferenceManager.isItemBought(i + 1));
	}

	public void ShowInAppPanel(bool show)
	{
		inAppPanel.SetActive(show);
	}
}
