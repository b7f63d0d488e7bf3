/*
 * Spins a bullet about its Z axis at 1000 degrees per second and calls Recycle once lifeTime
 * seconds pass after playAnim, which resets the start time and rotation for each reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DestroyBullet : MonoBehaviour {

    private float creationTime;
    public int lifeTime = 1;

	// Use this for initialization
	void Start () {
	}

    public void playAnim()
    {
        creationTime = Time.time;
        transform.eulerAngles = Vector3.zero;

        StartCoroutine(animRoutine());   
    }

    IEnumerator animRoutine()
    {
        while(true)
        {
            transform.Rotate(0.0f, 0.0f, 1000.0f * Time.deltaTime);
            if (Time.time > creationTime + lifeTime)
            {                
                this.Recycle();
            }
            yield return null;
        }
    }
	
	
}
