// Stand-in for the LeanTween tweening library: each tween moves its object linearly from where it
// is when the tween starts to its end value, after its delay, then calls onComplete once. The
// ease is taken and not shaped. The tweens run in the Update of a hidden object.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeOutBounce, easeOutBack }

public class LTDescr
{
	internal GameObject target;
	internal int axis; // 0, 1, 2: rotation about x, y, z; 3: position
	internal Vector3 from, to;
	internal float time, delay, elapsed;
	Action onComplete;
	bool begun;

	public LTDescr setEase(LeanTweenType ease) { return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

	// Returns true once the tween is over.
	internal bool Step()
	{
		if (!target)
			return true;
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return false;
		Transform t = target.transform;
		if (!begun)
		{
			begun = true;
			from = axis == 3 ? t.position : t.eulerAngles;
			to = new Vector3(axis == 0 || axis == 3 ? to.x : from.x, axis == 1 || axis == 3 ? to.y : from.y, axis == 2 || axis == 3 ? to.z : from.z);
		}
		float done = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		Vector3 value = from + (to - from) * done;
		if (axis == 3)
			t.position = value;
		else
			t.eulerAngles = value;
		if (done < 1)
			return false;
		if (onComplete != null)
			onComplete();
		return true;
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject target, int axis, Vector3 to, float time)
	{
		if (!runner)
			runner = new GameObject("LeanTween").AddComponent<LeanTween>();
		var tween = new LTDescr { target = target, axis = axis, to = to, time = time };
		runner.tweens.Add(tween);
		return tween;
	}

	public static LTDescr rotateX(GameObject target, float to, float time) { return Add(target, 0, new Vector3(to, 0, 0), time); }
	public static LTDescr rotateY(GameObject target, float to, float time) { return Add(target, 1, new Vector3(0, to, 0), time); }
	public static LTDescr rotateZ(GameObject target, float to, float time) { return Add(target, 2, new Vector3(0, 0, to), time); }
	public static LTDescr move(GameObject target, Vector3 to, float time) { return Add(target, 3, to, time); }

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
			if (tween.Step())
				tweens.Remove(tween);
	}
}
