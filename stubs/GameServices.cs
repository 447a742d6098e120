// Stand-in for the platform sign-in game services plug-in (leaderboards and achievements). There is
// no service here: it records the achievements and scores the game sends and prints what a
// service screen would open.
using System.Collections.Generic;
using UnityEngine;

public static class GameServices
{
	/// <summary>Whether the player is signed in, so the service buttons show.</summary>
	public static bool signedIn;
	public static List<int> achievementsSent = new List<int>();
	public static List<KeyValuePair<int, long>> scoresSent = new List<KeyValuePair<int, long>>();

	/// <summary>The stand-in signs every player in at once.</summary>
	public static void SignIn()
	{
		signedIn = true;
		Debug.Log("GameServices: signed in");
	}

	public static bool ShowServiceButtons() { return signedIn; }

	public static string ServiceName() { return "GAME SERVICES"; }

	public static void ShowGSAchievements() { Debug.Log("GameServices: achievements screen opened"); }

	public static void ShowGSLeaderboard(int board) { Debug.Log("GameServices: leaderboard " + board + " opened"); }

	public static void SendGSScore(long score, int board)
	{
		scoresSent.Add(new KeyValuePair<int, long>(board, score));
		Debug.Log("GameServices: score " + score + " sent to leaderboard " + board);
	}

	/// <summary>Like the service, takes a report only from a signed-in player, once per achievement.</summary>
	public static void SetAchievementComplete(int id)
	{
		if (!signedIn || achievementsSent.Contains(id)) return;
		achievementsSent.Add(id);
		Debug.Log("GameServices: achievement " + id + " complete");
	}

	public static void Reset()
	{
		signedIn = false;
		achievementsSent.Clear();
		scoresSent.Clear();
	}
}
