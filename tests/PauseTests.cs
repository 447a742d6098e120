/*
 * Plays a pause script and checks that pausing freezes the ship and the wave timer and holds the
 * music at 0.3, that resuming restores them, and that confirming quit from the pause menu ends the
 * run at the main menu with no live player or enemies.
 */
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	public class PauseTests
	{
		[Fact]
		public void PauseFreezesTheRunResumeGoesOnAndYesEndsItAtTheMainMenu()
		{
			var host = Play.Run("pause_quit.txt", 530);
			RGame game = host.game;
			Assert.True(game.paused);
			Assert.True(game.ui_manager[2].TypeExists(UIElementType.PAUSE_MENU));
			Assert.False(game.ui_manager[1].TypeExists(UIElementType.TOUCH_CONTROLS));
			// Vector2 is a struct, so this is a copy taken while paused, compared with the ship 25
			// frames later.
			Vector2 ship = game.player_manager.player[0].position;
			float wave_timer = game.wave_timer;
			host.RunTo(555);
			Assert.Equal(ship, game.player_manager.player[0].position);
			Assert.Equal(wave_timer, game.wave_timer);
			Assert.Equal(0.3f, game.music_volume);

			host.RunTo(600);
			Assert.False(game.paused);
			Assert.True(game.ui_manager[1].TypeExists(UIElementType.TOUCH_CONTROLS));
			Assert.True(game.player_manager.player[0].position.x > ship.x);
			Assert.True(game.wave_timer > wave_timer);
			Assert.True(game.music_volume > 0.3f);

			host.RunTo(700);
			Assert.True(game.paused);
			Assert.Equal(1, game.pause_state);
			host.RunTo(730);
			Assert.Equal(3, game.pause_state);
			host.RunTo(820);
			Assert.False(game.paused);
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
			Assert.Equal(1, game.sub_state);
			Assert.False(game.player_manager.player[0].alive);
			Assert.Equal(0, game.enemy_manager.num_enemies);
		}

		[Fact]
		public void EscapePausesAndItsReleaseLeavesThePauseMenuUp()
		{
			var host = Play.Run("pause_quit.txt", 620);
			Assert.False(host.game.paused);
			// Escape is held through Input.SetKey, outside the script, from frame 620, where the
			// run is unpaused.
			Input.SetKey(KeyCode.Escape, true);
			host.RunTo(630);
			Assert.True(host.game.paused);
			Input.SetKey(KeyCode.Escape, false);
			// After the release the game must stay paused, so the key going up does not turn the
			// pause off.
			host.RunTo(635);
			Assert.True(host.game.paused);
			Assert.True(host.game.ui_manager[2].TypeExists(UIElementType.PAUSE_MENU));
		}
	}
}
