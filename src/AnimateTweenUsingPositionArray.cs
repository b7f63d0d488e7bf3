/*
 * Moves the object to positions[index], either at once, calling onComplete right away, or by a
 * LeanTween move lasting time seconds after delay, which calls onComplete at its end.
 */
using UnityEngine;

/// <summary>
/// A panel that moves between its positions.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
	public Vector3[] positions;
	public float time = 0.5f;

	public void MoveToPostion(int index, bool instant = false, float delay = 0f, System.Action onComplete = null)
	{
		if (instant)
		{
			transform.position = positions[index];
			if (onComplete != null)
				onComplete();
			return;
		}
		LeanTween.move(gameObject, positions[index], time).setDelay(delay).setOnComplete(onComplete);
	}
}
