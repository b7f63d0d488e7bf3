// Stand-in for Unity (UnityEngine): the built-in components the scripts use, with plain state.
// There is no physics, sound or rendering: wheels keep the rpm they are given, sounds only count.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, float> values = new Dictionary<string, float>();

		public void SetBool(string name, bool value) { values[name] = value ? 1 : 0; }
		public void SetInteger(string name, int value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetTrigger(string name) { values[name] = 1; }
		public bool GetBool(string name) { return GetFloat(name) != 0; }
		public int GetInteger(string name) { return (int)GetFloat(name); }
		public float GetFloat(string name) { return values.TryGetValue(name, out float value) ? value : 0; }

		internal override void OnCloned()
		{
			base.OnCloned();
			values = new Dictionary<string, float>(values);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Stays true after Play until Stop is called, unlike Unity, where it turns false once the
		/// clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }
		/// <summary>How often Play or PlayOneShot was called: the stand-in's record of what was heard.</summary>
		public int playCount;

		public void Play()
		{
			isPlaying = true;
			playCount++;
		}

		public void PlayOneShot(AudioClip clip)
		{
			playCount++;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
	}

	public class Collider : Component
	{
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, rpm;
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination;
		bool hasDestination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}

		/// <summary>
		/// Moves in a straight line at speed toward the destination, with no path around obstacles,
		/// unlike Unity's agent, which follows the baked navigation mesh.
		/// </summary>
		void Update()
		{
			if (!hasDestination)
				return;
			Vector3 way = destination - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination : transform.position + way * (step / way.magnitude);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct;
	}
}
