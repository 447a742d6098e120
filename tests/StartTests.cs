/*
 * Runs an empty script for 60 frames and checks that the game starts on the main menu with five
 * options and that render layer 1 has drawn quads.
 */
using Xunit;

namespace Ralvelia.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsTheMainMenuAndDrawsIt()
		{
			var host = Play.Run("", 60);
			RGame game = host.game;
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
			Assert.Equal(1, game.sub_state);
			Assert.Equal(5, RGame.NUM_MENU_OPTIONS);
			Assert.True(game.ui_manager[1].TypeExists(UIElementType.MAIN_MENU));
			Assert.True(host.manager.render_layer_script[1].quads_drawn > 0);
		}
	}
}
