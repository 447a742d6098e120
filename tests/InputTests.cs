/*
 * Drives the game through input scripts to check each input mode: mouse hover and click, touch
 * taps, the virtual sticks in play, switching between gamepad and touch, and the touch-layout
 * adjust screen with its save and reload. Each test runs a script to one frame, checks the state,
 * then uses RunTo to go further and checks again, so the frame numbers must match the frames of
 * the script's events.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	public class InputTests
	{
		[Fact]
		public void MouseClickSelectsTheItemUnderThePointerAndHoverMovesTheSelection()
		{
			var host = Play.Run("input_mouse.txt", 39);
			Assert.False(host.game.controller.use_touch);
			Assert.Equal(0, host.game.menu_selection);
			host.RunTo(60);
			Assert.Equal(GameState.GS_OPTIONS, host.game.game_state);
			host.RunTo(100);
			Assert.Equal(5, host.game.menu_selection);
		}

		[Fact]
		public void TouchTapSelectsTheItemOnRelease()
		{
			var host = Play.Run("input_touch_menu.txt", 33);
			Assert.True(host.game.controller.use_touch);
			Assert.Equal(0, host.game.menu_selection);
			Assert.Equal(GameState.GS_MAIN_MENU, host.game.game_state);
			host.RunTo(60);
			Assert.Equal(GameState.GS_WAVES_SELECT, host.game.game_state);
		}

		[Fact]
		public void TouchSlidOffItsItemSelectsNothing()
		{
			// The touch goes down at frame 30, moves to another point at frame 40 and lifts at 44;
			// because it lifts away from where it went down, the game must stay on the main menu
			// with no item selected (-1).
			var host = Play.Run("0 touchscreen on\n30 touch0 640 394\n40 touch0 640 304\n44 touch0 up\n", 60);
			Assert.Equal(-1, host.game.menu_selection);
			Assert.Equal(GameState.GS_MAIN_MENU, host.game.game_state);
		}

		[Fact]
		public void VirtualStickMovesFiresAndPauses()
		{
			var host = Play.Run("input_stick.txt", 439);
			Player p = host.game.player_manager.player[0];
			float x = p.position.x;
			host.RunTo(519);
			// The third argument compares to 3 decimal places, so full stick deflection passes
			// despite float rounding.
			Assert.Equal(1f, host.game.controller.stick_move.x, 3);
			Assert.Equal(-1f, host.game.controller.stick_fire.y, 3);
			// x was read at frame 439, so 80 frames of full-right stick must carry the ship more
			// than 100 units.
			Assert.True(p.position.x > x + 100f);
			Assert.False(host.game.paused);
			host.RunTo(560);
			Assert.True(host.game.paused);
		}

		[Fact]
		public void GamepadButtonSwitchesFromTouchAndATouchSwitchesBack()
		{
			var host = Play.Run("input_switch.txt", 61);
			Assert.True(host.game.controller.use_gamepad);
			Assert.False(host.game.menu_use_mouse);
			Assert.Equal(GameState.GS_WAVES_SELECT, host.game.game_state);
			Assert.Equal(1, host.game.menu_selection);
			host.RunTo(120);
			Assert.False(host.game.controller.use_gamepad);
			Assert.True(host.game.menu_use_mouse);
			Assert.Equal(GameState.GS_DIFFICULTY_SELECT, host.game.game_state);
		}

		[Fact]
		public void AdjustDragMovesTheNearestButtonResetRestoresAndLoadKeepsIt()
		{
			string save = Play.NewSaveFolder();
			var host = Play.Run("input_adjust.txt", 315, save);
			TouchButton[] b = host.game.controller.touch_button;
			Assert.Equal(GameState.GS_ADJUST, host.game.game_state);
			Assert.Equal(-80f, b[3].pos.x);
			Assert.InRange(b[3].pos.y, 60f, 62f);
			Assert.Equal(new Vector2(RGame.UI_LEFT + 145f, RGame.UI_BOTTOM - 145f), b[0].pos);
			host.RunTo(325);
			Assert.Equal(new Vector2(RGame.UI_LEFT + 350f, RGame.UI_BOTTOM - 95f), b[3].pos);
			host.RunTo(620);
			Assert.Equal(GameState.GS_MAIN_MENU, host.game.game_state);
			Vector2 kept = b[3].pos;
			Assert.Equal(-80f, kept.x);
			// A second host on the same save folder is checked before any frame is stepped, so the
			// position must have been written on the way out and read back when the host was
			// built.
			host = new UnityHost(UnityHost.Parse("0 touchscreen on\n"), save);
			Assert.Equal(kept, host.game.controller.touch_button[3].pos);
		}

		[Fact]
		public void FlippedLayoutStaysFlippedThroughResetAndLoad()
		{
			string save = Play.NewSaveFolder();
			var host = Play.Run("input_flip.txt", 125, save);
			TouchButton fire = host.game.controller.touch_button[1];
			Assert.True(host.game.opt_vc_flip);
			Assert.Equal(new Vector2(RGame.UI_LEFT + 145f, RGame.UI_BOTTOM - 145f), fire.pos);
			Assert.True(fire.left_side);
			host.RunTo(200);
			host = new UnityHost(UnityHost.Parse("0 touchscreen on\n"), save);
			fire = host.game.controller.touch_button[1];
			Assert.Equal(new Vector2(RGame.UI_LEFT + 145f, RGame.UI_BOTTOM - 145f), fire.pos);
			Assert.True(fire.left_side);
		}
	}
}
