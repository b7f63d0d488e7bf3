// Stand-in for Unity: the host's part, which Unity itself does and has no class for. A host (the
// example, or a test) registers scenes and assets, sets Input, and runs frames in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public float until;
			public int frame, fixedStep = -1;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Routine> invokes = new List<Routine>();
		internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int frame, fixedSteps;
		internal static string pendingLevel;

		/// <summary>The PlayerPrefs file, read at first use and written at each change; none keeps them in memory only.</summary>
		public static string PrefsFile;

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Keeps the object out of the scene, as a prefab or a Resources asset under that path.</summary>
		public static void AddAsset(string path, GameObject asset)
		{
			asset.Leave();
			assets[path] = asset;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			if (pendingLevel != null)
				Load();
			frame++;
			Time.time += Time.deltaTime;
			foreach (Behaviour b in Active())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			Each("FixedUpdate");
			fixedSteps++;
			Resume(r => r.fixedStep >= 0 && r.fixedStep < fixedSteps);
			Each("Update");
			Resume(r => r.fixedStep < 0 && r.frame < frame && Time.time >= r.until);
			foreach (Routine i in invokes.ToArray())
				if (Time.time >= i.until && invokes.Remove(i))
					Call(i.owner, i.method);
			Each("LateUpdate");
			Input.EndFrame();
		}

		/// <summary>Empties the scene, the assets, time, input and PlayerPrefs, and names no PlayerPrefs file.</summary>
		public static void Reset()
		{
			Clear();
			assets.Clear();
			pendingLevel = null;
			frame = fixedSteps = 0;
			Time.time = 0;
			Input.heldKeys.Clear();
			Input.touches.Clear();
			Input.mouseHeld = false;
			Input.mousePosition = Vector3.zero;
			Input.EndFrame();
			Application.quit = false;
			Application.loadedLevelName = "";
			Application.platform = RuntimePlatform.Android;
			PrefsFile = null;
			PlayerPrefs.Clear();
			Random.Seed();
		}

		static void Clear()
		{
			foreach (GameObject g in scene.ToArray())
				g.Remove();
			routines.Clear();
			invokes.Clear();
		}

		static void Load()
		{
			string name = pendingLevel;
			pendingLevel = null;
			Clear();
			Application.loadedLevelName = name;
			scenes[name]();
		}

		// Behaviours that are enabled on live objects, each checked again just before it is handed out.
		static IEnumerable<Behaviour> Active()
		{
			foreach (GameObject g in scene.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is Behaviour b && b.enabled && g.live && !b.destroyed)
						yield return b;
		}

		static void Each(string message)
		{
			foreach (Behaviour b in Active())
				if (b.started)
					Call(b, message);
		}

		static void Resume(Func<Routine, bool> due)
		{
			foreach (Routine r in routines.ToArray())
				if (due(r) && routines.Contains(r))
					Step(r);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			r.fixedStep = r.body.Current is WaitForFixedUpdate ? fixedSteps : -1;
			r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		internal static void StopRoutines(GameObject g)
		{
			routines.RemoveAll(r => r.owner.gameObject == g);
			invokes.RemoveAll(r => r.owner.gameObject == g);
		}

		internal static void Call(Component c, string message)
		{
			MethodInfo m = Method(c.GetType(), message, 0);
			if (m != null)
				Invoke(c, m, null);
		}

		internal static void Invoke(Component c, MethodInfo m, object[] args)
		{
			object result = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
			if (result is IEnumerator routine && c is MonoBehaviour owner)
				StartRoutine(owner, routine);
		}

		// The script's method of that name, public or not, the one whose parameters fit argc best.
		internal static MethodInfo Method(Type type, string name, int argc)
		{
			if (methods.TryGetValue((type, name, argc), out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != typeof(Component); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name).OrderBy(m => Math.Abs(m.GetParameters().Length - argc)).FirstOrDefault();
			return methods[(type, name, argc)] = found;
		}
	}
}
