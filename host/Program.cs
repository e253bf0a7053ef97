using System;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would: the layer table, every scene in build order and the
/// prefabs, scene 0, then the typed commands from standard input until quit or its end.
/// </summary>
public static class Program
{
	static bool registered;

	public static void Register()
	{
		if (registered) return;
		registered = true;
		Engine.SetLayers("Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Motorcyle", "Ragdoll");
		Engine.RegisterScene("splash", MenuScenes.Splash);
		Engine.RegisterScene("mainmenu", MenuScenes.MainMenu);
		for (int world = 1; world <= 5; world++)
			for (int level = 1; level <= 4; level++)
			{
				int w = world, l = level;
				Engine.RegisterScene("w" + w.ToString("00") + "race" + l.ToString("00"), () => RaceScenes.Race(w, l));
			}
		RaceScenes.RegisterPrefabs();
	}

	public static void Main()
	{
		Register();
		Engine.Start(0);
		Engine.RunCommands(Console.In);
	}
}

/// <summary>Small helpers that the scene builders share.</summary>
public static class Build
{
	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A touchable object: a box collider and a label with its text.</summary>
	public static GameObject Touchable(string name, GameObject parent, string text = null)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UILabel>().text = text ?? name;
		return go;
	}

	public static GameObject Button(string name, GameObject parent, ButtonGUI.Buttons kind, GameManager.Scenes scene = GameManager.Scenes.eNone)
	{
		GameObject go = Touchable(name, parent);
		ButtonGUI b = go.AddComponent<ButtonGUI>();
		b._iAm = kind;
		b._sceneToChange = scene;
		return go;
	}

	public static GameObject Panel(string name, GameObject parent, bool shown)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UIPanel>();
		go.SetActive(shown);
		return go;
	}

	public static GameObject Sprite(string name, GameObject parent, int depth = 0)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UISprite>().depth = depth;
		return go;
	}

	public static Material[] Materials(string prefix, int count)
	{
		Material[] materials = new Material[count];
		for (int i = 0; i < count; i++) materials[i] = new Material(prefix + (i + 1));
		return materials;
	}
}
