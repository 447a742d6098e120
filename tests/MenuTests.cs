/*
 * Plays the menu scripts and checks the screens they reach, what the game saved, the sounds it
 * played and what it printed to the console. xUnit builds a fresh instance for each test, so the
 * constructor sends Console output into that test's own log and Dispose restores the earlier
 * writer. SaveWith lets the game write its own save first, then edits chosen XML values before the
 * test's run loads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using Host;
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	/// <summary>The menus and screens (jobs 2-8, 24, 25, 27, 28), played from their scripts.</summary>
	public class MenuTests : IDisposable
	{
		// What the game and its stand-ins print (Debug.Log): links opened, service screens.
		readonly StringWriter log = new StringWriter();
		/// <summary>
		/// Field initialisers run before the constructor body, so this holds the writer that was in
		/// place before the redirect.
		/// </summary>
		readonly TextWriter console_out = Console.Out;

		public MenuTests() { Console.SetOut(log); }

		public void Dispose() { Console.SetOut(console_out); }

		/// <summary>
		/// A save folder holding the game's own save (options left by BACK), with the values at the
		/// given paths (XPath under SaveData, "path=value") changed to what play could have left.
		/// </summary>
		static string SaveWith(params string[] edits)
		{
			string folder = Play.NewSaveFolder();
			// Sixty frames of this script leave the game's own save file in the folder, so the
			// edits below change real values instead of building a file from nothing.
			Play.Run("menu_save.txt", 60, folder);
			string file = Path.Combine(folder, RGame.SAVE_FILE);
			XDocument doc = XDocument.Load(file);
			foreach (string edit in edits)
			{
				// Each edit splits at '=' into an XPath under the SaveData root and the new text;
				// XPath counts from 1, so "achieve_value/long[2]=5001" sets the game's
				// achieve_value[1]. Anything after a second '=' is dropped, and a path that
				// matches nothing gives null, so the assignment throws.
				string[] pv = edit.Split('=');
				doc.Root.XPathSelectElement(pv[0]).Value = pv[1];
			}
			// Written back to the same file so the next Play.Run on this folder loads the edited
			// values.
			doc.Save(file);
			return folder;
		}

		static bool Played(string clip)
		{
			// True when any sound recorded in AudioSource.played used the named clip, whenever it
			// played.
			return AudioSource.played.Exists(s => s.clip == clip);
		}

		[Fact]
		public void MainMenuItemsOpenTheirScreensAndEscapeQuits()
		{
			UnityHost host = Play.Run("menu_main.txt", 40);
			Assert.Equal(GameState.GS_WAVES_SELECT, host.game.game_state);
			Assert.Equal(-1, host.game.challenge);
			Assert.Equal(1, host.game.wave_num);
			HashSet<GameState> seen = new HashSet<GameState>();
			// Steps one frame at a time until the game asks to quit, capped at frame 400,
			// recording every state so that screens open only briefly are still seen.
			while (!Application.quitRequested && host.frame < 400)
			{
				host.Step();
				seen.Add(host.game.game_state);
			}
			// Only requires that these states appeared; their order and any other states passed
			// through are not checked.
			Assert.Superset(new HashSet<GameState> { GameState.GS_CHALLENGE_SELECT, GameState.GS_ACHIEVEMENTS,
				GameState.GS_OPTIONS, GameState.GS_MORE_GAMES, GameState.GS_MAIN_MENU }, seen);
			// Escape quits on the frame it goes down.
			Assert.Equal(350, host.frame);
		}

		[Fact]
		public void EscapeHeldOnAScreenGoesBackOnceAndDoesNotQuit()
		{
			// CHALLENGES [1], then Escape held for half a second: one back, to the main menu.
			UnityHost host = Play.Run("30 Axis2 1\n31 Axis2 0\n35 JoystickButton0 down\n36 JoystickButton0 up\n80 Escape down\n110 Escape up\n120 Axis2 0", 120);
			// Escape is held from frame 80 to 110, yet it must act only once: one step back and no
			// quit request.
			Assert.False(Application.quitRequested);
			Assert.Equal(GameState.GS_MAIN_MENU, host.game.game_state);
		}

		[Fact]
		public void RateItOpensTheStorePageSavesAndGivesBackTheFiveItems()
		{
			// Seeds 5001 in achieve_value[1]; by frame 29 the menu is in sub_state 3 with two
			// options, the prompt this test plays through.
			string save = SaveWith("achieve_value/long[2]=5001");
			UnityHost host = Play.Run("menu_rate.txt", 29, save);
			Assert.Equal(3, host.game.sub_state);
			Assert.Equal(2, RGame.NUM_MENU_OPTIONS);
			host.RunTo(90);
			Assert.True(host.game.rate_the_game_done);
			// The opened store page is checked through the captured console log, where the URL is
			// printed.
			Assert.Contains("OPEN URL: https://store.example.com/this-game", log.ToString());
			// Reads the file from disk, so the flag must have been written, not only set in
			// memory.
			Assert.Contains("<rate_the_game_done>true</rate_the_game_done>", File.ReadAllText(Path.Combine(save, RGame.SAVE_FILE)));
			// Up from WAVES wrapped round to MORE GAMES [4].
			Assert.Equal(GameState.GS_MORE_GAMES, host.game.game_state);
		}

		[Fact]
		public void NotNowRaisesTheThresholdAndTheSecondNoThanksEndsThePrompt()
		{
			// The threshold reads 15000 at frame 40; with 15001 kills still above it, the prompt
			// is back by frame 110, and the refusal after that sets rate_the_game_done.
			string save = SaveWith("achieve_value/long[2]=15001");
			UnityHost host = Play.Run("menu_rate_later.txt", 40, save);
			Assert.Equal(15000, host.game.rate_the_game_kills);
			Assert.False(host.game.rate_the_game_done);
			host.RunTo(110);
			Assert.Equal(3, host.game.sub_state);
			host.RunTo(180);
			Assert.True(host.game.rate_the_game_done);
			Assert.Equal(GameState.GS_MORE_GAMES, host.game.game_state);
		}

		[Fact]
		public void WaveSelectTakesOnlyUnlockedStartsAndPlayGoesToDifficulty()
		{
			UnityHost host = Play.Run("menu_waves.txt", 64, SaveWith("wave_unlocked=9"));
			// WAVE 13 is locked.
			Assert.Equal(1, host.game.wave_start);
			// ui_back1 is the sound heard when the locked pick is refused.
			Assert.True(Played("ui_back1"));
			host.RunTo(72);
			Assert.Equal(9, host.game.wave_start);
			Assert.Equal(2, host.game.stage_select);
			host.RunTo(110);
			// This screen opens leaderboard 0, where the challenge screen opens 3; both are seen
			// only in the console log.
			Assert.Contains("GameServices: leaderboard 0 opened", log.ToString());
			Assert.Equal(GameState.GS_DIFFICULTY_SELECT, host.game.game_state);
			Assert.Equal(9, host.game.wave_num);
			host.RunTo(150);
			Assert.Equal(GameState.GS_WAVES_SELECT, host.game.game_state);
			host.RunTo(200);
			Assert.Equal(GameState.GS_MAIN_MENU, host.game.game_state);
		}

		[Fact]
		public void WaveThirteenStartsWithEveryWeaponReadyToSwitchTo()
		{
			UnityHost host = Play.Run("menu_turbo.txt", 200, SaveWith("wave_unlocked=13"));
			Player ship = host.game.player_manager.player[0];
			Assert.Equal(13, host.game.wave_num);
			Assert.Equal(new[] { 2, 2, 2, 2, 2, 2 }, ship.weapon_upgrade);
			Assert.Equal(6, ship.weapon_count);
		}

		[Fact]
		public void WaveSelectScoreTableShowsTheCampaignTable()
		{
			// The same run kept in the campaign table (stats[0]), then in the first challenge's.
			string[] row = { "scores/long[1]=12345", "wave_start/int[1]=1", "wave_end/int[1]=3" };
			// Quads drawn on render layer 1 are counted for each table; the run seeded into the
			// campaign table must draw more, because its row is shown on this screen while the
			// challenge row is not.
			int[] quads = new int[2];
			for (int table = 0; table < 2; table++)
			{
				// XPath counts from 1, so table 0 edits Stats[1], the game's stats[0], and table 1
				// edits Stats[2], as in stats/Stats[1]/scores/long[1]=12345.
				string[] edits = Array.ConvertAll(row, e => "stats/Stats[" + (table + 1) + "]/" + e);
				UnityHost host = Play.Run("menu_waves.txt", 49, SaveWith(edits));
				Assert.Equal(GameState.GS_WAVES_SELECT, host.game.game_state);
				quads[table] = host.manager.render_layer_script[1].quads_drawn;
			}
			Assert.True(quads[0] > quads[1]);
		}

		[Fact]
		public void ChallengeSelectTakesOnlyUnlockedChallengesAndPlayGoesToDifficulty()
		{
			// With challenge_unlocked=2 the first pick is refused (challenge stays 0, ui_back1
			// plays) and the later one lands on challenge 2 by frame 82.
			UnityHost host = Play.Run("menu_challenges.txt", 74, SaveWith("challenge_unlocked=2"));
			Assert.Equal(0, host.game.challenge);
			Assert.True(Played("ui_back1"));
			host.RunTo(82);
			Assert.Equal(2, host.game.challenge);
			host.RunTo(120);
			Assert.Contains("GameServices: leaderboard 3 opened", log.ToString());
			Assert.Equal(GameState.GS_DIFFICULTY_SELECT, host.game.game_state);
			Assert.Equal(1, host.game.wave_num);
			host.RunTo(160);
			Assert.Equal(GameState.GS_CHALLENGE_SELECT, host.game.game_state);
			host.RunTo(210);
			Assert.Equal(GameState.GS_MAIN_MENU, host.game.game_state);
		}

		[Fact]
		public void RulesOverlayOpensWithThePointerAndReturnsWhereItCameFrom()
		{
			UnityHost host = Play.Run("menu_rules.txt", 80);
			Assert.Equal(GameState.GS_RULES, host.game.game_state);
			// The overlay sits on UI layer 1; opened from the wave screen it closes back there by
			// 120, and opened again at 220 from the challenge screen it returns there by 260.
			Assert.True(host.game.ui_manager[1].TypeExists(UIElementType.RULES_OVERLAY));
			host.RunTo(120);
			Assert.Equal(GameState.GS_WAVES_SELECT, host.game.game_state);
			host.RunTo(220);
			Assert.Equal(GameState.GS_RULES, host.game.game_state);
			host.RunTo(260);
			Assert.Equal(GameState.GS_CHALLENGE_SELECT, host.game.game_state);
		}

		[Fact]
		public void DifficultySelectSetsTheDifficultyAndPlayStartsASecondLater()
		{
			UnityHost host = Play.Run("menu_difficulty.txt", 110);
			Assert.Equal(GameState.GS_WAVES_SELECT, host.game.game_state);
			host.RunTo(220);
			Assert.Equal(3, host.game.difficulty);
			Assert.Equal(GameState.GS_DIFFICULTY_SELECT, host.game.game_state);
			host.RunTo(240);
			Assert.Equal(GameState.GS_GAMEPLAY, host.game.game_state);
		}

		[Fact]
		public void ControlsOverlayWaitsForASelectAfterASecond()
		{
			UnityHost host = Play.Run("menu_controls.txt", 180);
			Assert.Equal(GameState.GS_GAMEPLAY, host.game.game_state);
			// sub_state 11 holds play on the controls overlay; by 245 a select has closed it and
			// play has gone on.
			Assert.Equal(11, host.game.sub_state);
			Assert.True(host.game.showed_controls);
			Assert.True(host.game.ui_manager[1].TypeExists(UIElementType.CONTROLS_OVERLAY));
			host.RunTo(245);
			Assert.NotEqual(11, host.game.sub_state);
			Assert.False(host.game.ui_manager[1].TypeExists(UIElementType.CONTROLS_OVERLAY));
		}

		[Fact]
		public void OptionsCycleTheirValuesReachTheAudioAndBackSaves()
		{
			string save = Play.NewSaveFolder();
			UnityHost host = Play.Run("menu_options.txt", 56, save);
			RGame game = host.game;
			Assert.Equal("OFF", game.GetSFXVolume());
			Assert.Equal(0f, game.audio.volume_fx);
			host.RunTo(72);
			Assert.Equal("OFF", game.GetMusicVolume());
			Assert.False(game.audio.music.isPlaying);
			host.RunTo(100);
			Assert.Equal("LOW", game.GetSFXVolume());
			Assert.Equal(0.23f, UnityAudioLayer.SOUND_VOLUME_MODIFIER, 3);
			Assert.Equal("LOW", game.GetMusicVolume());
			Assert.True(game.audio.music.isPlaying);
			Assert.Equal("HI", game.GetStickSensitivity());
			Assert.Equal("ON", game.GetStickFlip());
			Assert.False(game.controller.touch_button[0].left_side);
			Assert.Equal("FIRE ONLY", game.GetAutoAim());
			host.RunTo(130);
			Assert.Equal(GameState.GS_ADJUST, game.game_state);
			host.RunTo(160);
			Assert.Equal(GameState.GS_OPTIONS, game.game_state);
			host.RunTo(200);
			Assert.Equal(GameState.GS_GRAPHICS, game.game_state);
			host.RunTo(270);
			// BACK to the main menu writes the save, so the options chosen above are read from the
			// file on disk.
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
			string saved = File.ReadAllText(Path.Combine(save, RGame.SAVE_FILE));
			Assert.Contains("<option_volume_sfx>1</option_volume_sfx>", saved);
			Assert.Contains("<opt_auto_aim>1</opt_auto_aim>", saved);
		}

		[Fact]
		public void GraphicsLevelsWrapFromMaxToMinAndTexturesReload()
		{
			UnityHost host = Play.Run("menu_graphics.txt", 82);
			Assert.Equal(UnityManager.TEXTURE_MIN, UnityManager.itexture);
			// Choosing the minimum texture level reloads the textures, so render layer 0's texture
			// now has the low-size width.
			Assert.Equal(UnityManager.TEXTURE_LOW_SIZE, host.manager.render_layer_script[0].texture.width);
			host.RunTo(90);
			Assert.Equal(UnityManager.PARTICLE_MAX, UnityManager.iparticle);
			host.RunTo(102);
			// Twelve frames after maximum the particles are at minimum: one more step wraps round
			// instead of stopping.
			Assert.Equal(UnityManager.PARTICLE_MIN, UnityManager.iparticle);
			Assert.Equal("MINIMUM", host.game.GetGFXOther());
			host.RunTo(140);
			Assert.Equal(GameState.GS_OPTIONS, host.game.game_state);
		}

		[Fact]
		public void AchievementEarnedInPlayPopsUpAndReachesTheServices()
		{
			// Marks achievement 3 complete (boolean[4] is index 3) and leaves achievement 11 close
			// to done, with achieve_value[11] at 5 and entries 1 to 5 of achieve_variety[11] set
			// by the loop below.
			string[] edits = { "wave_unlocked=21", "challenge_unlocked=5", "achieve_value/long[4]=100",
				"achieve_complete/boolean[4]=true", "achieve_value/long[12]=5" };
			List<string> all = new List<string>(edits);
			for (int c = 2; c <= 6; c++)
			{
				all.Add("achieve_variety/ArrayOfBoolean[12]/boolean[" + c + "]=true");
			}
			UnityHost host = Play.Run("menu_achievements.txt", 56, SaveWith(all.ToArray()));
			Assert.Equal(GameState.GS_ACHIEVEMENTS, host.game.game_state);
			Assert.Equal(2, RGame.NUM_MENU_OPTIONS);
			Assert.Contains("GameServices: achievements screen opened", log.ToString());
			// Achievement 3, already complete in the save, has reached the services by frame 56,
			// while 11 has not yet been earned.
			Assert.Contains(3, GameServices.achievementsSent);
			Assert.DoesNotContain(11, GameServices.achievementsSent);
			host.RunTo(430);
			Assert.True(host.game.achievements.achieve_complete[11]);
			Assert.Contains(11, GameServices.achievementsSent);
			// By 430, play has completed achievement 11, sent it to the services and put its popup
			// on UI layer 2.
			Assert.True(host.game.ui_manager[2].TypeExists(UIElementType.ACHIEVEMENT_ADD));
		}

		[Fact]
		public void MoreGamesOpensLinksAndBackMarksTheListSeen()
		{
			UnityHost host = Play.Run("menu_more_games.txt", 48);
			Assert.Equal(GameState.GS_MORE_GAMES, host.game.game_state);
			Assert.True(MoreGames.NewGameExists(4));
			host.RunTo(100);
			Assert.Contains("OPEN URL: https://store.example.com/orbit-runner", log.ToString());
			Assert.Contains("OPEN URL: https://store.example.com/pixel-harbor", log.ToString());
			Assert.False(MoreGames.NewGameExists(4));
			Assert.Equal(GameState.GS_MAIN_MENU, host.game.game_state);
		}
	}
}
