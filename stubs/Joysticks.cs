// Stand-ins for the on-screen joysticks (CN Controls' CNJoystick and the UMJ joystick): each is a
// round stick at a screen position that follows, from Input's touches, the touch that began inside it.
using System;
using UnityEngine;

public class TouchStick : MonoBehaviour
{
	public Vector2 center;
	public float radius = 100;
	int finger = -1;

	protected virtual void Touched(Touch touch) { }
	protected virtual void Held(Vector2 offset) { }
	protected virtual void Lifted() { }

	void Update()
	{
		foreach (Touch touch in Input.touches.ToArray())
		{
			if (finger == -1 && touch.phase == TouchPhase.Began && (touch.position - center).magnitude <= radius)
			{
				finger = touch.fingerId;
				Touched(touch);
			}
			if (touch.fingerId != finger)
				continue;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				finger = -1;
				Lifted();
			}
			else
				Held(touch.position - center);
		}
	}
}

public class CNJoystick : TouchStick
{
	public event Action<Vector3> Moved;
	public event Action FingerTouched;
	public event Action FingerLifted;
	public event Action<Touch> TouchReference;

	protected override void Touched(Touch touch)
	{
		if (FingerTouched != null) FingerTouched();
		if (TouchReference != null) TouchReference(touch);
	}

	// The drag in radii, at most 1 long.
	protected override void Held(Vector2 offset)
	{
		Vector2 drag = offset / radius;
		if (Moved != null) Moved(drag.magnitude > 1 ? drag / drag.magnitude : drag);
	}

	protected override void Lifted()
	{
		if (FingerLifted != null) FingerLifted();
	}
}

public class UMJDemo_Joystick : TouchStick
{
	public Vector2 JSK_Direction;
	public float JSK_TouchForce;

	// The offset in pixels, at most the radius, and its share of the radius from 0 to 100.
	protected override void Held(Vector2 offset)
	{
		JSK_Direction = offset.magnitude > radius ? offset * (radius / offset.magnitude) : offset;
		JSK_TouchForce = JSK_Direction.magnitude / radius * 100;
	}

	protected override void Lifted()
	{
		JSK_Direction = new Vector2(0, 0);
		JSK_TouchForce = 0;
	}
}
