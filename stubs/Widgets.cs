// Stand-ins for the menu's outside widgets: 2D Toolkit's scrollable area, the camera fade and the
// object pool's Recycle.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float Value;

	public void SetScrollPercentWithoutEvent(float percent)
	{
		Value = Mathf.Clamp01(percent);
	}
}

public class CameraFade : MonoBehaviour
{
	public Color overlayColor;
	Color from, to;
	float duration, elapsed;

	public void SetScreenOverlayColor(Color color)
	{
		overlayColor = color;
		duration = 0;
	}

	public void StartFade(Color color, float seconds)
	{
		from = overlayColor;
		to = color;
		duration = seconds;
		elapsed = 0;
	}

	void Update()
	{
		if (duration <= 0)
			return;
		elapsed += Time.deltaTime;
		overlayColor = Color.Lerp(from, to, elapsed / duration);
		if (elapsed >= duration)
			duration = 0;
	}
}

public static class ObjectPool
{
	public static void Recycle(this Component component)
	{
		component.gameObject.SetActive(false);
	}
}
