using System.Linq;
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	public class AudioDrawTests
	{
		[Fact]
		public void MenuMovePlaysItsCueAtTheOptionVolumeAndTheWaveStartFadesToItsTrack()
		{
			var host = Play.Run("av_play.txt", 259);
			// SFX level 3: volume_fx 1 * SOUND_VOLUME_MODIFIER (3 * 0.33 - 0.1) * the cue's 1.
			Assert.Equal(0.89f, AudioSource.played.First(p => p.clip == "ui_move1").volume, 3);
			AudioSource music = host.manager.audio_layer_script.music;
			Assert.Equal("MENU", music.clip.name);
			// The press at 260 starts the wave: MENU fades out at the track change's speed (the
			// overlay's slow fade-out would take seconds), then GAMEPLAY1 plays.
			float last = music.volume;
			int frames = 0;
			for (; frames < 60 && music.clip.name == "MENU"; frames++)
			{
				host.Step();
				Assert.True(music.volume < last);
				last = music.volume;
			}
			Assert.Equal("GAMEPLAY1", music.clip.name);
			Assert.InRange(frames, 15, 30);
			Assert.True(last < 0.05f);
			host.Step();
			Assert.Equal(UnityAudioLayer.MUSIC_VOLUME_MODIFIER, music.volume, 3);
		}

		[Fact]
		public void MusicOffAndOnInOptionsStopsAndRestartsTheTrack()
		{
			var host = Play.Run("av_options.txt", 150);
			AudioSource music = host.manager.audio_layer_script.music;
			Assert.Equal(0, host.game.option_volume_music);
			Assert.False(music.isPlaying);
			host.RunTo(170);
			Assert.True(music.isPlaying);
			Assert.Equal("MENU", music.clip.name);
			Assert.Equal(0.2f, music.volume, 3);
		}

		[Fact]
		public void MenuTextBecomesFontQuadsAndTheCameraFollowsThePlayer()
		{
			var host = Play.Run("av_play.txt", 29);
			RGame game = host.game;
			UnityRenderLayer top = host.manager.render_layer_script[(int)RenderLayers.UI_BASE];
			Vector2[] uv = top.mesh.uv;
			Vector3[] vertices = top.mesh.vertices;
			// The quads whose UVs fall inside the font's atlas entry (113).
			Vector2 lt = game.atlas[0].left_top[113], rb = game.atlas[0].right_bottom[113];
			int[] glyphs = Enumerable.Range(0, top.quads_drawn).Where(q => Enumerable.Range(q * 4, 4)
				.All(i => uv[i].x >= lt.x && uv[i].x <= rb.x && uv[i].y <= lt.y && uv[i].y >= rb.y)).ToArray();
			// Each quad's top-left UV names its glyph; every item is drawn with its shadow first.
			string text = new string(glyphs.Select(q => (char)System.Array.IndexOf(game.font[0].text_left_top, uv[q * 4 + 1])).ToArray());
			Assert.StartsWith("WAVESWAVESCHALLENGESCHALLENGESACHIEVEMENTSACHIEVEMENTSOPTIONSOPTIONSMOREGAMESMOREGAMES", text);
			// The W of WAVES (its second, unshadowed drawing) sits centred on its bar at interface y -30.
			float bottom = vertices[glyphs[5] * 4].y, height = vertices[glyphs[5] * 4 + 1].y - bottom;
			Assert.InRange(height, 10f, 30f);
			Assert.InRange(bottom + height * 0.5f, 28f, 32f);

			host.RunTo(500);
			Vector3 cam = host.manager.camera_script.camera.transform.position;
			Assert.True(game.player_manager.player[0].position.x > 500f);
			Assert.True(cam.x > 300f);
			Assert.Equal(game.camera.center.x, cam.x);
			Assert.Equal(-game.camera.center.y, cam.y);
			// Wave 1's arena scale, 1.2, zooms the camera in.
			Assert.Equal(UnityCamera.UI_HALF_HEIGHT / 1.2f, host.manager.camera_script.camera.orthographicSize, 3);
			Assert.True(host.manager.render_layer_script[(int)RenderLayers.GAMEPLAY_BASE].quads_drawn > 0);
		}

		[Fact]
		public void ShapesThatDoNotFitAreSkippedStripsDrawTheirSegmentsAndHFlipMirrors()
		{
			RGame game = Play.Run("av_play.txt", 29).game;
			// The frame is eight quads, and only four slots are left.
			game.quadIndex = game.numTotalQuads - 4;
			game.DrawFrameEmptyCenter(Vector2.zero, 4f, 4f, 20f, 20f, game.C_white, 4);
			Assert.Equal(game.numTotalQuads - 4, game.quadIndex);
			// Three points make two segments.
			game.quadIndex = 0;
			Vector2[] points = { Vector2.zero, Vector2.right * 10f, Vector2.right * 20f };
			game.DrawLineStrip1Color(3, points, new Vector2[3], game.C_white, Vector2.zero);
			Assert.Equal(2, game.quadIndex);
			// The flipped quad keeps its corners and takes its u values mirrored.
			game.DrawQuadWithPivot(Vector2.zero, Vector2.one * 8f, Vector2.zero, 0.5f, game.C_white, 4, false, false);
			game.DrawQuadWithPivot(Vector2.zero, Vector2.one * 8f, Vector2.zero, 0.5f, game.C_white, 4, true, false);
			for (int i = 0; i < 4; i++)
			{
				Assert.Equal(game.vertices[8 + i], game.vertices[12 + i]);
				Assert.Equal(game.UVs[8 + 3 - i].x, game.UVs[12 + i].x);
			}
		}
	}
}
