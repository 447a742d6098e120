/*
 * Builds the sprite atlas table, sets up the render layers, and each frame sends the game's draw
 * calls into two of them. Draw opens the GAMEPLAY_BASE layer and, only during gameplay, draws
 * background, borders, back UI, back particles, items, front particles, enemies, projectiles and
 * players in that fixed order before closing it. It then opens the UI_BASE layer for the spinners
 * and the top UI. The spinner arrays are shared by InitSpinners, ResetSpinner and DrawSpinners,
 * and ui_spinners scales them all, fading in outside gameplay and out during it. InitDrawing must
 * run before Draw, since Draw indexes url, which only InitDrawing creates.
 */
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// Fills the atlas with 114 fixed pixel rectangles on a 2048 by 2048 sheet, each given as
		/// left, top, width and height. Entries are found by array position, so inserting or
		/// reordering one shifts every later index. Adding one also means growing the array below,
		/// or the new assignment throws IndexOutOfRangeException.
		/// </summary>
		public void InitAtlas0( GameAtlas atlas )
		{
			// Every rectangle below stays inside these bounds. For example, entry 72 spans columns
			// 1907 to 2038 and entry 33 spans rows 1673 to 1804, both under 2048.
			atlas.width = 2048;
			atlas.height = 2048;
			// Elements are written in place without being constructed, so this relies on
			// AtlasCoord being a value type. With a class, every element would start null and the
			// first write would throw.
			atlas.coordinates = new AtlasCoord[114];
			
			
			// Neighbouring rectangles are kept two pixels apart. Entry 2 covers columns 1 to 132
			// and entry 3 starts at 135, so hand edits should keep that spacing to avoid overlaps.
			atlas.coordinates[0].left = 671;
			atlas.coordinates[0].top = 1042;
			atlas.coordinates[0].width = 132;
			atlas.coordinates[0].height = 132;
			
			// A thin 4 by 128 strip near the right edge, covering columns 2025 to 2028 of the
			// 2048-wide sheet.
			atlas.coordinates[1].left = 2025;
			atlas.coordinates[1].top = 1;
			atlas.coordinates[1].width = 4;
			atlas.coordinates[1].height = 128;
			
			atlas.coordinates[2].left = 1;
			atlas.coordinates[2].top = 1444;
			atlas.coordinates[2].width = 132;
			atlas.coordinates[2].height = 132;
			
			atlas.coordinates[3].left = 135;
			atlas.coordinates[3].top = 1444;
			atlas.coordinates[3].width = 132;
			atlas.coordinates[3].height = 132;
			
			atlas.coordinates[4].left = 1475;
			atlas.coordinates[4].top = 1405;
			atlas.coordinates[4].width = 132;
			atlas.coordinates[4].height = 132;
			
			atlas.coordinates[5].left = 907;
			atlas.coordinates[5].top = 1003;
			atlas.coordinates[5].width = 516;
			atlas.coordinates[5].height = 132;
			
			atlas.coordinates[6].left = 478;
			atlas.coordinates[6].top = 695;
			atlas.coordinates[6].width = 260;
			atlas.coordinates[6].height = 68;
			
			atlas.coordinates[7].left = 1987;
			atlas.coordinates[7].top = 1;
			atlas.coordinates[7].width = 36;
			atlas.coordinates[7].height = 132;
			
			atlas.coordinates[8].left = 1949;
			atlas.coordinates[8].top = 1;
			atlas.coordinates[8].width = 36;
			atlas.coordinates[8].height = 132;
			
			atlas.coordinates[9].left = 1949;
			atlas.coordinates[9].top = 135;
			atlas.coordinates[9].width = 36;
			atlas.coordinates[9].height = 132;
			
			atlas.coordinates[10].left = 1207;
			atlas.coordinates[10].top = 1405;
			atlas.coordinates[10].width = 132;
			atlas.coordinates[10].height = 132;
			
			atlas.coordinates[11].left = 1341;
			atlas.coordinates[11].top = 1405;
			atlas.coordinates[11].width = 132;
			atlas.coordinates[11].height = 132;
			
			atlas.coordinates[12].left = 671;
			atlas.coordinates[12].top = 1444;
			atlas.coordinates[12].width = 132;
			atlas.coordinates[12].height = 132;
			
			atlas.coordinates[13].left = 1609;
			atlas.coordinates[13].top = 1498;
			atlas.coordinates[13].width = 132;
			atlas.coordinates[13].height = 132;
			
			atlas.coordinates[14].left = 537;
			atlas.coordinates[14].top = 1444;
			atlas.coordinates[14].width = 132;
			atlas.coordinates[14].height = 132;
			
			atlas.coordinates[15].left = 269;
			atlas.coordinates[15].top = 1444;
			atlas.coordinates[15].width = 132;
			atlas.coordinates[15].height = 132;
			
			atlas.coordinates[16].left = 403;
			atlas.coordinates[16].top = 1444;
			atlas.coordinates[16].width = 132;
			atlas.coordinates[16].height = 132;
			
			atlas.coordinates[17].left = 671;
			atlas.coordinates[17].top = 1310;
			atlas.coordinates[17].width = 132;
			atlas.coordinates[17].height = 132;
			
			atlas.coordinates[18].left = 1609;
			atlas.coordinates[18].top = 1364;
			atlas.coordinates[18].width = 132;
			atlas.coordinates[18].height = 132;
			
			atlas.coordinates[19].left = 537;
			atlas.coordinates[19].top = 1310;
			atlas.coordinates[19].width = 132;
			atlas.coordinates[19].height = 132;
			
			atlas.coordinates[20].left = 269;
			atlas.coordinates[20].top = 1310;
			atlas.coordinates[20].width = 132;
			atlas.coordinates[20].height = 132;
			
			atlas.coordinates[21].left = 403;
			atlas.coordinates[21].top = 1310;
			atlas.coordinates[21].width = 132;
			atlas.coordinates[21].height = 132;
			
			atlas.coordinates[22].left = 939;
			atlas.coordinates[22].top = 1405;
			atlas.coordinates[22].width = 132;
			atlas.coordinates[22].height = 132;
			
			atlas.coordinates[23].left = 1073;
			atlas.coordinates[23].top = 1405;
			atlas.coordinates[23].width = 132;
			atlas.coordinates[23].height = 132;
			
			atlas.coordinates[24].left = 805;
			atlas.coordinates[24].top = 1405;
			atlas.coordinates[24].width = 132;
			atlas.coordinates[24].height = 132;
			
			atlas.coordinates[25].left = 1743;
			atlas.coordinates[25].top = 1364;
			atlas.coordinates[25].width = 132;
			atlas.coordinates[25].height = 132;
			
			atlas.coordinates[26].left = 1877;
			atlas.coordinates[26].top = 1364;
			atlas.coordinates[26].width = 132;
			atlas.coordinates[26].height = 132;
			
			atlas.coordinates[27].left = 1743;
			atlas.coordinates[27].top = 1498;
			atlas.coordinates[27].width = 132;
			atlas.coordinates[27].height = 132;
			
			atlas.coordinates[28].left = 671;
			atlas.coordinates[28].top = 1578;
			atlas.coordinates[28].width = 132;
			atlas.coordinates[28].height = 132;
			
			atlas.coordinates[29].left = 1743;
			atlas.coordinates[29].top = 1632;
			atlas.coordinates[29].width = 132;
			atlas.coordinates[29].height = 132;
			
			atlas.coordinates[30].left = 1609;
			atlas.coordinates[30].top = 1632;
			atlas.coordinates[30].width = 132;
			atlas.coordinates[30].height = 132;
			
			atlas.coordinates[31].left = 403;
			atlas.coordinates[31].top = 1578;
			atlas.coordinates[31].width = 132;
			atlas.coordinates[31].height = 132;
			
			atlas.coordinates[32].left = 537;
			atlas.coordinates[32].top = 1578;
			atlas.coordinates[32].width = 132;
			atlas.coordinates[32].height = 132;
			
			atlas.coordinates[33].left = 1073;
			atlas.coordinates[33].top = 1673;
			atlas.coordinates[33].width = 132;
			atlas.coordinates[33].height = 132;
			
			atlas.coordinates[34].left = 1207;
			atlas.coordinates[34].top = 1673;
			atlas.coordinates[34].width = 132;
			atlas.coordinates[34].height = 132;
			
			atlas.coordinates[35].left = 901;
			atlas.coordinates[35].top = 263;
			atlas.coordinates[35].width = 260;
			atlas.coordinates[35].height = 260;
			
			atlas.coordinates[36].left = 603;
			atlas.coordinates[36].top = 1;
			atlas.coordinates[36].width = 296;
			atlas.coordinates[36].height = 296;
			
			atlas.coordinates[37].left = 805;
			atlas.coordinates[37].top = 1673;
			atlas.coordinates[37].width = 132;
			atlas.coordinates[37].height = 132;
			
			atlas.coordinates[38].left = 603;
			atlas.coordinates[38].top = 299;
			atlas.coordinates[38].width = 260;
			atlas.coordinates[38].height = 260;
			
			atlas.coordinates[39].left = 939;
			atlas.coordinates[39].top = 1673;
			atlas.coordinates[39].width = 132;
			atlas.coordinates[39].height = 132;
			
			atlas.coordinates[40].left = 1877;
			atlas.coordinates[40].top = 1632;
			atlas.coordinates[40].width = 132;
			atlas.coordinates[40].height = 132;
			
			atlas.coordinates[41].left = 1073;
			atlas.coordinates[41].top = 1539;
			atlas.coordinates[41].width = 132;
			atlas.coordinates[41].height = 132;
			
			atlas.coordinates[42].left = 1207;
			atlas.coordinates[42].top = 1539;
			atlas.coordinates[42].width = 132;
			atlas.coordinates[42].height = 132;
			
			atlas.coordinates[43].left = 939;
			atlas.coordinates[43].top = 1539;
			atlas.coordinates[43].width = 132;
			atlas.coordinates[43].height = 132;
			
			atlas.coordinates[44].left = 1877;
			atlas.coordinates[44].top = 1498;
			atlas.coordinates[44].width = 132;
			atlas.coordinates[44].height = 132;
			
			atlas.coordinates[45].left = 1535;
			atlas.coordinates[45].top = 525;
			atlas.coordinates[45].width = 256;
			atlas.coordinates[45].height = 256;
			
			// One of the few wide, non-square entries: 904 by 253, covering columns 1 to 904 and
			// rows 787 to 1039.
			atlas.coordinates[46].left = 1;
			atlas.coordinates[46].top = 787;
			atlas.coordinates[46].width = 904;
			atlas.coordinates[46].height = 253;
			
			atlas.coordinates[47].left = 1;
			atlas.coordinates[47].top = 603;
			atlas.coordinates[47].width = 475;
			atlas.coordinates[47].height = 149;
			
			atlas.coordinates[48].left = 907;
			atlas.coordinates[48].top = 787;
			atlas.coordinates[48].width = 864;
			atlas.coordinates[48].height = 214;
			
			atlas.coordinates[49].left = 999;
			atlas.coordinates[49].top = 525;
			atlas.coordinates[49].width = 132;
			atlas.coordinates[49].height = 260;
			
			atlas.coordinates[50].left = 1267;
			atlas.coordinates[50].top = 525;
			atlas.coordinates[50].width = 132;
			atlas.coordinates[50].height = 260;
			
			atlas.coordinates[51].left = 1401;
			atlas.coordinates[51].top = 525;
			atlas.coordinates[51].width = 132;
			atlas.coordinates[51].height = 260;
			
			atlas.coordinates[52].left = 1163;
			atlas.coordinates[52].top = 263;
			atlas.coordinates[52].width = 260;
			atlas.coordinates[52].height = 260;
			
			atlas.coordinates[53].left = 1133;
			atlas.coordinates[53].top = 525;
			atlas.coordinates[53].width = 132;
			atlas.coordinates[53].height = 260;
			
			atlas.coordinates[54].left = 865;
			atlas.coordinates[54].top = 525;
			atlas.coordinates[54].width = 132;
			atlas.coordinates[54].height = 260;
			
			atlas.coordinates[55].left = 805;
			atlas.coordinates[55].top = 1539;
			atlas.coordinates[55].width = 132;
			atlas.coordinates[55].height = 132;
			
			atlas.coordinates[56].left = 135;
			atlas.coordinates[56].top = 1578;
			atlas.coordinates[56].width = 132;
			atlas.coordinates[56].height = 132;
			
			atlas.coordinates[57].left = 269;
			atlas.coordinates[57].top = 1578;
			atlas.coordinates[57].width = 132;
			atlas.coordinates[57].height = 132;
			
			atlas.coordinates[58].left = 1;
			atlas.coordinates[58].top = 1578;
			atlas.coordinates[58].width = 132;
			atlas.coordinates[58].height = 132;
			
			atlas.coordinates[59].left = 1341;
			atlas.coordinates[59].top = 1539;
			atlas.coordinates[59].width = 132;
			atlas.coordinates[59].height = 132;
			
			atlas.coordinates[60].left = 1475;
			atlas.coordinates[60].top = 1539;
			atlas.coordinates[60].width = 132;
			atlas.coordinates[60].height = 132;
			
			atlas.coordinates[61].left = 1163;
			atlas.coordinates[61].top = 1;
			atlas.coordinates[61].width = 260;
			atlas.coordinates[61].height = 260;
			
			atlas.coordinates[62].left = 1687;
			atlas.coordinates[62].top = 263;
			atlas.coordinates[62].width = 260;
			atlas.coordinates[62].height = 260;
			
			atlas.coordinates[63].left = 1425;
			atlas.coordinates[63].top = 263;
			atlas.coordinates[63].width = 260;
			atlas.coordinates[63].height = 260;
			
			atlas.coordinates[64].left = 269;
			atlas.coordinates[64].top = 1042;
			atlas.coordinates[64].width = 132;
			atlas.coordinates[64].height = 132;
			
			atlas.coordinates[65].left = 1559;
			atlas.coordinates[65].top = 1003;
			atlas.coordinates[65].width = 132;
			atlas.coordinates[65].height = 132;
			
			atlas.coordinates[66].left = 1;
			atlas.coordinates[66].top = 1042;
			atlas.coordinates[66].width = 132;
			atlas.coordinates[66].height = 132;
			
			atlas.coordinates[67].left = 537;
			atlas.coordinates[67].top = 1042;
			atlas.coordinates[67].width = 132;
			atlas.coordinates[67].height = 132;
			
			atlas.coordinates[68].left = 403;
			atlas.coordinates[68].top = 1042;
			atlas.coordinates[68].width = 132;
			atlas.coordinates[68].height = 132;
			
			atlas.coordinates[69].left = 1773;
			atlas.coordinates[69].top = 828;
			atlas.coordinates[69].width = 132;
			atlas.coordinates[69].height = 132;
			
			atlas.coordinates[70].left = 1793;
			atlas.coordinates[70].top = 694;
			atlas.coordinates[70].width = 132;
			atlas.coordinates[70].height = 132;
			
			atlas.coordinates[71].left = 603;
			atlas.coordinates[71].top = 561;
			atlas.coordinates[71].width = 132;
			atlas.coordinates[71].height = 132;
			
			atlas.coordinates[72].left = 1907;
			atlas.coordinates[72].top = 828;
			atlas.coordinates[72].width = 132;
			atlas.coordinates[72].height = 132;
			
			atlas.coordinates[73].left = 1907;
			atlas.coordinates[73].top = 962;
			atlas.coordinates[73].width = 132;
			atlas.coordinates[73].height = 132;
			
			atlas.coordinates[74].left = 805;
			atlas.coordinates[74].top = 1271;
			atlas.coordinates[74].width = 132;
			atlas.coordinates[74].height = 132;
			
			atlas.coordinates[75].left = 939;
			atlas.coordinates[75].top = 1271;
			atlas.coordinates[75].width = 132;
			atlas.coordinates[75].height = 132;
			
			atlas.coordinates[76].left = 671;
			atlas.coordinates[76].top = 1176;
			atlas.coordinates[76].width = 132;
			atlas.coordinates[76].height = 132;
			
			atlas.coordinates[77].left = 1609;
			atlas.coordinates[77].top = 1230;
			atlas.coordinates[77].width = 132;
			atlas.coordinates[77].height = 132;
			
			atlas.coordinates[78].left = 1773;
			atlas.coordinates[78].top = 962;
			atlas.coordinates[78].width = 132;
			atlas.coordinates[78].height = 132;
			
			atlas.coordinates[79].left = 1475;
			atlas.coordinates[79].top = 1271;
			atlas.coordinates[79].width = 132;
			atlas.coordinates[79].height = 132;
			
			atlas.coordinates[80].left = 1;
			atlas.coordinates[80].top = 1310;
			atlas.coordinates[80].width = 132;
			atlas.coordinates[80].height = 132;
			
			atlas.coordinates[81].left = 135;
			atlas.coordinates[81].top = 1310;
			atlas.coordinates[81].width = 132;
			atlas.coordinates[81].height = 132;
			
			atlas.coordinates[82].left = 1073;
			atlas.coordinates[82].top = 1271;
			atlas.coordinates[82].width = 132;
			atlas.coordinates[82].height = 132;
			
			atlas.coordinates[83].left = 1207;
			atlas.coordinates[83].top = 1271;
			atlas.coordinates[83].width = 132;
			atlas.coordinates[83].height = 132;
			
			atlas.coordinates[84].left = 901;
			atlas.coordinates[84].top = 1;
			atlas.coordinates[84].width = 260;
			atlas.coordinates[84].height = 260;
			
			atlas.coordinates[85].left = 1687;
			atlas.coordinates[85].top = 1;
			atlas.coordinates[85].width = 260;
			atlas.coordinates[85].height = 260;
			
			atlas.coordinates[86].left = 1425;
			atlas.coordinates[86].top = 1;
			atlas.coordinates[86].width = 260;
			atlas.coordinates[86].height = 260;
			
			atlas.coordinates[87].left = 1073;
			atlas.coordinates[87].top = 1137;
			atlas.coordinates[87].width = 132;
			atlas.coordinates[87].height = 132;
			
			atlas.coordinates[88].left = 1207;
			atlas.coordinates[88].top = 1137;
			atlas.coordinates[88].width = 132;
			atlas.coordinates[88].height = 132;
			
			atlas.coordinates[89].left = 1693;
			atlas.coordinates[89].top = 1096;
			atlas.coordinates[89].width = 132;
			atlas.coordinates[89].height = 132;
			
			atlas.coordinates[90].left = 1827;
			atlas.coordinates[90].top = 1096;
			atlas.coordinates[90].width = 132;
			atlas.coordinates[90].height = 132;
			
			atlas.coordinates[91].left = 805;
			atlas.coordinates[91].top = 1137;
			atlas.coordinates[91].width = 132;
			atlas.coordinates[91].height = 132;
			
			atlas.coordinates[92].left = 135;
			atlas.coordinates[92].top = 1176;
			atlas.coordinates[92].width = 132;
			atlas.coordinates[92].height = 132;
			
			atlas.coordinates[93].left = 269;
			atlas.coordinates[93].top = 1176;
			atlas.coordinates[93].width = 132;
			atlas.coordinates[93].height = 132;
			
			atlas.coordinates[94].left = 403;
			atlas.coordinates[94].top = 1176;
			atlas.coordinates[94].width = 132;
			atlas.coordinates[94].height = 132;
			
			atlas.coordinates[95].left = 1341;
			atlas.coordinates[95].top = 1137;
			atlas.coordinates[95].width = 132;
			atlas.coordinates[95].height = 132;
			
			atlas.coordinates[96].left = 1475;
			atlas.coordinates[96].top = 1137;
			atlas.coordinates[96].width = 132;
			atlas.coordinates[96].height = 132;
			
			atlas.coordinates[97].left = 1;
			atlas.coordinates[97].top = 1176;
			atlas.coordinates[97].width = 132;
			atlas.coordinates[97].height = 132;
			
			atlas.coordinates[98].left = 939;
			atlas.coordinates[98].top = 1137;
			atlas.coordinates[98].width = 132;
			atlas.coordinates[98].height = 132;
			
			atlas.coordinates[99].left = 537;
			atlas.coordinates[99].top = 1176;
			atlas.coordinates[99].width = 132;
			atlas.coordinates[99].height = 132;
			
			atlas.coordinates[100].left = 1341;
			atlas.coordinates[100].top = 1271;
			atlas.coordinates[100].width = 132;
			atlas.coordinates[100].height = 132;
			
			atlas.coordinates[101].left = 1743;
			atlas.coordinates[101].top = 1230;
			atlas.coordinates[101].width = 132;
			atlas.coordinates[101].height = 132;
			
			atlas.coordinates[102].left = 1877;
			atlas.coordinates[102].top = 1230;
			atlas.coordinates[102].width = 132;
			atlas.coordinates[102].height = 132;
			
			atlas.coordinates[103].left = 1341;
			atlas.coordinates[103].top = 1711;
			atlas.coordinates[103].width = 128;
			atlas.coordinates[103].height = 36;
			
			atlas.coordinates[104].left = 1425;
			atlas.coordinates[104].top = 1003;
			atlas.coordinates[104].width = 132;
			atlas.coordinates[104].height = 132;
			
			atlas.coordinates[105].left = 135;
			atlas.coordinates[105].top = 1042;
			atlas.coordinates[105].width = 132;
			atlas.coordinates[105].height = 132;
			
			atlas.coordinates[106].left = 1987;
			atlas.coordinates[106].top = 135;
			atlas.coordinates[106].width = 32;
			atlas.coordinates[106].height = 32;
			
			atlas.coordinates[107].left = 1475;
			atlas.coordinates[107].top = 1673;
			atlas.coordinates[107].width = 132;
			atlas.coordinates[107].height = 36;
			
			atlas.coordinates[108].left = 1341;
			atlas.coordinates[108].top = 1673;
			atlas.coordinates[108].width = 132;
			atlas.coordinates[108].height = 36;
			
			atlas.coordinates[109].left = 737;
			atlas.coordinates[109].top = 561;
			atlas.coordinates[109].width = 100;
			atlas.coordinates[109].height = 100;
			
			atlas.coordinates[110].left = 1793;
			atlas.coordinates[110].top = 525;
			atlas.coordinates[110].width = 167;
			atlas.coordinates[110].height = 167;
			
			atlas.coordinates[111].left = 1949;
			atlas.coordinates[111].top = 334;
			atlas.coordinates[111].width = 63;
			atlas.coordinates[111].height = 63;
			
			atlas.coordinates[112].left = 1949;
			atlas.coordinates[112].top = 269;
			atlas.coordinates[112].width = 63;
			atlas.coordinates[112].height = 63;
			
			// The largest entry, 600 by 600, sits in the top-left corner. That is why entries
			// beside it start at left 603 (entries 36, 38, 71) and entry 47 below it starts at top
			// 603.
			atlas.coordinates[113].left = 1;
			atlas.coordinates[113].top = 1;
			atlas.coordinates[113].width = 600;
			atlas.coordinates[113].height = 600;
			
			
		}
		/// <summary>
		/// Takes one render layer script per RenderLayers value from game_manager, sets its three
		/// quad settings, initialises it, then sets the background colour and seeds the spinners.
		/// It has to run before the first Draw, which dereferences url.
		/// </summary>
		public void InitDrawing()
		{
			url = new UnityRenderLayer[ (int)RenderLayers.NUM_RENDER_LAYERS ];
			for ( int u = 0; u < (int)RenderLayers.NUM_RENDER_LAYERS; u++ )
			{
				// game_manager.render_layer_script must hold at least NUM_RENDER_LAYERS entries,
				// or this index throws.
				url[u] = game_manager.render_layer_script[u];
				
				// Every layer starts from 128, 128 and 8; the switch below then overrides values
				// for particular layers.
				url[u].X_QUADS_MIN = 128;
				url[u].X_QUADS_STEP = 128;
				url[u].X_STEPS = 8;
				switch ( u )
				{
					case (int)RenderLayers.GAMEPLAY_BASE:
						// The gameplay layer ties its step to NUM_TEXT_CHARS and doubles the step
						// count to 16, in place of the defaults of 128 and 8.
						url[u].X_QUADS_STEP = NUM_TEXT_CHARS;
						url[u].X_STEPS = 16;
						break;
						
					case (int)RenderLayers.UI_BASE:
						// UI_BASE keeps a step count of 8, the same as the default set above.
						url[u].X_STEPS = 8;
						break;
				}
				// Runs after the three settings are assigned, so any use it makes of them sees the
				// per-layer values.
				url[u].InitRenderLayer( u );
			}
			
			SetBGColor( C_bg_fill );
			
			// Spinners are seeded with a maximum life of 10, so starting lifetimes are spread from
			// -2 to 10. Later resets use 0, so respawned spinners start between -2 and 0.
			InitSpinners();
		}
		
		public void SetBGColor( Color c )
		{
			// Sets the camera clear colour, which shows wherever no layer draws anything.
			game_manager.camera_script.camera.backgroundColor = c;
		}
		
		/// <summary>
		/// Each layer is bracketed by StartDrawing and EndDrawing. The gameplay layer is opened and
		/// closed every frame, even when game_state is not gameplay and nothing is drawn into it.
		/// </summary>
		public void Draw()
		{
			StartDrawing( url[(int)RenderLayers.GAMEPLAY_BASE] );
			
			if ( game_state == GameState.GS_GAMEPLAY )
			{
				DrawBG();
				DrawBorders();
				
				DrawUIBack();
				DrawParticlesBack();
				DrawItems();
				DrawParticlesFront();
				DrawEnemies();
				DrawProjectiles();
				DrawPlayers();
			}
			EndDrawing();
			
			
			StartDrawing( url[(int)RenderLayers.UI_BASE] );
			
			if ( game_state != GameState.GS_GAMEPLAY )
			{
				// Outside gameplay, ui_spinners rises by half the frame time each frame and is
				// capped at 1. From 0, it reaches full strength after frame times summing to 2.
				ui_spinners = Mathf.Min( 1f, ui_spinners + FRAMETIME_ACTUAL * 0.5f );
			}
			else
			{
				// During gameplay, ui_spinners falls at the full frame time and is floored at 0,
				// so it fades out twice as fast as it fades in: from 1 to 0 after frame times
				// summing to 1.
				ui_spinners = Mathf.Max( 0f, ui_spinners - FRAMETIME_ACTUAL );
			}
			
			// Once fully faded, both the spinners and the 350 by 350 centre quad are skipped.
			// DrawSpinners also stops advancing spinner lifetimes, since that happens only inside
			// it.
			if ( ui_spinners > 0f )
			{
				DrawSpinners();
				// The centre quad uses ui_spinners directly as its alpha, so it fades together
				// with the spinners.
				DrawQuadUI( Vector2.zero, 350f, 350f, C_white, ui_spinners, (int)TexIndex.SPINNER_CENTER, EdgeFade.NONE );
			}
			// The top UI is drawn every frame regardless of game state, and after the spinners, so
			// it is issued last on this layer.
			DrawUITop();
			
			EndDrawing();
		}
		
		/// <summary>
		/// Gives every one of the NUM_SPINNERS slots fresh random values, using a maximum life of
		/// 10.
		/// </summary>
		public void InitSpinners()
		{
			for ( int i = 0; i < NUM_SPINNERS; i++ )
			{
				ResetSpinner( i, 10f );
			}
		}
		/// <summary>
		/// Picks a random rotation over the full DEGREES_360 range and a rotation speed of 0.15 to
		/// 0.45 with random sign. It also picks a life from -2 to max_life, an alpha of 0.2 to 0.45
		/// and a width of 400 to 700.
		/// </summary>
		public void ResetSpinner( int idx, float max_life = 0f )
		{
			spin_rot[idx] = Random.Range( 0f, DEGREES_360 );
			spin_rotspd[idx] = ( RandomBool() ? 1f : -1f ) * Random.Range( 0.15f, 0.45f );
			// A negative life acts as a delay. DrawSpinners scales alpha by life times 0.5 below
			// 2, so a life of -1.5 gives a negative alpha, and the spinner is not drawn until its
			// life passes 0.
			spin_life[idx] = Random.Range( -2f, max_life );
			spin_alpha[idx] = Random.Range( 0.2f, 0.45f );
			spin_width[idx] = Random.Range( 400f, 700f );
		}
		
		/// <summary>
		/// Draws each spinner with an alpha envelope over its life: it ramps up from 0 to 2, stays
		/// at full from 2 to 8, and ramps down from 8 to 10. The result is scaled by ui_spinners.
		/// Each spinner's rotation and life then advance, and it respawns at 10.
		/// </summary>
		public void DrawSpinners()
		{
			
			for ( int i = 0; i < NUM_SPINNERS; i++ )
			{
				float a = spin_alpha[i];
				if ( spin_life[i] < 2f )
				{
					// With a base alpha of 0.4 and a life of 1, this gives 0.4 × 1 × 0.5 = 0.2.
					a *= spin_life[i] * 0.5f;
				}
				else if ( spin_life[i] > 8f )
				{
					// With a base alpha of 0.4 and a life of 9, this gives 0.4 × (10 − 9) × 0.5 =
					// 0.2, mirroring the fade-in.
					a *= ( 10f - spin_life[i] ) * 0.5f;
				}
				a *= ui_spinners;
				
				// Zero or negative alpha only skips the draw; rotation and life still advance
				// below, so a delayed spinner keeps counting towards visibility.
				if ( a > 0f )
				{
					DrawQuadUIRotated( Vector2.zero, spin_width[i], 120f, spin_rot[i], C_white, a, (int)TexIndex.SPINNER, EdgeFade.NONE );
				}
				
				spin_rot[i] += spin_rotspd[i] * FRAMETIME_ACTUAL;
				
				spin_life[i] += FRAMETIME_ACTUAL;
				// On reaching 10, the spinner respawns with the default maximum life of 0, so it
				// waits out a delay of 0 to 2 before reappearing.
				if ( spin_life[i] >= 10f )
				{
					ResetSpinner( i );
				}
			}
		}
		
		/// <summary>
		/// Draws each living player as two sprites stacked at the same position, scale, rotation
		/// and alpha. The first uses tex_index1 tinted with weapon_color. The second uses
		/// tex_index2 tinted with the player's colour, pushed towards white by weapon_flash.
		/// </summary>
		private void DrawPlayers()
		{
			Color eye_c;
			Player p;
			for ( int i = 0; i < player_manager.num_players; i++ )
			{
				if ( player_manager.player[i].alive )
				{
					p = player_manager.player[i];
					eye_c = player_manager.player[i].weapon_color;
					
					DrawSpriteUIRotated( p.position, p.scale.x, p.scale.y, p.rotation, eye_c, p.alpha, p.tex_index1, EdgeFade.NONE );
				
					
					// Color.Lerp clamps weapon_flash to the range 0 to 1: 0 gives the plain player
					// colour and 1 gives pure white.
					eye_c = Color.Lerp( p.color, C_white, p.weapon_flash );
					DrawSpriteUIRotated( p.position, p.scale.x, p.scale.y, p.rotation, eye_c, p.alpha, p.tex_index2, EdgeFade.NONE );
				}
			}
		}
		
		/// <summary>
		/// Walks num_projectiles entries through sorter, so draw order follows sorter rather than
		/// slot order. Each projectile is drawn twice with the same texture: once with scale,
		/// rotation and color, and once with scale2, rotation2 and color2, both fully opaque.
		/// </summary>
		private void DrawProjectiles()
		{
			Projectile p;
			for ( int i = 0; i < projectile_manager.num_projectiles; i++ )
			{
				p = projectile_manager.projectile[projectile_manager.sorter[i]];
				DrawSpriteUIRotated( p.position, p.scale.x, p.scale.y, p.rotation, p.color, 1f, p.texture_index, EdgeFade.NONE );
				DrawSpriteUIRotated( p.position, p.scale2.x, p.scale2.y, p.rotation2, p.color2, 1f, p.texture_index, EdgeFade.NONE );
			}
		}
		
		/// <summary>
		/// Walks num_enemies entries through sorter. Each enemy gets two sprites at the same
		/// transform: tex_index1 in its colour lerped towards white by flash, then tex_index2 in
		/// color2 with no flash applied.
		/// </summary>
		private void DrawEnemies()
		{
			Color eye_c;
			Enemy e;
			for ( int i = 0; i < enemy_manager.num_enemies; i++ )
			{
				e = enemy_manager.enemy[enemy_manager.sorter[i]];
				eye_c = e.color;
				eye_c = Color.Lerp( eye_c, C_white, e.flash );
				DrawSpriteUIRotated( e.position, e.scale.x, e.scale.y, e.rotation, eye_c, e.alpha, e.tex_index1, EdgeFade.NONE );
				eye_c = e.color2;
				DrawSpriteUIRotated( e.position, e.scale.x, e.scale.y, e.rotation, eye_c, e.alpha, e.tex_index2, EdgeFade.NONE );
			}
		}
		
		/// <summary>
		/// Scans every one of the ItemManager.MAX_ITEMS slots in slot order and skips dead ones.
		/// DOT items get an optional glow quad plus one rotated sprite. All other items get an
		/// unrotated base sprite, a shadow-and-colour pair of sprite passes, and up to two
		/// captions.
		/// </summary>
		private void DrawItems()
		{
			// v2 is reused as the position of the second caption.
			Vector2 v2 = Vector2.zero;
			Color c = C_blue1;
			
			Item i;
			for ( int e = 0; e < ItemManager.MAX_ITEMS; e++ )
			{
				if ( item_manager.item[e].alive )
				{
					i = item_manager.item[e];
					if ( i.type == ItemType.DOT )
					{
						// When UnityManager.iother is positive, a glow quad is drawn under the
						// dot. Its size (20 to 25) and alpha factor (0.8 to 1) are re-rolled every
						// frame.
						if ( UnityManager.iother > 0 )
						{
							float size = Random.Range( 20f, 25f );
							DrawQuadUI( i.position, size, size, C_blue1, Random.Range( 0.8f, 1f ) * i.alpha, (int)TexIndex.WHITE, EdgeFade.NONE );
						}
						DrawSpriteUIRotated( i.position, i.scale.x, i.scale.y, i.rotation, i.color, i.alpha, i.texture_index, EdgeFade.NONE );
					}
					else
					{
						// A negative texture_index means the item has no base sprite, so the first
						// pass is skipped.
						if ( i.texture_index >= 0 )
						{
							DrawSpriteUI( i.position, i.scale.x, i.scale.y, C_white, i.alpha, i.texture_index, EdgeFade.NONE );
						}
						// With texture_index3 set, the item gets two layers: texture_index3
						// unrotated and texture_index2 rotated by DEGREES_45. Without it, only
						// texture_index2 is drawn.
						if ( item_manager.item[e].texture_index3 >= 0 )
						{
							c = C_blue2;
							
							// The C_blue2 copies are offset by Vector2.up times 2 and issued
							// before the copies in the item's own colour at the true position.
							DrawSpriteUI( i.position + Vector2.up * 2f, i.scale.x, i.scale.y, c, i.alpha, i.texture_index3, EdgeFade.NONE );
							DrawSpriteUIRotated( i.position + Vector2.up * 2f, i.scale.x, i.scale.y, DEGREES_45, c, i.alpha, i.texture_index2, EdgeFade.NONE );
							c = i.color;
							DrawSpriteUI( i.position, i.scale.x, i.scale.y, c, i.alpha, i.texture_index3, EdgeFade.NONE );
							DrawSpriteUIRotated( i.position, i.scale.x, i.scale.y, DEGREES_45, c, i.alpha, i.texture_index2, EdgeFade.NONE );
						}
						else
						{
							c = C_blue2;
							
							DrawSpriteUI( i.position + Vector2.up * 2f, i.scale.x, i.scale.y, c, i.alpha, i.texture_index2, EdgeFade.NONE );
							c = i.color;
							DrawSpriteUI( i.position, i.scale.x, i.scale.y, c, i.alpha, i.texture_index2, EdgeFade.NONE );
						}
					
						// The first caption is drawn centred at size 16 times scale.x. A C_blue2
						// copy offset by Vector2.one goes first, then a white copy at the item
						// position, both taking their alpha from the item.
						if ( item_manager.item[e].display_string1 != string.Empty )
						{
							c = C_blue2;
							c.a = i.alpha;
							DrawStringAlignCenter( i.display_string1, i.position + Vector2.one, item_manager.item[e].scale.x * 16f, c, -1f, 0.8f );
							c = C_white;
							c.a = i.alpha;
							DrawStringAlignCenter( i.display_string1, i.position, item_manager.item[e].scale.x * 16f, c, -1f, 0.8f );
						}
						if ( item_manager.item[e].display_string2 != string.Empty )
						{
							v2.x = i.position.x;
							// The second caption sits 35 × scale.y away in y, so with a scale of 1
							// it lands 35 units from the item position. It uses size 14 times
							// scale.x.
							v2.y = i.position.y + 35f * item_manager.item[e].scale.y;
							c = C_blue2;
							c.a = i.alpha;
							DrawStringAlignCenter( i.display_string2, v2 + Vector2.one, item_manager.item[e].scale.x * 14f, c, -1f, 0.8f );
							c = C_white;
							c.a = i.alpha;
							DrawStringAlignCenter( i.display_string2, v2, item_manager.item[e].scale.x * 14f, c, -1f, 0.8f );
						}
					}
				}
			}
		}

		/// <summary>
		/// When UnityManager.iother is positive, the arena-sized area at SCREEN_CENTER is first
		/// covered with a white quad at half alpha. The NODES sprite is then drawn there at scale 1
		/// and alpha 0.125.
		/// </summary>
		public void DrawBG()
		{
			if ( UnityManager.iother > 0 )
			{
				DrawQuadUI( SCREEN_CENTER, ARENA_WIDTH, ARENA_HEIGHT, C_white, 0.5f, (int)TexIndex.WHITE, EdgeFade.NONE );
			}
			
			DrawSpriteUI( SCREEN_CENTER, 1f, 1f, C_white, 0.125f, (int)TexIndex.NODES, EdgeFade.NONE );
		}

		/// <summary>
		/// Draws every live particle in pm_back across all MAX_PARTICLES slots in slot order, using
		/// the non-UI rotated sprite call. This runs before items so these particles are issued
		/// beneath them.
		/// </summary>
		private void DrawParticlesBack()
		{
			ParticleManager pm = pm_back;
			for ( int i = 0; i < pm.MAX_PARTICLES; i++ )
			{
				if ( pm.particle[i].alive )
				{
					DrawSpriteRotated( pm.particle[i].position, pm.particle[i].scale, pm.particle[i].rotation, pm.particle[i].color, pm.particle[i].tex_index, false, EdgeFade.NONE );
				}
			}
		}
		/// <summary>
		/// Draws live pm_front particles the same way, then every live ring in pm_ring. In Draw,
		/// this runs after items and before enemies.
		/// </summary>
		private void DrawParticlesFront()
		{
			ParticleManager pm = pm_front;
			for ( int i = 0; i < pm.MAX_PARTICLES; i++ )
			{
				if ( pm.particle[i].alive )
				{
					DrawSpriteRotated( pm.particle[i].position, pm.particle[i].scale, pm.particle[i].rotation, pm.particle[i].color, pm.particle[i].tex_index, false, EdgeFade.NONE );
				}
			}
			
			for ( int i = 0; i < pm_ring.MAX_RINGS; i++ )
			{
				if ( pm_ring.ring[i].alive )
				{
					// Ring thickness is capped at the radius, so a ring with a radius of 10 and a
					// thickness of 25 is drawn 10 thick.
					DrawRingArc( pm_ring.ring[i].position, pm_ring.ring[i].rotation, pm_ring.ring[i].radius, Mathf.Min( pm_ring.ring[i].thickness, pm_ring.ring[i].radius ), pm_ring.ring[i].pinch, pm_ring.ring[i].segments, pm_ring.ring[i].color1, pm_ring.ring[i].color2, pm_ring.ring[i].tex_index );
				}
			}
		}

		/// <summary>
		/// ui_manager[0] draws into the gameplay layer, and only while in gameplay.
		/// </summary>
		private void DrawUIBack()
		{
			ui_manager[0].Draw();
		}
		/// <summary>
		/// ui_manager[1] and [2] draw into the UI layer every frame in that order, so ui_manager
		/// needs at least three entries.
		/// </summary>
		private void DrawUITop()
		{
			ui_manager[1].Draw();
			ui_manager[2].Draw();
		}

		/// <summary>
		/// Draws two frames around ARENA_CENTER with the same arena size minus ARENA_CORNER2. The
		/// first is white FRAME4PX with a corner value of ARENA_CORNER plus 20. The second is
		/// FRAME18PX in the background fill colour with a corner value of ARENA_CORNER, issued
		/// after the first.
		/// </summary>
		private void DrawBorders()
		{
			DrawFrameEmptyCenter( ARENA_CENTER, 
				ARENA_CORNER + 20f, ARENA_CORNER + 20f,
				ARENA_WIDTH - ARENA_CORNER2, ARENA_HEIGHT - ARENA_CORNER2,
				C_white, (int)TexIndex.FRAME4PX );
			DrawFrameEmptyCenter( ARENA_CENTER, 
				ARENA_CORNER, ARENA_CORNER,
				ARENA_WIDTH - ARENA_CORNER2, ARENA_HEIGHT - ARENA_CORNER2,
				C_bg_fill, (int)TexIndex.FRAME18PX );
		}
	}
}
