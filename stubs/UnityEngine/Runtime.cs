// Stand-in for the game engine's runtime services: Application (scene loads, quit), Time, Input
// from typed commands, Screen, PlayerPrefs in one text file, Debug to standard output, GUILayout for
// OnGUI, Handheld and the attributes scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.SceneName(loadedLevel); } }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.SceneIndex(name)); }
		/// <summary>
		/// Unlike Unity, where Quit ends the player, this stub only logs, sends OnApplicationQuit
		/// and sets Engine.Quit, and the process keeps running; later calls return at once.
		/// </summary>
		public static void Quit()
		{
			if (Engine.Quit) return;
			Debug.Log("Application.Quit");
			Engine.SendToAll("OnApplicationQuit");
			Engine.Quit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Scaled seconds since the start.</summary>
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
	}

	public enum KeyCode { None, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static Dictionary<KeyCode, float> held = new Dictionary<KeyCode, float>();
		public static Vector3 acceleration;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return down.Contains(key) || held.ContainsKey(key); }

		/// <summary>Presses a key for one frame, or holds it for the given real seconds.</summary>
		public static void Press(KeyCode key, float seconds = 0)
		{
			down.Add(key);
			if (seconds > 0) held[key] = seconds;
		}

		internal static void EndFrame()
		{
			down.Clear();
			foreach (KeyCode k in held.Keys.ToArray()) if ((held[k] -= Engine.FrameTime) <= 1e-4f) held.Remove(k);
		}

		internal static void Clear() { down.Clear(); held.Clear(); acceleration = Vector3.zero; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 in this stub, where Unity reports the real screen size.
		/// </summary>
		public static int width = 800, height = 480;
	}

	/// <summary>Saved preferences in one text file (PLAYER_PREFS, or PlayerPrefs.txt here), written on every Set.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string Path { get { return Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(Path))
						foreach (string line in File.ReadAllLines(Path))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
						}
				}
				return values;
			}
		}

		/// <summary>
		/// This stub writes the file after every Set and after DeleteAll, where Unity writes
		/// preferences on quit or on PlayerPrefs.Save.
		/// </summary>
		static void Save()
		{
			File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
		}

		internal static void Reload() { values = null; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string s; int i;
			return Values.TryGetValue(key, out s) && int.TryParse(s, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard output in this stub, where Unity sends messages to its console and
		/// log.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>OnGUI runs only when the host asks for the screen or clicks a button by its text.</summary>
	public static class GUILayout
	{
		internal static List<string> lines = new List<string>();
		internal static string click;
		internal static bool clicked;

		public static void BeginArea(Rect area) { }
		public static void EndArea() { }
		public static void Label(string text) { lines.Add("label: " + text); }
		public static bool Button(string text)
		{
			lines.Add("button: " + text);
			if (click != text || clicked) return false;
			return clicked = true;
		}
	}

	public static class Handheld
	{
		/// <summary>
		/// Only logs in this stub, where Unity makes the device vibrate.
		/// </summary>
		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	public class WaitForEndOfFrame { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
