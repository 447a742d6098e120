// Stand-in for the Unity engine's runtime services (UnityEngine.Application, Time, Screen, Debug,
// Resources). The host sets the clock, the screen size and the save folder; Quit only records the
// request so the host can stop.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor { get { return false; } }
		/// <summary>Set by the host: the folder saves go to.</summary>
		public static string persistentDataPath = ".";
		/// <summary>True once the game has asked to quit.</summary>
		public static bool quitRequested;

		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("Application.Quit");
		}

		public static void OpenURL(string url) { Debug.Log("OPEN URL: " + url); }

		public static void CaptureScreenshot(string filename, int superSize) { Debug.Log("SCREENSHOT (not taken): " + filename); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		/// <summary>Nothing is loaded in the stand-in, so there is nothing to free.</summary>
		public static void UnloadUnusedAssets() { }
	}
}
