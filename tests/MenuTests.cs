/*
 * Drives the menu scenes with typed commands such as press, wait and key, then checks the loaded
 * scene, which panels exist, sprite depths and colors, labels, the ad counter and saved settings.
 * Each test begins with Game.Start on a new prefs file, past the splash unless it is asked to stop
 * there. Some tests restart on the same file to show that settings were saved and read back. Waits
 * of about one second let the camera clip finish before the next panel appears, and several tests
 * end by asserting that Engine.Errors is empty.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Game.Start(null, false) stays on scene 0. The same 2.5 s that Game.Start would skip then
	/// moves the game to scene 1, the main menu with its music.
	/// </summary>
	[Fact]
	public void SplashGivesWayToTheMenuWithItsMusic()
	{
		Game.Start(null, false);
		Assert.Equal(0, Application.loadedLevel);
		Game.Run("wait 2.5");
		Assert.Equal(1, Application.loadedLevel);
		AudioSource music = GameObject.Find("GameManager").audio;
		Assert.Equal("MenuMusic", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.True(View.Shown("PanelMainmenu"));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// A panel is left at once, but the next panel appears only after the one-second camera clip.
	/// Back plays the same clip at speed -1.
	/// </summary>
	[Fact]
	public void PanelsMoveWithTheCameraAndBackPlaysTheClipInReverse()
	{
		Game.Start();
		Game.Run("press Championship");
		Assert.False(View.Shown("PanelMainmenu"));
		Assert.Equal(1, View.CameraClip("MoveToPlayGame").speed);
		Assert.False(View.Shown("PanelSelectWorld"));
		Game.Run("wait 1");
		Assert.True(View.Shown("PanelSelectWorld"));
		Game.Run("press Back");
		Assert.Equal(-1, View.CameraClip("MoveToPlayGame").speed);
		Assert.True(Camera.main.animation.isPlaying);
		Game.Run("wait 1");
		Assert.True(View.Shown("PanelMainmenu"));

		// Each Personalize submenu turns on its own point light, and Back turns it off.
		Game.Run("press Personalize", "wait 1", "press Rider");
		Assert.True(GameObject.Find("Point light Piloto").light.enabled);
		Game.Run("wait 1", "press Back");
		Assert.False(GameObject.Find("Point light Piloto").light.enabled);
		Game.Run("wait 1", "press Bike");
		Assert.True(GameObject.Find("Point light Moto").light.enabled);
		Game.Run("wait 1", "press Back", "wait 1", "press Back", "wait 1", "press Settings");
		Assert.True(View.Shown("PanelSettings"));
		Game.Run("press Back", "press Credits");
		Assert.True(View.Shown("PanelCredits") && !View.Shown("PanelMainmenu"));
		// The popup appears after Random here, with no Photon relay started in this test.
		Game.Run("press PanelCredits/Back", "press Multiplayer", "press Random");
		Assert.True(View.Shown("Popup"));
		Game.Run("press Popup/Close");
		Assert.False(View.Shown("Popup"));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// The press returns true and enables the loading sprite and label in the same step. The scene
	/// changes only after the next Engine.Frame. World 2 is selected by Button_02, so level 3 gives
	/// w02race03.
	/// </summary>
	[Fact]
	public void LevelPressShowsTheLoadingNoticeAndLoadsTheRaceByIndex()
	{
		Game.Start();
		Game.Run("press QuickGame", "wait 1", "press Button_02");
		Engine.Starts();
		Assert.True(Engine.Press("Button_03"));
		Assert.True(GameObject.Find("LoadingMsg").GetComponent<UISprite>().enabled);
		Assert.True(GameObject.Find("LoadingMsg/Label").GetComponent<UILabel>().enabled);
		Engine.Frame();
		Assert.Equal(GameManager.getPtr().getNumSceneByLevel(3), Application.loadedLevel);
		Assert.Equal("w02race03", Application.loadedLevelName);
	}

	/// <summary>
	/// Opening Settings and waiting 1.1 s shows one interstitial. Depth 2 marks the sprite drawn on
	/// top. At the start On has it; after pressing Volume, Off has 2 and On has 1, and
	/// AudioListener.volume drops to 0. Tilt and Pad are exclusive: the chosen one turns green.
	/// </summary>
	[Fact]
	public void SettingsShowTheirStateAndAreSavedWithTheProgress()
	{
		string prefs = Game.Start();
		int ads = AdmobAd.Instance().shown;
		Game.Run("press Settings", "wait 1.1");
		Assert.Equal(ads + 1, AdmobAd.Instance().shown);
		Assert.Equal(2, View.Depth("Volume/SpriteOn"));
		Game.Run("press Volume", "press Vibration");
		Assert.Equal(1, View.Depth("Volume/SpriteOn"));
		Assert.Equal(2, View.Depth("Volume/SpriteOff"));
		Assert.Equal(2, View.Depth("Vibration/SpriteOff"));
		Assert.Equal(0, AudioListener.volume);
		Game.Run("press Tilt");
		Assert.Equal(Color.green, GameObject.Find("Tilt/Background").GetComponent<UISprite>().color);
		Assert.Equal(Color.white, GameObject.Find("Pad/Background").GetComponent<UISprite>().color);
		Game.Run("press Pad");
		Assert.Equal(Color.white, GameObject.Find("Tilt/Background").GetComponent<UISprite>().color);
		Assert.Equal(Color.green, GameObject.Find("Pad/Background").GetComponent<UISprite>().color);

		// saveData writes the toggles before the restart on the same prefs file. Volume and
		// vibration then read back off, and the Off sprite is on top again.
		GameManager.getPtr().saveData();
		Game.Start(prefs);
		Assert.False(GameManager.getPtr().getVolume());
		Assert.False(GameManager.getPtr().getVibration());
		Game.Run("press Settings");
		Assert.Equal(2, View.Depth("Volume/SpriteOff"));
	}

	/// <summary>
	/// In championship only world 1 is open, so pressing Button_02 returns false and the world
	/// panel stays. In the level panel only level 1 is unlocked, and pressing Button_02 leaves
	/// scene 1 loaded. In quick game even world 5 shows level 4 without a lock.
	/// </summary>
	[Fact]
	public void ChampionshipLocksWorldsAndLevelsAndQuickGameOpensThem()
	{
		Game.Start();
		Game.Run("press Championship", "wait 1");
		Assert.Equal("Championship Mode", View.Label("eGameMode"));
		Assert.False(Engine.Press("Button_02"));
		Assert.True(View.Shown("PanelSelectWorld"));
		Game.Run("press Button_01");
		Assert.True(View.Shown("PanelSelectLevel/WorldLogo01"));
		Assert.False(View.Shown("PanelSelectLevel/WorldLogo02"));
		Assert.Equal(new Vector3(100, 10, -20), GameObject.Find("WorldView").transform.position);
		Assert.False(View.Shown("Button_01/Lock"));
		Assert.True(View.Shown("Button_02/Lock"));
		Game.Run("press Button_02");
		Assert.Equal(1, Application.loadedLevel);

		Game.Start();
		Game.Run("press QuickGame", "wait 1");
		Assert.Equal("Arcade Mode", View.Label("eGameMode"));
		Game.Run("press Button_05");
		Assert.False(View.Shown("Button_04/Lock"));
	}

	/// <summary>
	/// With world 2 and level 3 reached, every level of world 1 is open, world 2 opens up to level
	/// 3, and world 3 stays locked. Raising _worldUnlocked to 3 moves the level-3 limit to world 3.
	/// </summary>
	[Fact]
	public void LevelLocksFollowTheWorldReached()
	{
		Game.Start();
		GameManager gm = GameManager.getPtr();
		gm._worldUnlocked = 2;
		gm._levelUnlocked = 3;
		Game.Run("press Championship", "wait 1", "press Button_01");
		for (int l = 1; l <= 4; l++) Assert.False(View.Shown("Button_0" + l + "/Lock"));
		Game.Run("press Back", "press Button_02");
		Assert.False(View.Shown("Button_03/Lock"));
		Assert.True(View.Shown("Button_04/Lock"));
		Game.Run("press Back");
		Assert.False(Engine.Press("Button_03"));
		gm._worldUnlocked = 3;
		Game.Run("press Back", "wait 1", "press Championship", "wait 1", "press Button_03");
		Assert.False(View.Shown("Button_03/Lock"));
		Assert.True(View.Shown("Button_04/Lock"));
	}

	/// <summary>
	/// Star arrays are indexed across worlds, so index 2 is world 1 level 2. Championship and quick
	/// game keep separate arrays, which is why the same button shows 2 stars in one mode and 1 in
	/// the other. Level 1 has none.
	/// </summary>
	[Fact]
	public void StarsPerLevelComeFromSavedResults()
	{
		Game.Start();
		GameManager gm = GameManager.getPtr();
		gm._raceSuccessChampionshipStars[2] = 2;
		gm._raceSuccessStars[2] = 1;
		Game.Run("press Championship", "wait 1", "press Button_01");
		Assert.True(View.Shown("Button_02/Star2") && !View.Shown("Button_02/Star3"));
		Assert.False(View.Shown("Button_01/Star1"));
		Game.Run("press Back", "press Back", "wait 1", "press QuickGame", "wait 1", "press Button_01");
		Assert.True(View.Shown("Button_02/Star1") && !View.Shown("Button_02/Star2"));
	}

	/// <summary>
	/// Three bikes, skins and riders wrap at both ends. Bike2 is shown first, so two NextBike
	/// presses go 1, 2, then 0, and LastBike from 0 gives 2. LastSkin from 0 gives skin index 2
	/// (Bike3Skin3), and NextSkin wraps it back to Bike3Skin1. A rider choice plays SkinSelected,
	/// and after 1.6 s it has switched to Idle.
	/// </summary>
	[Fact]
	public void BikeSkinAndRiderChoicesWrapAndAnimate()
	{
		Game.Start();
		GameManager gm = GameManager.getPtr();
		Game.Run("press Personalize", "wait 1", "press Bike", "wait 1.1");
		Assert.True(GameObject.Find("Bike2/Smoke").GetComponent<ParticleSystem>().enableEmission);
		Game.Run("press NextBike", "press NextBike");
		Assert.Equal(0, gm.getSelectedBike());
		Assert.True(View.Shown("Bike1") && !View.Shown("Bike2"));
		Game.Run("press LastBike");
		Assert.Equal(2, gm.getSelectedBike());
		Game.Run("press LastSkin");
		Assert.Equal(2, gm.getSelectedBikeSkin());
		Assert.Equal("Bike3Skin3", GameObject.Find("Bike3/Body").renderer.material.name);
		Game.Run("press NextSkin");
		Assert.Equal("Bike3Skin1", GameObject.Find("Bike3/Body").renderer.material.name);
		Game.Run("press LastBike", "press Back", "wait 0.1");
		Assert.False(GameObject.Find("Bike2/Smoke").GetComponent<ParticleSystem>().enableEmission);

		Game.Run("wait 1", "press Rider", "wait 1", "press LastRider");
		Assert.Equal(2, gm.getSelectedCharacter());
		Assert.Equal("Rider3", GameObject.Find("Rider/Body").renderer.material.name);
		Assert.Equal("SkinSelected", GameObject.Find("Rider").animation.clip.name);
		Game.Run("wait 1.6");
		Assert.Equal("Idle", GameObject.Find("Rider").animation.clip.name);
		Game.Run("press NextRider");
		Assert.Equal(0, gm.getSelectedCharacter());
	}

	/// <summary>
	/// Escape on the main menu shows one interstitial and sets Engine.Quit.
	/// </summary>
	[Fact]
	public void EscapeInTheMenuShowsAnInterstitialAndQuits()
	{
		Game.Start();
		int ads = AdmobAd.Instance().shown;
		Game.Run("key Escape");
		Assert.Equal(ads + 1, AdmobAd.Instance().shown);
		Assert.True(Engine.Quit);
	}
}
