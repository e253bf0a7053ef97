using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void GooglePlaySignsInTakesScoresAndAchievementsAndShowsThem()
	{
		Game.Start();
		// Sign-in is not complete at start and must finish within 1.5 seconds of game time.
		Assert.False(GooglePlayConnection.CheckState());
		Game.Run("wait 1.5");
		Assert.True(GooglePlayConnection.CheckState());
		Assert.Equal("ConnectionResul:  SUCCESS", SA_StatusBar.text);

		// The presses open a championship race and holding UpArrow for 13 seconds finishes it.
		Game.Run("press Championship", "wait 1", "press Button_01", "press Button_01", "wait 0.2");
		string output = Game.Run("hold UpArrow 13");
		int time = GameManager.getPtr()._raceSuccessChampionshipTime[1];
		// The leaderboard takes the championship time for index 1 times 1000; a time of 30 gives
		// 30000.
		Assert.Equal(new[] { time * 1000 }, GooglePlayManager.Scores("leaderboard_base_camp_01__01"));
		Assert.Contains("leaderboard w1r1", output);

		GameManager gm = GameManager.getPtr();
		// Levels 2 to 4 are completed through GameManager without racing, and only the base camp
		// 02 achievement should result.
		for (int level = 2; level <= 4; level++)
		{
			gm.setSelectedLevel(level);
			gm.levelComplete(100, 30, 1, new GameManager.StarsCatched());
		}
		Assert.Equal(new[] { "achievement_base_camp_02_unlocked" }, GooglePlayManager.Achievements);
		Assert.StartsWith("Achievment Updated: Id: achievement_base_camp_02_unlocked", SA_StatusBar.text);

		Game.Run("press PanelVictory/MainMenu", "wait 0.1");
		// After the disconnect, pressing Achievements still lists the unlock and leaves the
		// connection up again.
		SA_Singleton<GooglePlayConnection>.instance.disconnect();
		Assert.Contains("achievement_base_camp_02_unlocked", Game.Run("press Achievements"));
		Assert.True(GooglePlayConnection.CheckState());
		Assert.Contains("leaderboard_base_camp_01__04: 30000", Game.Run("press LeaderBoards"));
	}

	[Fact]
	public void BannerFollowsEachSceneAndInterstitialsShowAfterARace()
	{
		Game.Start();
		// The banner sits upper centre in the menu and moves to upper right once a race starts.
		Assert.Equal(TextAnchor.UpperCenter, AndroidAdMobController.Banners.Single().anchor);
		Game.Race(ButtonGUI.Buttons.eQuickGame, 1, 1);
		Assert.Equal(TextAnchor.UpperRight, AndroidAdMobController.Banners.Single().anchor);

		// Counts are compared with this baseline, so finishing, retrying and quitting to the menu
		// must each add exactly one interstitial.
		int ads = AdmobAd.Instance().shown;
		Game.Run("hold UpArrow 13");
		Assert.Equal(ads + 1, AdmobAd.Instance().shown);
		Game.Run("press PanelVictory/Retry", "wait 1.1");
		Assert.Equal(ads + 2, AdmobAd.Instance().shown);
		Game.Run("press Pause", "press PanelPause/MainMenu");
		Assert.Equal(ads + 3, AdmobAd.Instance().shown);
	}

	[Fact]
	public void SharingSignsInFirstThenPostsAndShowsThePostedPanel()
	{
		Game.Start();
		// Clearing both flags makes the first share press go through sign-in.
		FacebookMngrv2.IsAuthenticated = TwitterMngrv2.IsAuthenticated = false;
		Game.Run("press Facebook");
		Assert.True(SocialNetwork.Facebook.signedIn);
		Assert.Empty(SocialNetwork.Facebook.posts);
		Game.Run("wait 3");
		Assert.Equal(new[] { "Playing Kartoon Racing" }, SocialNetwork.Facebook.posts);
		Assert.True(View.Shown("PostedPopup"));
		Game.Run("press PostedPopup/Close", "press Facebook");
		// Once signed in, a second press posts at once without the 3 second wait.
		Assert.Equal(2, SocialNetwork.Facebook.posts.Count);

		Game.Run("press PostedPopup/Close", "press Twitter");
		Assert.Empty(SocialNetwork.Twitter.posts);
		Game.Run("wait 3");
		Assert.Equal(new[] { "Playing Kartoon Racing [screenshot 800x480]" }, SocialNetwork.Twitter.posts);
		Assert.True(View.Shown("PostedPopup"));
	}
}
