/*
 * After timeOut seconds, stops the child particle emission and lets the particle animator destroy
 * the object once the particles are gone.
 */
using UnityEngine;

public class SmokeScript : MonoBehaviour {
	
	public float timeOut = 0.5f;
	// Use this for initialization
	void Start () {
		Invoke ("KillObject", timeOut);
	}
	
	public void KillObject() {
		ParticleEmitter emit = gameObject.GetComponentInChildren<ParticleEmitter>();
		if (emit != null) {
			emit.emit = false;	
		}
		
		ParticleAnimator anim = gameObject.GetComponentInChildren<ParticleAnimator>();
		if (anim != null) {
			anim.autodestruct = true;
		}
	}
}
