// Stand-in for Unity (UnityEngine): objects, the scene, components and transforms, so that the
// game's scripts run here without the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		/// <summary>
		/// The clone keeps the source's name here, unlike Unity, which appends (Clone) to the
		/// copy's name.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneInto(map);
			foreach (Object clone in map.Values)
				if (clone is Component && !(clone is Transform))
					Remap(clone, map);
			copy.Join();
			return map[original];
		}

		// Fields that pointed into the original now point at the copy's counterparts.
		static void Remap(Object clone, Dictionary<Object, Object> map)
		{
			for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(clone);
					if (value is Object o && map.TryGetValue(o, out Object counterpart))
						f.SetValue(clone, counterpart);
					else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
					{
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] != null && map.TryGetValue(copy[i], out counterpart))
								copy[i] = counterpart;
						f.SetValue(clone, copy);
					}
				}
		}

		/// <summary>
		/// Destruction happens at once here, unlike Unity, which delays it to the end of the
		/// current frame; a destroyed component also stays in its object's list, so GetComponent
		/// can still return it, whereas Unity removes it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g)
				g.Remove();
			else
				obj.destroyed = true;
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.scene.Where(g => g.live).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		internal bool inScene;

		public GameObject(string name) : this(name, true)
		{
		}

		GameObject(string name, bool join)
		{
			this.name = name;
			transform.gameObject = this;
			components.Add(transform);
			if (join)
				Engine.scene.Add(this);
			inScene = join;
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		internal bool live { get { return inScene && active && !destroyed && (transform.parent == null || transform.parent.gameObject.live); } }

		public void SetActive(bool value)
		{
			bool was = live;
			active = value;
			if (live != was)
				Toggle(value);
		}

		// Wakes or puts to sleep this object and its active children; sleeping stops their coroutines and Invokes.
		void Toggle(bool on)
		{
			foreach (Component c in components.ToArray())
				if (on) c.Wake(); else c.Sleep();
			if (!on)
				Engine.StopRoutines(this);
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active)
					child.gameObject.Toggle(on);
		}

		internal GameObject CloneInto(Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name, false) { tag = tag, active = active };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => !(c is Transform)))
			{
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in transform.children)
				child.gameObject.CloneInto(map).transform.parent = copy.transform;
			return copy;
		}

		internal void Join()
		{
			foreach (GameObject g in Tree())
			{
				Engine.scene.Add(g);
				g.inScene = true;
			}
			if (live)
				Toggle(true);
		}

		// Takes this object and its children out of the scene without a callback, as an asset.
		internal void Leave()
		{
			foreach (GameObject g in Tree())
			{
				g.inScene = false;
				Engine.scene.Remove(g);
			}
		}

		internal void Remove()
		{
			if (destroyed)
				return;
			if (live)
				Toggle(false);
			transform.parent = null;
			foreach (GameObject g in Tree())
			{
				g.destroyed = true;
				g.inScene = false;
				Engine.scene.Remove(g);
				Engine.StopRoutines(g);
				foreach (Component c in g.components)
					c.destroyed = true;
			}
		}

		IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (live)
				c.Wake();
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Engine.Method(c.GetType(), methodName, value == null ? 0 : 1);
				if (m == null)
					continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray();
				if (ps.Length > 0 && value != null)
					args[0] = ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType);
				Engine.Invoke(c, m, args);
			}
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.scene.FirstOrDefault(g => g.live && g.tag == tag);
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(g => g.live && g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		internal virtual void Wake()
		{
		}

		internal virtual void Sleep()
		{
		}

		internal Component Copy()
		{
			// MemberwiseClone copies fields shallowly, so a List, or an array holding no cloned
			// object, is shared by original and copy, unlike Unity's Instantiate, which gives the
			// copy its own serialized lists.
			var copy = (Component)MemberwiseClone();
			copy.OnCloned();
			return copy;
		}

		internal virtual void OnCloned()
		{
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (awoken && gameObject.live)
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal override void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			if (on)
				Engine.Call(this, "OnEnable");
		}

		internal override void Sleep()
		{
			if (on && awoken)
				Engine.Call(this, "OnDisable");
		}

		internal override void OnCloned()
		{
			awoken = started = false;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.routines.RemoveAll(r => r.body == routine);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, until = Time.time + time });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position and rotation are plain world values here: moving or rotating a parent leaves
		/// its children where they are, unlike Unity, where children follow their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers);
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z));
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray())
				child.parent = null;
		}
	}
}
