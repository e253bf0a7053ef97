// Stand-in for the player's touch screen, keys and tilt: the typed commands that the host program
// reads (press, type, key, hold, tilt, wait, click, show, quit), and `show`, the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>Lines that stand-ins add to `show` (a status bar, a banner).</summary>
		public static List<Func<string>> ShowExtras = new List<Func<string>>();

		/// <summary>Reads commands, one a line, until quit or the end of input.</summary>
		public static void RunCommands(TextReader input)
		{
			string line;
			while (!Quit && (line = input.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine("> " + line.Trim());
				Command(line);
			}
			if (!Quit) Application.Quit();
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		public static void Command(string line)
		{
			Starts();
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Trim().Length > words[0].Length ? line.Trim().Substring(words[0].Length).Trim() : "";
			switch (words[0])
			{
				case "press": Press(rest); Frame(); break;
				case "type":
					GameObject field = Find(words[1]);
					UIInput input = field ? field.GetComponent<UIInput>() : null;
					if (input == null) Console.WriteLine("refused: no input at " + words[1]);
					else input.value = words.Length > 2 ? words[2] : "";
					Frame();
					break;
				case "key": Input.Press(ParseKey(words[1])); Frame(); break;
				case "hold": Input.Press(ParseKey(words[1]), Number(words[2])); Run(Number(words[2])); break;
				case "tilt": Input.acceleration = new Vector3(Number(words[1]), 0, 0); Frame(); break;
				case "wait": Run(Number(words[1])); break;
				case "click": Gui(rest); Frame(); break;
				case "show": Console.Write(Show(rest)); break;
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
			Starts();
		}

		static KeyCode ParseKey(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

		/// <summary>A touch on the object, when it is shown and has an enabled collider.</summary>
		public static bool Press(string path)
		{
			GameObject go = Find(path);
			if (go == null) { Console.WriteLine("refused: " + path + " is not shown"); return false; }
			Collider own = go.GetComponent<Collider>();
			if (own == null || !own.enabled) { Console.WriteLine("refused: " + path + " takes no touch"); return false; }
			// No ray is cast here, so an object that another covers still takes the touch, while
			// NGUI's UICamera sends OnPress and OnClick to the first collider its camera ray hits.
			Send(go, "OnPress", true);
			Send(go, "OnPress", false);
			Send(go, "OnClick", null);
			return true;
		}

		/// <summary>Runs OnGUI once; with a button text, that button is clicked.</summary>
		public static List<string> Gui(string click = null)
		{
			GUILayout.lines.Clear();
			GUILayout.click = string.IsNullOrEmpty(click) ? null : click;
			GUILayout.clicked = false;
			SendToAll("OnGUI");
			if (GUILayout.click != null && !GUILayout.clicked) Console.WriteLine("refused: no button " + click);
			GUILayout.click = null;
			return GUILayout.lines.ToList();
		}

		public static string Show(string path = "")
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", time " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + " s, timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
			IEnumerable<GameObject> tops = string.IsNullOrEmpty(path) ? Live().Where(g => g.transform.parent == null && g.activeInHierarchy) : new[] { Find(path) }.Where(g => g != null);
			foreach (GameObject go in tops) ShowObject(go, "", sb);
			foreach (string gui in Gui()) sb.AppendLine("OnGUI " + gui);
			foreach (Func<string> extra in ShowExtras) { string s = extra(); if (!string.IsNullOrEmpty(s)) sb.AppendLine(s); }
			return sb.ToString();
		}

		static void ShowObject(GameObject go, string indent, StringBuilder sb)
		{
			if (!go.activeInHierarchy) return;
			List<string> parts = new List<string>();
			foreach (Component c in go.components)
			{
				if (c is UILabel) parts.Add(((UILabel)c).enabled ? "label \"" + ((UILabel)c).text + "\"" : "label hidden");
				else if (c is UISprite) parts.Add(((UISprite)c).enabled ? "sprite depth " + ((UISprite)c).depth + " " + ((UISprite)c).color : "sprite hidden");
				else if (c is UIInput) parts.Add("input \"" + ((UIInput)c).value + "\"");
				else if (c is Light) parts.Add("light " + (((Light)c).enabled ? "on" : "off"));
				else if (c is Renderer) parts.Add((c is SkinnedMeshRenderer ? "skinned " : "") + "renderer " + (((Renderer)c).enabled ? "" : "off ") + (((Renderer)c).material == null ? "" : "material " + ((Renderer)c).material.name));
				else if (c is Camera) parts.Add("camera");
				else if (c is Animation && ((Animation)c).clip != null)
				{
					Animation a = (Animation)c;
					AnimationState s = a[a.clip.name];
					parts.Add("clip " + a.clip.name + (s != null && s.playing ? " playing, speed " + s.speed : ""));
				}
				else if (c is AudioSource && ((AudioSource)c).clip != null) parts.Add("audio " + ((AudioSource)c).clip.name + (((AudioSource)c).isPlaying ? " playing" : ""));
				else if (c is ParticleSystem) parts.Add("particles " + (((ParticleSystem)c).enableEmission ? "on" : "off"));
				else if (c is Collider && !((Collider)c).enabled) parts.Add("collider off");
			}
			sb.AppendLine(indent + go.name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : "") + (go.transform.position == Vector3.zero ? "" : " @" + go.transform.position));
			foreach (Transform child in go.transform.children) ShowObject(child.gameObject, indent + "  ", sb);
		}
	}
}
