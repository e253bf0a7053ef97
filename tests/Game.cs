using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host's game in the test process and runs typed commands, keeping what they print.</summary>
public static class Game
{
	/// <summary>A new game on a fresh PlayerPrefs file, or on the one given, past the splash.</summary>
	public static string Start(string prefs = null, bool pastSplash = true)
	{
		Environment.SetEnvironmentVariable("PLAYER_PREFS", prefs ?? Path.GetTempFileName());
		Program.Register();
		Engine.Reset();
		Engine.Start(0);
		if (pastSplash) Run("wait 2.5");
		return Environment.GetEnvironmentVariable("PLAYER_PREFS");
	}

	public static string Run(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { foreach (string command in commands) Engine.Command(command); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>Straight into a race of the given mode, world and level, as a level press loads it.</summary>
	public static void Race(ButtonGUI.Buttons mode, int world, int level)
	{
		GameManager gm = GameManager.getPtr();
		gm.setMode(mode);
		gm.setSelectedWorld(world);
		gm.setSelectedLevel(level);
		Application.LoadLevel(gm.getNumSceneByLevel(level));
		Run("wait 0.2");
	}
}

public static class View
{
	public static bool Shown(string path) { return GameObject.Find(path) != null; }
	public static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	public static int Depth(string path) { return GameObject.Find(path).GetComponent<UISprite>().depth; }
	public static AnimationState CameraClip(string clip) { return Camera.main.animation[clip]; }
}
