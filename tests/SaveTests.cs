/*
 * Checks that what one run saves comes back on the next start: a seed run writes a save set by
 * hand, a scripted run plays on the same folder, and a third run loads it and checks options,
 * progress, scores and achievements. A second test checks that a cut-off save file leaves the
 * defaults in place.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	public class SaveTests
	{
		[Fact]
		public void OptionsProgressScoresAndAchievementsComeBackOnTheNextStart()
		{
			// A save file play could give: wave 5 reached, 5001 kills, 9 deaths, a wave cleared on
			// MEDIUM, the left stick dragged on the adjust screen.
			string folder = Play.NewSaveFolder();
			// One frame of an empty script gives a game whose fields can be set here and written
			// out with SaveToDevice.
			RGame seed = Play.Run("", 1, folder).game;
			seed.wave_unlocked = 5;
			seed.achievements.achieve_value[1] = 5001;
			seed.achievements.achieve_value[5] = 9;
			seed.achievements.achieve_variety[10][2] = true;
			seed.controller.touch_button[0].pos = new Vector2(-300f, 150f);
			seed.SaveToDevice();

			// The score and kill count are kept after 1500 frames, so the check run can compare
			// against the exact values this run left.
			RGame first = Play.Run("save_run.txt", 1500, folder).game;
			Assert.Equal(7, first.sub_state);
			long score = first.stats[0].scores[0];
			long kills = first.achievements.achieve_value[1];
			Assert.True(score > 0);
			Assert.True(kills > 5001);

			RGame game = Play.Run("save_check.txt", 60, folder).game;
			Assert.Equal(GameState.GS_WAVES_SELECT, game.game_state);
			Assert.Equal(1, game.menu_selection);
			Assert.Equal(4, game.option_volume_sfx);
			Assert.Equal(4, game.option_volume_music);
			Assert.Equal(2, game.opt_vc_size);
			Assert.True(game.opt_vc_flip);
			Assert.Equal(1, game.opt_auto_aim);
			// The dragged stick, mirrored by the flip.
			Assert.Equal(new Vector2(300f, 150f), game.controller.touch_button[0].pos);
			Assert.Equal(0, UnityManager.itexture);
			Assert.Equal(3, UnityManager.iparticle);
			Assert.Equal(0, UnityManager.iother);
			Assert.Equal(5, game.wave_unlocked);
			Assert.Equal(5, game.wave_start);
			Assert.Equal(3, game.difficulty);
			Assert.Equal(score, game.stats[0].scores[0]);
			Assert.Equal(5, game.stats[0].wave_start[0]);
			Assert.Equal(kills, game.achievements.achieve_value[1]);
			Assert.True(game.achievements.achieve_complete[5]);
			Assert.True(game.achievements.achieve_variety[10][2]);
			Assert.Equal(15000, game.rate_the_game_kills);
			Assert.True(MoreGames.used);
		}

		[Fact]
		public void ADamagedSaveFileKeepsTheDefaults()
		{
			string folder = Play.NewSaveFolder();
			Directory.CreateDirectory(folder);
			// The XML breaks off mid-tag, so it can't be parsed; option_volume_sfx stays 3
			// although the partial text holds 4, showing that none of it was applied.
			File.WriteAllText(Path.Combine(folder, RGame.SAVE_FILE), "<?xml version=\"1.0\"?><SaveData><option_volume_sfx>4</option_volume_sfx><wave_unl");
			RGame game = Play.Run("", 60, folder).game;
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
			Assert.Equal(1, game.sub_state);
			Assert.Equal(3, game.option_volume_sfx);
			Assert.Equal(1, game.wave_unlocked);
		}
	}
}
