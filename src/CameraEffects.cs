using UnityEngine;
using System.Collections;

public class CameraEffects : MonoBehaviour
{
	public float shakeTime = 0.3f;
	public float shakeAmount = 0.1f;

	public void fireShakeCamera()
	{
		StartCoroutine(shake());
	}

	IEnumerator shake()
	{
		Vector3 origin = transform.position;
		for (float end = Time.time + shakeTime; Time.time < end; )
		{
			transform.position = origin + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
			yield return null;
		}
		transform.position = origin;
	}
}
