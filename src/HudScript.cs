/*
 * Writes the mission text and scales the health bar's x to health over total, so 25 of 100 gives
 * 0.25.
 */
using UnityEngine;

public class HudScript : MonoBehaviour
{
	public TextMesh missionText;
	public Transform healthBar;

	public void setMissionDetailText(string text)
	{
		missionText.text = text;
	}

	public void onPlayerHit(float health, float totalHealth)
	{
		healthBar.localScale = new Vector3(health / totalHealth, 1, 1);
	}
}
