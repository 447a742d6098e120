// Plays the engine's part, and no more: starts the game's UnityManager as the engine would, then
// runs frames. Each frame it applies the input script's events for that frame to the stand-in
// Input, sets the clock and calls every behaviour's Update. It prints a line when the game's state,
// sub-state or wave changes, and a summary at the end; with --trace, also each frame's quads per
// layer and music, and every sound that played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Ralvelia;
using UnityEngine;

namespace Host
{
	/// <summary>One line of an input script: at frame, name takes args.</summary>
	public struct InputEvent
	{
		public int frame;
		public string name;
		public string[] args;
	}

	public class UnityHost
	{
		public const float FRAME_TIME = 1f / 60f;

		public UnityManager manager;
		public int frame;
		public bool trace;
		List<InputEvent> events;
		int next_event;
		string last_state = "";
		int sounds_reported;

		public RGame game { get { return manager.game; } }
		public int LastScriptFrame { get { return events.Count == 0 ? 0 : events[events.Count - 1].frame; } }

		/// <summary>
		/// Reads a script: one event a line, "frame name value...", "#" starts a comment. Names are
		/// key names (value down or up), Axis1..Axis5 (a number), "mouse x y" (pixels from the
		/// bottom left), mouse0..mouse2 (down or up), "touchN x y" and "touchN up" (finger N), and,
		/// at frame 0 only, "touchscreen on|off", "screen w h" and "seed n".
		/// </summary>
		public static List<InputEvent> Parse(string text)
		{
			List<InputEvent> list = new List<InputEvent>();
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Split('#')[0].Trim();
				if (line.Length == 0)
				{
					continue;
				}
				string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				list.Add(new InputEvent { frame = int.Parse(f[0]), name = f[1], args = f.Skip(2).ToArray() });
			}
			return list;
		}

		/// <summary>Starts the program afresh: nothing left from a run before, the save folder given.</summary>
		public UnityHost(List<InputEvent> script, string save_folder)
		{
			events = script.OrderBy(e => e.frame).ToList();
			UnityEngine.Object.DestroyAll();
			Input.Reset();
			AudioSource.played.Clear();
			GameServices.Reset();
			MoreGames.used = false;
			Application.quitRequested = false;
			Application.persistentDataPath = save_folder;
			Screen.width = 1280;
			Screen.height = 720;
			Time.time = 0f;
			Time.deltaTime = FRAME_TIME;
			UnityEngine.Random.InitState(1);
			ApplyEvents();

			manager = new GameObject("GameManager").AddComponent<UnityManager>();
			manager.SendMessage("Awake");
			manager.SendMessage("Start");
		}

		void ApplyEvents()
		{
			while (next_event < events.Count && events[next_event].frame <= frame)
			{
				Apply(events[next_event]);
				next_event++;
			}
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static void Apply(InputEvent e)
		{
			string n = e.name;
			if (n.StartsWith("Axis"))
				Input.SetAxis(n, Number(e.args[0]));
			else if (n == "mouse")
				Input.mousePosition = new Vector3(Number(e.args[0]), Number(e.args[1]), 0f);
			else if (n.StartsWith("mouse"))
				Input.SetMouseButton(int.Parse(n.Substring(5)), e.args[0] == "down");
			else if (n.StartsWith("touchscreen"))
				Input.touchSupported = e.args[0] == "on";
			else if (n.StartsWith("touch"))
			{
				int id = int.Parse(n.Substring(5));
				if (e.args[0] == "up")
					Input.EndTouch(id);
				else
					Input.SetTouch(id, new Vector2(Number(e.args[0]), Number(e.args[1])));
			}
			else if (n == "screen")
			{
				Screen.width = int.Parse(e.args[0]);
				Screen.height = int.Parse(e.args[1]);
			}
			else if (n == "seed")
				UnityEngine.Random.InitState(int.Parse(e.args[0]));
			else
				Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), n), e.args[0] == "down");
		}

		/// <summary>One engine frame.</summary>
		public void Step()
		{
			frame++;
			ApplyEvents();
			Time.deltaTime = FRAME_TIME;
			Time.time += FRAME_TIME;
			foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
			{
				b.SendMessage("Update");
			}
			Input.EndFrame();
			Report();
		}

		/// <summary>Runs frames up to frame last, or until the game asks to quit.</summary>
		public void RunTo(int last)
		{
			while (frame < last && !Application.quitRequested)
			{
				Step();
			}
		}

		void Report()
		{
			string state = game.game_state + " sub_state " + game.sub_state + " wave " + game.wave_num;
			if (state != last_state)
			{
				Console.WriteLine("frame " + frame + ": " + state);
				last_state = state;
			}
			if (!trace)
			{
				return;
			}
			AudioSource music = manager.audio_layer_script.music;
			Console.WriteLine("frame " + frame + ": quads bottom " + manager.render_layer_script[0].quads_drawn + " top " + manager.render_layer_script[1].quads_drawn
				+ ", music " + (music.isPlaying ? music.clip.name + " volume " + music.volume.ToString("F2") : "off"));
			for (; sounds_reported < AudioSource.played.Count; sounds_reported++)
			{
				Console.WriteLine("frame " + frame + ": " + AudioSource.played[sounds_reported]);
			}
		}

		public string Summary()
		{
			Player p = game.player_manager.player[0];
			return "END frame " + frame + ": " + game.game_state + " sub_state " + game.sub_state + ", wave " + game.wave_num
				+ ", score " + game.score_total + ", enemies " + game.enemy_manager.num_enemies
				+ ", armor " + (p.alive ? p.armor.ToString() : "dead")
				+ ", unlocked wave " + game.wave_unlocked + " challenge " + game.challenge_unlocked
				+ (Application.quitRequested ? ", quit" : "");
		}
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			List<string> rest = args.Where(a => a != "--trace").ToList();
			if (rest.Count < 1)
			{
				Console.WriteLine("usage: Host <input script> [save folder] [--trace]");
				return 2;
			}
			string save = rest.Count > 1 ? rest[1] : Path.Combine(Path.GetTempPath(), "ralvelia-save");
			List<InputEvent> script = UnityHost.Parse(File.ReadAllText(rest[0]));
			UnityHost host = new UnityHost(script, save);
			host.trace = args.Contains("--trace");
			host.RunTo(host.LastScriptFrame);
			Console.WriteLine(host.Summary());
			return 0;
		}
	}
}
