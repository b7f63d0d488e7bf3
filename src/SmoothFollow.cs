/*
 * Keeps a camera behind its target at a set distance, easing its yaw and height toward the
 * target's each frame and then looking at the target. distance, height, minFactor and localHeight
 * are static, and every instance's Start resets them.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{

	public Transform target;
    public static float distance;
    public static float height;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
    public static float localHeight = 10.0f;
    public static int minFactor = 10;

	// Use this for initialization
	void Start () {
        distance = 9;
        height = -0.5f;
        minFactor = 1;
        localHeight = 1;
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
		if (!target)
			return;
		
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Each frame closes a fraction of the gap, e.g. rotationDamping of 3 at 0.02 seconds per
		// frame moves 6 percent of the way. LerpAngle takes the short way across 0 and 360.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		transform.LookAt (target);
	}

}
