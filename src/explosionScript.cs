/*
 * Destroys its object one second after Awake, detaching its children first when detachChildren is
 * set.
 */
using UnityEngine;

public class explosionScript : MonoBehaviour {
	bool detachChildren;
	float timeOut = 1.0f; 
	void Awake () {
		Invoke ("DestroyNow", timeOut);
	}
	
	void DestroyNow() {
		if (detachChildren)
			transform.DetachChildren ();
		DestroyObject(gameObject);
	}
}
