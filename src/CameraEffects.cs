/*
 * Shakes the object for SHAKE_TIME seconds, moving it each frame by up to SHAKE_AMOUNT in x and y
 * around where it began, then puts it back.
 */
using UnityEngine;
using System.Collections;

public class CameraEffects : MonoBehaviour
{
	const float SHAKE_TIME = 0.3f;
	const float SHAKE_AMOUNT = 0.1f;

	public void fireShakeCamera()
	{
		StartCoroutine(shake());
	}

	IEnumerator shake()
	{
		Vector3 origin = transform.position;
		for (float end = Time.time + SHAKE_TIME; Time.time < end; )
		{
			transform.position = origin + new Vector3(Random.Range(-SHAKE_AMOUNT, SHAKE_AMOUNT), Random.Range(-SHAKE_AMOUNT, SHAKE_AMOUNT), 0);
			yield return null;
		}
		transform.position = origin;
	}
}
