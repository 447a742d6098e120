// Stand-in for the maker's cross-promotion plug-in and its list server. There is no server: the
// "download" reads a local text file, whose path the MOREGAMES_LIST environment variable may give
// (default: moregames.txt beside this assembly, from stubs/). Lines are "game|name|desc1|desc2|new|url"
// ("new" is 1 or 0) and "self|url" for this game's store page. Opening a link prints it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class MoreGames
{
	class Entry
	{
		public string name = "";
		public string desc1 = "";
		public string desc2 = "";
		public bool isNew;
		public string url = "";
	}

	static List<Entry> games = new List<Entry>();
	static string selfUrl = "";
	/// <summary>True once the player has looked at the list.</summary>
	public static bool used;

	public static string ListPath()
	{
		string p = Environment.GetEnvironmentVariable("MOREGAMES_LIST");
		return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "moregames.txt") : p;
	}

	public static void DownloadGameList(int n)
	{
		games.Clear();
		string path = ListPath();
		if (!File.Exists(path))
		{
			Debug.Log("MoreGames: no game list at " + path);
			return;
		}
		foreach (string line in File.ReadAllLines(path))
		{
			string[] f = line.Split('|');
			if (f[0] == "self" && f.Length > 1) selfUrl = f[1];
			else if (f[0] == "game" && f.Length > 5 && games.Count < n)
				games.Add(new Entry { name = f[1], desc1 = f[2], desc2 = f[3], isNew = f[4] == "1", url = f[5] });
		}
	}

	/// <summary>The list is read at once in DownloadGameList, so there is no download to poll.</summary>
	public static void CheckWWW(bool b) { }

	/// <summary>The list file carries no news, so there is none to poll for.</summary>
	public static void CheckNewsWWW() { }

	/// <summary>No news comes with the list, so there is never a news pop-up to show.</summary>
	public static void MaybeShowNews(int n) { }

	public static string GetGameName(int i) { return i < games.Count ? games[i].name : ""; }
	public static string GetGameDesc1(int i) { return i < games.Count ? games[i].desc1 : ""; }
	public static string GetGameDesc2(int i) { return i < games.Count ? games[i].desc2 : ""; }
	public static bool GetGameIsNew(int i) { return i < games.Count && games[i].isNew; }

	public static bool NewGameExists(int n)
	{
		if (used) return false;
		for (int i = 0; i < n && i < games.Count; i++)
			if (games[i].isNew) return true;
		return false;
	}

	public static void OpenGameLink(int i)
	{
		if (i < games.Count) Application.OpenURL(games[i].url);
	}

	public static void OpenThisGame() { Application.OpenURL(selfUrl); }

	public static void SetMoreGamesUsed() { used = true; }
}
