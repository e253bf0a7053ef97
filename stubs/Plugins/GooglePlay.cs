// Stand-in for the Google Play games services plug-in and Android analytics: sign-in answers at
// once as a player named by the setting GOOGLE_PLAY_PLAYER (or "Player"); scores and achievements
// are only those the game sent, and every call prints what it did.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public enum GP_ConnectionResultCode { SUCCESS }

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;
}

public class GooglePlayResult
{
	public string achievementId;
	public string message;
}

public class GooglePlayerTemplate
{
	public string name;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	static GooglePlayConnection() { Engine.Resetting += () => state = GPConnectionState.STATE_DISCONNECTED; }

	public static bool CheckState() { return state == GPConnectionState.STATE_CONNECTED; }

	public void connect()
	{
		if (state == GPConnectionState.STATE_CONNECTED) return;
		string name = Environment.GetEnvironmentVariable("GOOGLE_PLAY_PLAYER") ?? "Player";
		SA_Singleton<GooglePlayManager>.instance.player = new GooglePlayerTemplate { name = name };
		state = GPConnectionState.STATE_CONNECTED;
		Debug.Log("GooglePlay: signed in as " + name);
		dispatch("connection_result_received", new GooglePlayConnectionResult { code = GP_ConnectionResultCode.SUCCESS });
		dispatch("player_connected");
	}

	public void disconnect()
	{
		state = GPConnectionState.STATE_DISCONNECTED;
		Debug.Log("GooglePlay: signed out");
		dispatch("player_disconnected");
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public GooglePlayerTemplate player;
	static Dictionary<string, List<int>> boards = new Dictionary<string, List<int>>();
	static List<string> achievements = new List<string>();

	static GooglePlayManager() { Engine.Resetting += () => { boards.Clear(); achievements.Clear(); }; }

	public static List<int> Scores(string board) { List<int> l; return boards.TryGetValue(board, out l) ? l : new List<int>(); }
	public static List<string> Achievements { get { return achievements; } }

	public void submitScore(string leaderboardId, int score)
	{
		if (!boards.ContainsKey(leaderboardId)) boards[leaderboardId] = new List<int>();
		// Every score sent is added to the board's list, while Google Play leaderboards keep only
		// each player's best score.
		boards[leaderboardId].Add(score);
		Debug.Log("GooglePlay: score " + score + " sent to " + leaderboardId);
		dispatch("score_submited", new GooglePlayResult { message = "SUCCESS" });
	}

	public void reportAchievement(string achievementId)
	{
		if (!achievements.Contains(achievementId)) achievements.Add(achievementId);
		Debug.Log("GooglePlay: achievement " + achievementId + " unlocked");
		dispatch("achievement_updated", new GooglePlayResult { achievementId = achievementId, message = "SUCCESS" });
	}

	public void showLeaderBoardsUI()
	{
		Debug.Log("GooglePlay: leaderboards" + (boards.Count == 0 ? " (no scores)" : ""));
		foreach (string board in boards.Keys) showLeaderBoard(board);
	}

	public void showLeaderBoard(string leaderboardName)
	{
		Debug.Log("GooglePlay: leaderboard " + leaderboardName + ": " + string.Join(", ", Scores(leaderboardName)));
	}

	public void showAchievementsUI()
	{
		Debug.Log("GooglePlay: achievements unlocked: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements)));
	}
}

public static class SA_StatusBar
{
	static string shown;

	static SA_StatusBar()
	{
		Engine.ShowExtras.Add(() => shown == null ? null : "status bar: " + shown);
		Engine.Resetting += () => shown = null;
	}

	public static string text { get { return shown; } set { shown = value; Debug.Log("StatusBar: " + value); } }
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking() { Debug.Log("Analytics: tracking started"); }
	public void SetTrackerID(string trackingID) { Debug.Log("Analytics: tracker id \"" + trackingID + "\""); }
}
