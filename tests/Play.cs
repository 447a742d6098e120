using System;
using System.IO;
using Host;
using Xunit;

// The game and its engine stand-in keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralvelia.Tests
{
	/// <summary>Starts the game through the host's own frame loop.</summary>
	public static class Play
	{
		public static string NewSaveFolder()
		{
			return Path.Combine(Path.GetTempPath(), "ralvelia-test-" + Guid.NewGuid().ToString("N"));
		}

		/// <summary>Starts the game on the script (text, or a file name in scripts/) and runs it to frame.</summary>
		public static UnityHost Run(string script, int frame, string save_folder = null)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "scripts", script);
			string text = script.EndsWith(".txt") ? File.ReadAllText(path) : script;
			UnityHost host = new UnityHost(UnityHost.Parse(text), save_folder ?? NewSaveFolder());
			host.RunTo(frame);
			return host;
		}
	}
}
