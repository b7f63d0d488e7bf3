// Stand-in for Unity (UnityEngine): time, input, the screen, the application, logging, assets and
// saved preferences. The host sets the input before each frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime = 1f / 60;
	}

	public enum KeyCode { Space, A, D, UpArrow, DownArrow, LeftArrow, RightArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		// Set by the host before a frame; Down and Up come from the change since the last frame.
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		public static bool mouseHeld;
		public static Vector3 mousePosition;
		public static readonly List<Touch> touches = new List<Touch>();
		static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static bool lastMouse;

		public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return heldKeys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !heldKeys.Contains(key) && lastKeys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mouseHeld && !lastMouse; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && lastMouse; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame()
		{
			lastKeys = new HashSet<KeyCode>(heldKeys);
			lastMouse = mouseHeld;
		}
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName = "";
		/// <summary>Set by Quit; the host's loop reads it.</summary>
		public static bool quit;

		/// <summary>The scene changes at the start of the next frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			quit = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			if (!Engine.assets.TryGetValue(path, out GameObject asset))
				return null;
			return type == typeof(GameObject) ? asset : asset.components.FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForFixedUpdate
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	// Kept as a device keeps them: in memory, and in the host's file where it names one.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (Engine.PrefsFile != null && File.Exists(Engine.PrefsFile))
						foreach (string[] pair in File.ReadAllLines(Engine.PrefsFile).Select(l => l.Split('=')))
							values[pair[0]] = int.Parse(pair[1]);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			if (Engine.PrefsFile != null)
				File.WriteAllLines(Engine.PrefsFile, values.Select(p => p.Key + "=" + p.Value));
		}

		internal static void Clear()
		{
			values = null;
		}
	}
}
