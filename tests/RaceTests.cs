/*
 * Plays races by holding keys for game seconds and checks the bike's position, checkpoints,
 * helmets, score, timer, the fall, pause and victory panels, and the progress GameManager keeps.
 * ChampionshipFirstRace goes through the menus to w01race01, while Game.Race loads a level scene
 * directly. Several tests call LevelManager and GameManager methods without the menus to pin down
 * snapshots, caps and unlocking. Indexes into the result arrays run across worlds at four levels
 * each.
 */
using System;
using UnityEngine;
using Xunit;

public class RaceTests
{
	static GameObject Bike { get { return GameObject.Find("Motorcycle"); } }

	static void ChampionshipFirstRace()
	{
		Game.Start();
		Game.Run("press Championship", "wait 1", "press Button_01", "press Button_01", "wait 0.2");
	}

	/// <summary>
	/// Five seconds of throttle reach checkpoint 2, take one helmet (StarSound plays), and give a
	/// score above 400. Trees and crates must rest at y = 0.01 and y = 0.5.
	/// </summary>
	[Fact]
	public void BikeRidesThroughCheckpointsAndTakesHelmets()
	{
		ChampionshipFirstRace();
		Assert.Equal("w01race01", Application.loadedLevelName);
		Assert.Equal(Vector3.zero, Bike.transform.position);
		Game.Run("hold UpArrow 5");
		Assert.Equal(2, LevelManager.getPtr()._currentCheckPoint);
		Assert.Equal("X1", View.Label("Helmets"));
		Assert.Equal("StarSound", Bike.audio.clip.name);
		Assert.True(Bike.audio.isPlaying);
		Assert.Equal("Time: 00: 05", View.Label("Time"));
		Assert.True(LevelManager.getPtr().getCurrentScore() > 400);
		Assert.Equal("SCORE: " + LevelManager.getPtr().getCurrentScore(), View.Label("Score"));
		foreach (Transform tree in GameObject.Find("Trees").transform) Assert.Equal(0.01f, tree.position.y, 3);
		foreach (Transform crate in GameObject.Find("Containers").transform) Assert.Equal(0.5f, crate.position.y, 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FallShowsItsPanelAndContinueRollsBackToTheLastCheckpoint()
	{
		ChampionshipFirstRace();
		Game.Run("hold UpArrow 5");
		LevelManager lm = LevelManager.getPtr();
		// Steering right for 1 s crashes the bike. The crash vibrates, swaps the HUD for PanelFall
		// and sets timeScale to 0.
		string output = Game.Run("hold RightArrow 1");
		Assert.Contains("Handheld.Vibrate", output);
		Assert.True(View.Shown("PanelFall"));
		Assert.False(View.Shown("PanelHUD"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, lm._crashCount);
		float x = Bike.transform.position.x;

		// Continue keeps the same LevelManager and puts the bike at the checkpoint (40, 0, 0) with
		// a lower score. CascoOro1, taken before the checkpoint, stays taken, and CascoOro2 is
		// shown again.
		Game.Run("press Continue", "wait 0.1");
		Assert.Same(lm, LevelManager.getPtr());
		Assert.Equal(new Vector3(40, 0, 0), Bike.transform.position);
		Assert.True(lm.getCurrentScore() < 10 * x - 50);
		Assert.Equal("X1", View.Label("Helmets"));
		Assert.False(View.Shown("CascoOro1"));
		Assert.True(View.Shown("CascoOro2"));
		Assert.Equal(1, Time.timeScale);
		Game.Run("hold UpArrow 1");
		Assert.True(Bike.transform.position.x > 40);
	}

	[Fact]
	public void PauseRetryFinishAndNextLevel()
	{
		ChampionshipFirstRace();
		// The timer stops while paused: 1 s of riding, then 2 s paused, reads 00: 01, and resuming
		// for 1 s gives 00: 02. Retry resets both the time and the position.
		Game.Run("wait 1", "press Pause", "wait 2");
		Assert.Equal("00: 01", LevelManager.getPtr().getCurrentTime());
		Assert.True(View.Shown("PanelPause"));
		Game.Run("press Resume", "wait 1");
		Assert.Equal("Time: 00: 02", View.Label("Time"));
		Game.Run("hold UpArrow 3", "press Pause", "press Retry", "wait 0.1");
		Assert.Equal("Time: 00: 00", View.Label("Time"));
		Assert.Equal(Vector3.zero, Bike.transform.position);

		// Thirteen seconds of throttle finish the race. Victory sets timeScale to 0, and NextLevel
		// loads w01race02 with timeScale back at 1.
		Game.Run("hold UpArrow 13");
		Assert.True(View.Shown("PanelVictory"));
		Assert.False(View.Shown("PanelHUD"));
		Assert.Equal(0, Time.timeScale);
		Game.Run("press NextLevel", "wait 0.1");
		Assert.Equal("w01race02", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// The first Escape pauses the race; the second returns to scene 1, restores timeScale and
	/// leaves no LevelManager.
	/// </summary>
	[Fact]
	public void EscapePausesTheRaceAndAgainLeavesIt()
	{
		ChampionshipFirstRace();
		Game.Run("key Escape");
		Assert.True(View.Shown("PanelPause"));
		Assert.Equal(0, Time.timeScale);
		Game.Run("key Escape");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.True(LevelManager.getPtr() == null);
	}

	/// <summary>
	/// Finishing level 1 opens level 2 and earns all three helmets. After a restart, world 2 stays
	/// locked until levels 2 to 4 are finished. A quick game on world 3 level 2 writes index (3 -
	/// 1) * 4 + 2 = 10 in the quick array only, and leaves the reached world at 2.
	/// </summary>
	[Fact]
	public void FinishesAreKeptAndOpenTheNextLevelAndWorld()
	{
		ChampionshipFirstRace();
		Game.Run("hold UpArrow 13", "press PanelVictory/MainMenu", "wait 0.1", "press Championship", "wait 1", "press Button_01");
		Assert.False(View.Shown("Button_02/Lock"));
		Assert.True(View.Shown("Button_01/Star3"));

		string prefs = Environment.GetEnvironmentVariable("PLAYER_PREFS");
		Game.Start(prefs);
		Game.Run("press Championship", "wait 1");
		Assert.False(Engine.Press("Button_02"));
		Game.Run("press Button_01");
		Assert.False(View.Shown("Button_02/Lock"));
		for (int level = 2; level <= 4; level++)
		{
			Game.Race(ButtonGUI.Buttons.eChampionship, 1, level);
			Game.Run("hold UpArrow 13", "press PanelVictory/MainMenu", "wait 0.1");
		}
		Game.Run("press Championship", "wait 1");
		Assert.True(Engine.Press("Button_02"));
		Assert.Equal(2, GameManager.getPtr().getWorld());

		Game.Race(ButtonGUI.Buttons.eQuickGame, 3, 2);
		Game.Run("hold UpArrow 13");
		GameManager gm = GameManager.getPtr();
		Assert.NotEqual(0, gm._raceSuccessTime[10]);
		Assert.Equal(0, gm._raceSuccessChampionshipTime[10]);
		Assert.Equal(2, gm.getWorld());
	}

	/// <summary>
	/// setCheckPointPass snapshots score 100 and one helmet. Calling getRespawnPosition returns the
	/// checkpoint and restores that snapshot, undoing the later score of 500 and showing CascoOro2
	/// again.
	/// </summary>
	[Fact]
	public void CheckPointSnapshotIsWhatARespawnRollsBackTo()
	{
		Game.Start();
		Game.Race(ButtonGUI.Buttons.eChampionship, 1, 1);
		LevelManager lm = LevelManager.getPtr();
		lm.setCurrentScore(100);
		lm.IncreaseCurrentStars("CascoOro1");
		lm.setCheckPointPass(lm._checkPoints[1]);
		lm.setCurrentScore(500);
		lm.IncreaseCurrentStars("CascoOro2");
		Assert.Equal(new Vector3(40, 0, 0), lm.getRespawnPosition());
		Assert.Equal(100, lm.getCurrentScore());
		Assert.Equal(1, lm.getCurrentStars());
		Assert.False(View.Shown("CascoOro1"));
		Assert.True(View.Shown("CascoOro2"));
	}

	/// <summary>
	/// Four pickups, one of them a repeat, still give 3.
	/// </summary>
	[Fact]
	public void HelmetCountStopsAtThree()
	{
		Game.Start();
		Game.Race(ButtonGUI.Buttons.eChampionship, 1, 1);
		LevelManager lm = LevelManager.getPtr();
		foreach (string helmet in new[] { "CascoOro1", "CascoOro2", "CascoOro3", "CascoOro1" }) lm.IncreaseCurrentStars(helmet);
		Assert.Equal(3, lm.getCurrentStars());
	}

	/// <summary>
	/// In quick game the reached level stays 1, and a lower score keeps the best of 300, while the
	/// time slot takes the later run's 50.
	/// </summary>
	[Fact]
	public void FinishUnlocksOnlyInChampionshipAndKeepsTheBestResult()
	{
		Game.Start();
		GameManager gm = GameManager.getPtr();
		gm.setMode(ButtonGUI.Buttons.eQuickGame);
		gm.setSelectedWorld(1);
		gm.setSelectedLevel(1);
		gm.levelComplete(300, 40, 1, new GameManager.StarsCatched());
		Assert.Equal(1, gm.getLevel());
		Assert.Equal(300, gm._raceSuccess[1]);
		gm.levelComplete(200, 50, 0, new GameManager.StarsCatched());
		Assert.Equal(300, gm._raceSuccess[1]);
		Assert.Equal(50, gm._raceSuccessTime[1]);

		// Championship results go to their own arrays, so _raceSuccess[4] stays 0 even though
		// level 4 was finished.
		gm.setMode(ButtonGUI.Buttons.eChampionship);
		gm.setSelectedLevel(4);
		gm.levelComplete(300, 40, 1, new GameManager.StarsCatched());
		Assert.Equal(4, gm.getLevel());
		Assert.Equal(1, gm.getWorld());
		Assert.Equal(0, gm._raceSuccess[4]);

		// A replay never lowers the reached level, and a world once finished opens the next one only once.
		for (int level = 1; level <= 3; level++)
		{
			gm.setSelectedLevel(level);
			gm.levelComplete(300, 40, 1, new GameManager.StarsCatched());
			Assert.Equal(level < 3 ? 4 : 1, gm.getLevel());
		}
		Assert.Equal(2, gm.getWorld());
		gm.setSelectedLevel(2);
		gm.levelComplete(300, 40, 1, new GameManager.StarsCatched());
		Assert.Equal(2, gm.getWorld());
		Assert.Equal(1, gm.getLevel());
	}

	/// <summary>
	/// With only level 4 reached, the last level of world 1 leads to the main menu. With level 5
	/// and world 2 reached, it leads to w02race01. The third call sets no world, and it expects
	/// world 2 to stay selected from that call, so level 2 gives w02race03.
	/// </summary>
	[Fact]
	public void NextSceneWrapsToTheNextWorldOnlyWhenItIsOpen()
	{
		Game.Start();
		GameManager gm = GameManager.getPtr();
		gm.setSelectedWorld(1);
		gm.setSelectedLevel(4);
		gm._levelUnlocked = 4;
		Assert.Equal((int)GameManager.Scenes.eMainMenu, gm.getNextScene());
		gm.setSelectedWorld(1);
		gm.setSelectedLevel(4);
		gm._levelUnlocked = 5;
		gm._worldUnlocked = 2;
		Assert.Equal(Engine.SceneIndex("w02race01"), gm.getNextScene());
		gm.setSelectedLevel(2);
		Assert.Equal(Engine.SceneIndex("w02race03"), gm.getNextScene());
	}
}
