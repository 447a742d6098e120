/*
 * Sets up the glyph metrics for one bitmap font and holds small pieces of game-wide state:
 * graphics and volume labels for the options screen, music fade-in, achievement pop-ups, startup
 * initialisation and keyboard or controller menu navigation. InitializeGlobals sets default volume
 * options, then loads saved data, then applies sound settings through ResetSound, so the loaded
 * values win over the defaults. The GetGFX and GetSFXVolume methods only turn a stored level into
 * a label. ControllerMenu and MenuSelectDefault share menu_selection and menu_use_mouse, which are
 * cleared or set when navigation switches between mouse and controller.
 */
using UnityEngine;
using Ralvelia;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// Fills font_info with a fixed table: four font-wide values, then a rectangle, offsets and
		/// advance for each listed index. The rectangles fit inside char_res_w by char_res_h; for
		/// example, entry 34 starts at x 562 with width 34 and ends at 596, under 600. char_infos
		/// must have at least NUM_TEXT_CHARS entries and also reach index 122, or the writes below
		/// throw IndexOutOfRangeException.
		/// </summary>
		public void InitCharInfo0(FontInfo font_info)
		{
			// Both resolution values are 600, so a rectangle edge computed as x plus width should
			// stay at or under 600 when entries are edited.
			font_info.char_res_w = 600;
			font_info.char_res_h = 600;
			// char_height and char_base are both 109 here; the tallest listed rectangle is 88
			// (entry 81), plus its yoffset of 6 gives 94, inside that height.
			font_info.char_height = 109;
			font_info.char_base = 109;
			// Clears every entry first, so any index not assigned below keeps zero size and zero
			// advance instead of values left from an earlier use of the same FontInfo.
			for (int i = 0; i < RGame.NUM_TEXT_CHARS; i++)
			{
				font_info.char_infos[i].x = 0;
				font_info.char_infos[i].y = 0;
				font_info.char_infos[i].width = 0;
				font_info.char_infos[i].height = 0;
				font_info.char_infos[i].xoffset = 0;
				font_info.char_infos[i].yoffset = 0;
				font_info.char_infos[i].xadvance = 0;
			}
			// From here each entry is written as x, y, width, height, xoffset, yoffset and
			// xadvance; indices that are skipped, such as 35 to 38, 42, 92, 94 and 96, stay zero
			// from the loop.
			font_info.char_infos[32].x = 589;
			font_info.char_infos[32].y = 0;
			font_info.char_infos[32].width = 5;
			font_info.char_infos[32].height = 5;
			// This is the only entry with a negative xoffset; keep the field type signed if it is
			// ever changed.
			font_info.char_infos[32].xoffset = -2;
			font_info.char_infos[32].yoffset = 107;
			font_info.char_infos[32].xadvance = 26;
			// Several entries share a height of 78 with a yoffset of 6, so their bottom edges line
			// up at 84 relative to the line top.
			font_info.char_infos[33].x = 178;
			font_info.char_infos[33].y = 408;
			font_info.char_infos[33].width = 22;
			font_info.char_infos[33].height = 78;
			font_info.char_infos[33].xoffset = 19;
			font_info.char_infos[33].yoffset = 6;
			font_info.char_infos[33].xadvance = 24;
			font_info.char_infos[34].x = 562;
			font_info.char_infos[34].y = 511;
			font_info.char_infos[34].width = 34;
			font_info.char_infos[34].height = 33;
			font_info.char_infos[34].xoffset = 20;
			font_info.char_infos[34].yoffset = 5;
			font_info.char_infos[34].xadvance = 27;
			font_info.char_infos[39].x = 569;
			font_info.char_infos[39].y = 464;
			font_info.char_infos[39].width = 17;
			font_info.char_infos[39].height = 37;
			font_info.char_infos[39].xoffset = 20;
			font_info.char_infos[39].yoffset = 4;
			font_info.char_infos[39].xadvance = 21;
			font_info.char_infos[40].x = 265;
			font_info.char_infos[40].y = 0;
			font_info.char_infos[40].width = 29;
			font_info.char_infos[40].height = 83;
			font_info.char_infos[40].xoffset = 19;
			font_info.char_infos[40].yoffset = 4;
			font_info.char_infos[40].xadvance = 29;
			font_info.char_infos[41].x = 295;
			font_info.char_infos[41].y = 0;
			font_info.char_infos[41].width = 29;
			font_info.char_infos[41].height = 83;
			font_info.char_infos[41].xoffset = 20;
			font_info.char_infos[41].yoffset = 4;
			font_info.char_infos[41].xadvance = 29;
			font_info.char_infos[43].x = 484;
			font_info.char_infos[43].y = 538;
			font_info.char_infos[43].width = 41;
			font_info.char_infos[43].height = 41;
			font_info.char_infos[43].xoffset = 19;
			font_info.char_infos[43].yoffset = 31;
			font_info.char_infos[43].xadvance = 43;
			font_info.char_infos[44].x = 526;
			font_info.char_infos[44].y = 526;
			font_info.char_infos[44].width = 35;
			font_info.char_infos[44].height = 34;
			font_info.char_infos[44].xoffset = 13;
			font_info.char_infos[44].yoffset = 64;
			font_info.char_infos[44].xadvance = 33;
			// Entry 45 is wide and short (50 by 17) with yoffset 43, so it sits near the vertical
			// middle of the 109-unit line.
			font_info.char_infos[45].x = 71;
			font_info.char_infos[45].y = 547;
			font_info.char_infos[45].width = 50;
			font_info.char_infos[45].height = 17;
			font_info.char_infos[45].xoffset = 19;
			font_info.char_infos[45].yoffset = 43;
			font_info.char_infos[45].xadvance = 52;
			font_info.char_infos[46].x = 47;
			font_info.char_infos[46].y = 550;
			font_info.char_infos[46].width = 23;
			font_info.char_infos[46].height = 22;
			font_info.char_infos[46].xoffset = 19;
			font_info.char_infos[46].yoffset = 62;
			font_info.char_infos[46].xadvance = 25;
			font_info.char_infos[47].x = 389;
			font_info.char_infos[47].y = 0;
			font_info.char_infos[47].width = 53;
			font_info.char_infos[47].height = 82;
			font_info.char_infos[47].xoffset = 19;
			font_info.char_infos[47].yoffset = 4;
			font_info.char_infos[47].xadvance = 51;
			font_info.char_infos[48].x = 361;
			font_info.char_infos[48].y = 83;
			font_info.char_infos[48].width = 79;
			font_info.char_infos[48].height = 79;
			font_info.char_infos[48].xoffset = 19;
			font_info.char_infos[48].yoffset = 6;
			font_info.char_infos[48].xadvance = 80;
			font_info.char_infos[49].x = 219;
			font_info.char_infos[49].y = 402;
			font_info.char_infos[49].width = 17;
			font_info.char_infos[49].height = 78;
			font_info.char_infos[49].xoffset = 20;
			font_info.char_infos[49].yoffset = 6;
			font_info.char_infos[49].xadvance = 21;
			font_info.char_infos[50].x = 502;
			font_info.char_infos[50].y = 242;
			font_info.char_infos[50].width = 67;
			font_info.char_infos[50].height = 78;
			font_info.char_infos[50].xoffset = 18;
			font_info.char_infos[50].yoffset = 6;
			font_info.char_infos[50].xadvance = 67;
			font_info.char_infos[51].x = 136;
			font_info.char_infos[51].y = 329;
			font_info.char_infos[51].width = 65;
			font_info.char_infos[51].height = 78;
			font_info.char_infos[51].xoffset = 19;
			font_info.char_infos[51].yoffset = 6;
			font_info.char_infos[51].xadvance = 62;
			font_info.char_infos[52].x = 0;
			font_info.char_infos[52].y = 250;
			font_info.char_infos[52].width = 75;
			font_info.char_infos[52].height = 78;
			font_info.char_infos[52].xoffset = 19;
			font_info.char_infos[52].yoffset = 6;
			font_info.char_infos[52].xadvance = 77;
			font_info.char_infos[53].x = 466;
			font_info.char_infos[53].y = 321;
			font_info.char_infos[53].width = 60;
			font_info.char_infos[53].height = 78;
			font_info.char_infos[53].xoffset = 19;
			font_info.char_infos[53].yoffset = 6;
			font_info.char_infos[53].xadvance = 62;
			font_info.char_infos[54].x = 325;
			font_info.char_infos[54].y = 0;
			font_info.char_infos[54].width = 63;
			font_info.char_infos[54].height = 82;
			font_info.char_infos[54].xoffset = 19;
			font_info.char_infos[54].yoffset = 2;
			font_info.char_infos[54].xadvance = 65;
			font_info.char_infos[55].x = 520;
			font_info.char_infos[55].y = 82;
			font_info.char_infos[55].width = 70;
			font_info.char_infos[55].height = 79;
			font_info.char_infos[55].xoffset = 19;
			font_info.char_infos[55].yoffset = 6;
			font_info.char_infos[55].xadvance = 72;
			font_info.char_infos[56].x = 86;
			font_info.char_infos[56].y = 165;
			font_info.char_infos[56].width = 80;
			font_info.char_infos[56].height = 78;
			font_info.char_infos[56].xoffset = 19;
			font_info.char_infos[56].yoffset = 6;
			font_info.char_infos[56].xadvance = 78;
			font_info.char_infos[57].x = 163;
			font_info.char_infos[57].y = 0;
			font_info.char_infos[57].width = 63;
			font_info.char_infos[57].height = 83;
			font_info.char_infos[57].xoffset = 19;
			font_info.char_infos[57].yoffset = 6;
			font_info.char_infos[57].xadvance = 65;
			font_info.char_infos[58].x = 545;
			font_info.char_infos[58].y = 464;
			font_info.char_infos[58].width = 23;
			font_info.char_infos[58].height = 46;
			font_info.char_infos[58].xoffset = 19;
			font_info.char_infos[58].yoffset = 39;
			font_info.char_infos[58].xadvance = 25;
			font_info.char_infos[59].x = 454;
			font_info.char_infos[59].y = 402;
			font_info.char_infos[59].width = 35;
			font_info.char_infos[59].height = 64;
			font_info.char_infos[59].xoffset = 11;
			font_info.char_infos[59].yoffset = 34;
			font_info.char_infos[59].xadvance = 32;
			font_info.char_infos[60].x = 533;
			font_info.char_infos[60].y = 400;
			font_info.char_infos[60].width = 41;
			font_info.char_infos[60].height = 63;
			font_info.char_infos[60].xoffset = 19;
			font_info.char_infos[60].yoffset = 14;
			font_info.char_infos[60].xadvance = 39;
			font_info.char_infos[61].x = 0;
			font_info.char_infos[61].y = 550;
			font_info.char_infos[61].width = 46;
			font_info.char_infos[61].height = 31;
			font_info.char_infos[61].xoffset = 19;
			font_info.char_infos[61].yoffset = 36;
			font_info.char_infos[61].xadvance = 48;
			font_info.char_infos[62].x = 490;
			font_info.char_infos[62].y = 400;
			font_info.char_infos[62].width = 42;
			font_info.char_infos[62].height = 63;
			font_info.char_infos[62].xoffset = 19;
			font_info.char_infos[62].yoffset = 14;
			font_info.char_infos[62].xadvance = 39;
			font_info.char_infos[63].x = 59;
			font_info.char_infos[63].y = 408;
			font_info.char_infos[63].width = 50;
			font_info.char_infos[63].height = 78;
			font_info.char_infos[63].xoffset = 19;
			font_info.char_infos[63].yoffset = 6;
			font_info.char_infos[63].xadvance = 52;
			font_info.char_infos[64].x = 483;
			font_info.char_infos[64].y = 163;
			font_info.char_infos[64].width = 78;
			font_info.char_infos[64].height = 78;
			font_info.char_infos[64].xoffset = 19;
			font_info.char_infos[64].yoffset = 6;
			font_info.char_infos[64].xadvance = 80;
			font_info.char_infos[65].x = 443;
			font_info.char_infos[65].y = 0;
			font_info.char_infos[65].width = 86;
			font_info.char_infos[65].height = 81;
			font_info.char_infos[65].xoffset = 19;
			font_info.char_infos[65].yoffset = 6;
			font_info.char_infos[65].xadvance = 87;
			font_info.char_infos[66].x = 400;
			font_info.char_infos[66].y = 323;
			font_info.char_infos[66].width = 65;
			font_info.char_infos[66].height = 78;
			font_info.char_infos[66].xoffset = 20;
			font_info.char_infos[66].yoffset = 6;
			font_info.char_infos[66].xadvance = 66;
			font_info.char_infos[67].x = 222;
			font_info.char_infos[67].y = 244;
			font_info.char_infos[67].width = 72;
			font_info.char_infos[67].height = 78;
			font_info.char_infos[67].xoffset = 19;
			font_info.char_infos[67].yoffset = 6;
			font_info.char_infos[67].xadvance = 72;
			font_info.char_infos[68].x = 334;
			font_info.char_infos[68].y = 323;
			font_info.char_infos[68].width = 65;
			font_info.char_infos[68].height = 78;
			font_info.char_infos[68].xoffset = 20;
			font_info.char_infos[68].yoffset = 6;
			font_info.char_infos[68].xadvance = 69;
			font_info.char_infos[69].x = 76;
			font_info.char_infos[69].y = 250;
			font_info.char_infos[69].width = 72;
			font_info.char_infos[69].height = 78;
			font_info.char_infos[69].xoffset = 19;
			font_info.char_infos[69].yoffset = 6;
			font_info.char_infos[69].xadvance = 71;
			font_info.char_infos[70].x = 295;
			font_info.char_infos[70].y = 244;
			font_info.char_infos[70].width = 68;
			font_info.char_infos[70].height = 78;
			font_info.char_infos[70].xoffset = 20;
			font_info.char_infos[70].yoffset = 6;
			font_info.char_infos[70].xadvance = 64;
			font_info.char_infos[71].x = 0;
			font_info.char_infos[71].y = 171;
			font_info.char_infos[71].width = 85;
			font_info.char_infos[71].height = 78;
			font_info.char_infos[71].xoffset = 19;
			font_info.char_infos[71].yoffset = 6;
			font_info.char_infos[71].xadvance = 87;
			font_info.char_infos[72].x = 268;
			font_info.char_infos[72].y = 323;
			font_info.char_infos[72].width = 65;
			font_info.char_infos[72].height = 78;
			font_info.char_infos[72].xoffset = 20;
			font_info.char_infos[72].yoffset = 6;
			font_info.char_infos[72].xadvance = 70;
			font_info.char_infos[73].x = 201;
			font_info.char_infos[73].y = 408;
			font_info.char_infos[73].width = 17;
			font_info.char_infos[73].height = 78;
			font_info.char_infos[73].xoffset = 20;
			font_info.char_infos[73].yoffset = 6;
			font_info.char_infos[73].xadvance = 21;
			font_info.char_infos[74].x = 326;
			font_info.char_infos[74].y = 402;
			font_info.char_infos[74].width = 68;
			font_info.char_infos[74].height = 77;
			font_info.char_infos[74].xoffset = 18;
			font_info.char_infos[74].yoffset = 7;
			font_info.char_infos[74].xadvance = 68;
			font_info.char_infos[75].x = 202;
			font_info.char_infos[75].y = 323;
			font_info.char_infos[75].width = 65;
			font_info.char_infos[75].height = 78;
			font_info.char_infos[75].xoffset = 20;
			font_info.char_infos[75].yoffset = 6;
			font_info.char_infos[75].xadvance = 69;
			font_info.char_infos[76].x = 527;
			font_info.char_infos[76].y = 321;
			font_info.char_infos[76].width = 59;
			font_info.char_infos[76].height = 78;
			font_info.char_infos[76].xoffset = 20;
			font_info.char_infos[76].yoffset = 6;
			font_info.char_infos[76].xadvance = 62;
			font_info.char_infos[77].x = 246;
			font_info.char_infos[77].y = 165;
			font_info.char_infos[77].width = 78;
			font_info.char_infos[77].height = 78;
			font_info.char_infos[77].xoffset = 20;
			font_info.char_infos[77].yoffset = 6;
			font_info.char_infos[77].xadvance = 82;
			font_info.char_infos[78].x = 364;
			font_info.char_infos[78].y = 244;
			font_info.char_infos[78].width = 68;
			font_info.char_infos[78].height = 78;
			font_info.char_infos[78].xoffset = 20;
			font_info.char_infos[78].yoffset = 6;
			font_info.char_infos[78].xadvance = 72;
			font_info.char_infos[79].x = 404;
			font_info.char_infos[79].y = 163;
			font_info.char_infos[79].width = 78;
			font_info.char_infos[79].height = 78;
			font_info.char_infos[79].xoffset = 19;
			font_info.char_infos[79].yoffset = 6;
			font_info.char_infos[79].xadvance = 80;
			font_info.char_infos[80].x = 0;
			font_info.char_infos[80].y = 329;
			font_info.char_infos[80].width = 67;
			font_info.char_infos[80].height = 78;
			font_info.char_infos[80].xoffset = 20;
			font_info.char_infos[80].yoffset = 6;
			font_info.char_infos[80].xadvance = 69;
			font_info.char_infos[81].x = 0;
			font_info.char_infos[81].y = 0;
			font_info.char_infos[81].width = 78;
			font_info.char_infos[81].height = 88;
			font_info.char_infos[81].xoffset = 19;
			font_info.char_infos[81].yoffset = 6;
			font_info.char_infos[81].xadvance = 80;
			font_info.char_infos[82].x = 18;
			font_info.char_infos[82].y = 89;
			font_info.char_infos[82].width = 63;
			font_info.char_infos[82].height = 80;
			font_info.char_infos[82].xoffset = 20;
			font_info.char_infos[82].yoffset = 6;
			font_info.char_infos[82].xadvance = 65;
			font_info.char_infos[83].x = 149;
			font_info.char_infos[83].y = 244;
			font_info.char_infos[83].width = 72;
			font_info.char_infos[83].height = 78;
			font_info.char_infos[83].xoffset = 19;
			font_info.char_infos[83].yoffset = 6;
			font_info.char_infos[83].xadvance = 70;
			font_info.char_infos[84].x = 237;
			font_info.char_infos[84].y = 402;
			font_info.char_infos[84].width = 88;
			font_info.char_infos[84].height = 77;
			font_info.char_infos[84].xoffset = 16;
			font_info.char_infos[84].yoffset = 7;
			font_info.char_infos[84].xadvance = 80;
			font_info.char_infos[85].x = 433;
			font_info.char_infos[85].y = 242;
			font_info.char_infos[85].width = 68;
			font_info.char_infos[85].height = 78;
			font_info.char_infos[85].xoffset = 20;
			font_info.char_infos[85].yoffset = 6;
			font_info.char_infos[85].xadvance = 72;
			font_info.char_infos[86].x = 68;
			font_info.char_infos[86].y = 329;
			font_info.char_infos[86].width = 67;
			font_info.char_infos[86].height = 78;
			font_info.char_infos[86].xoffset = 19;
			font_info.char_infos[86].yoffset = 6;
			font_info.char_infos[86].xadvance = 71;
			font_info.char_infos[87].x = 325;
			font_info.char_infos[87].y = 165;
			font_info.char_infos[87].width = 78;
			font_info.char_infos[87].height = 78;
			font_info.char_infos[87].xoffset = 20;
			font_info.char_infos[87].yoffset = 6;
			font_info.char_infos[87].xadvance = 82;
			font_info.char_infos[88].x = 167;
			font_info.char_infos[88].y = 165;
			font_info.char_infos[88].width = 78;
			font_info.char_infos[88].height = 78;
			font_info.char_infos[88].xoffset = 19;
			font_info.char_infos[88].yoffset = 6;
			font_info.char_infos[88].xadvance = 81;
			font_info.char_infos[89].x = 441;
			font_info.char_infos[89].y = 83;
			font_info.char_infos[89].width = 78;
			font_info.char_infos[89].height = 79;
			font_info.char_infos[89].xoffset = 19;
			font_info.char_infos[89].yoffset = 5;
			font_info.char_infos[89].xadvance = 80;
			font_info.char_infos[90].x = 79;
			font_info.char_infos[90].y = 0;
			font_info.char_infos[90].width = 83;
			font_info.char_infos[90].height = 83;
			font_info.char_infos[90].xoffset = 19;
			font_info.char_infos[90].yoffset = 4;
			font_info.char_infos[90].xadvance = 80;
			font_info.char_infos[91].x = 570;
			font_info.char_infos[91].y = 241;
			font_info.char_infos[91].width = 29;
			font_info.char_infos[91].height = 78;
			font_info.char_infos[91].xoffset = 20;
			font_info.char_infos[91].yoffset = 6;
			font_info.char_infos[91].xadvance = 32;
			font_info.char_infos[93].x = 148;
			font_info.char_infos[93].y = 408;
			font_info.char_infos[93].width = 29;
			font_info.char_infos[93].height = 78;
			font_info.char_infos[93].xoffset = 19;
			font_info.char_infos[93].yoffset = 6;
			font_info.char_infos[93].xadvance = 32;
			// Entry 95 has yoffset 84 and height 16, so it ends at 100, low in the line but still
			// under char_base 109.
			font_info.char_infos[95].x = 122;
			font_info.char_infos[95].y = 546;
			font_info.char_infos[95].width = 47;
			font_info.char_infos[95].height = 16;
			font_info.char_infos[95].xoffset = 19;
			font_info.char_infos[95].yoffset = 84;
			font_info.char_infos[95].xadvance = 50;
			font_info.char_infos[97].x = 368;
			font_info.char_infos[97].y = 539;
			font_info.char_infos[97].width = 58;
			font_info.char_infos[97].height = 57;
			font_info.char_infos[97].xoffset = 19;
			font_info.char_infos[97].yoffset = 27;
			font_info.char_infos[97].xadvance = 61;
			font_info.char_infos[98].x = 261;
			font_info.char_infos[98].y = 84;
			font_info.char_infos[98].width = 58;
			font_info.char_infos[98].height = 80;
			font_info.char_infos[98].xoffset = 20;
			font_info.char_infos[98].yoffset = 4;
			font_info.char_infos[98].xadvance = 61;
			font_info.char_infos[99].x = 309;
			font_info.char_infos[99].y = 539;
			font_info.char_infos[99].width = 58;
			font_info.char_infos[99].height = 57;
			font_info.char_infos[99].xoffset = 19;
			font_info.char_infos[99].yoffset = 27;
			font_info.char_infos[99].xadvance = 59;
			font_info.char_infos[100].x = 530;
			font_info.char_infos[100].y = 0;
			font_info.char_infos[100].width = 58;
			font_info.char_infos[100].height = 81;
			font_info.char_infos[100].xoffset = 19;
			font_info.char_infos[100].yoffset = 4;
			font_info.char_infos[100].xadvance = 61;
			font_info.char_infos[101].x = 427;
			font_info.char_infos[101].y = 539;
			font_info.char_infos[101].width = 56;
			font_info.char_infos[101].height = 57;
			font_info.char_infos[101].xoffset = 19;
			font_info.char_infos[101].yoffset = 27;
			font_info.char_infos[101].xadvance = 57;
			font_info.char_infos[102].x = 562;
			font_info.char_infos[102].y = 162;
			font_info.char_infos[102].width = 37;
			font_info.char_infos[102].height = 78;
			font_info.char_infos[102].xoffset = 20;
			font_info.char_infos[102].yoffset = 6;
			font_info.char_infos[102].xadvance = 39;
			font_info.char_infos[103].x = 0;
			font_info.char_infos[103].y = 408;
			font_info.char_infos[103].width = 58;
			font_info.char_infos[103].height = 78;
			font_info.char_infos[103].xoffset = 19;
			font_info.char_infos[103].yoffset = 27;
			font_info.char_infos[103].xadvance = 61;
			font_info.char_infos[104].x = 82;
			font_info.char_infos[104].y = 84;
			font_info.char_infos[104].width = 60;
			font_info.char_infos[104].height = 80;
			font_info.char_infos[104].xoffset = 20;
			font_info.char_infos[104].yoffset = 4;
			font_info.char_infos[104].xadvance = 63;
			font_info.char_infos[105].x = 575;
			font_info.char_infos[105].y = 400;
			font_info.char_infos[105].width = 17;
			font_info.char_infos[105].height = 58;
			font_info.char_infos[105].xoffset = 20;
			font_info.char_infos[105].yoffset = 26;
			font_info.char_infos[105].xadvance = 21;
			// Entry 106 has xoffset 0 while most entries use about 19 or 20; its width of 37 is
			// larger than its xadvance of 21, so it overlaps into the space of the next glyph.
			font_info.char_infos[106].x = 227;
			font_info.char_infos[106].y = 0;
			font_info.char_infos[106].width = 37;
			font_info.char_infos[106].height = 83;
			font_info.char_infos[106].xoffset = 0;
			font_info.char_infos[106].yoffset = 27;
			font_info.char_infos[106].xadvance = 21;
			font_info.char_infos[107].x = 320;
			font_info.char_infos[107].y = 84;
			font_info.char_infos[107].width = 40;
			font_info.char_infos[107].height = 80;
			font_info.char_infos[107].xoffset = 20;
			font_info.char_infos[107].yoffset = 4;
			font_info.char_infos[107].xadvance = 43;
			font_info.char_infos[108].x = 0;
			font_info.char_infos[108].y = 89;
			font_info.char_infos[108].width = 17;
			font_info.char_infos[108].height = 81;
			font_info.char_infos[108].xoffset = 20;
			font_info.char_infos[108].yoffset = 4;
			font_info.char_infos[108].xadvance = 21;
			font_info.char_infos[109].x = 121;
			font_info.char_infos[109].y = 487;
			font_info.char_infos[109].width = 65;
			font_info.char_infos[109].height = 58;
			font_info.char_infos[109].xoffset = 20;
			font_info.char_infos[109].yoffset = 27;
			font_info.char_infos[109].xadvance = 68;
			font_info.char_infos[110].x = 371;
			font_info.char_infos[110].y = 480;
			font_info.char_infos[110].width = 58;
			font_info.char_infos[110].height = 58;
			font_info.char_infos[110].xoffset = 20;
			font_info.char_infos[110].yoffset = 27;
			font_info.char_infos[110].xadvance = 62;
			font_info.char_infos[111].x = 253;
			font_info.char_infos[111].y = 480;
			font_info.char_infos[111].width = 58;
			font_info.char_infos[111].height = 58;
			font_info.char_infos[111].xoffset = 19;
			font_info.char_infos[111].yoffset = 27;
			font_info.char_infos[111].xadvance = 60;
			font_info.char_infos[112].x = 202;
			font_info.char_infos[112].y = 84;
			font_info.char_infos[112].width = 58;
			font_info.char_infos[112].height = 80;
			font_info.char_infos[112].xoffset = 20;
			font_info.char_infos[112].yoffset = 27;
			font_info.char_infos[112].xadvance = 61;
			font_info.char_infos[113].x = 143;
			font_info.char_infos[113].y = 84;
			font_info.char_infos[113].width = 58;
			font_info.char_infos[113].height = 80;
			font_info.char_infos[113].xoffset = 19;
			font_info.char_infos[113].yoffset = 27;
			font_info.char_infos[113].xadvance = 61;
			font_info.char_infos[114].x = 68;
			font_info.char_infos[114].y = 487;
			font_info.char_infos[114].width = 52;
			font_info.char_infos[114].height = 59;
			font_info.char_infos[114].xoffset = 20;
			font_info.char_infos[114].yoffset = 26;
			font_info.char_infos[114].xadvance = 53;
			font_info.char_infos[115].x = 488;
			font_info.char_infos[115].y = 467;
			font_info.char_infos[115].width = 56;
			font_info.char_infos[115].height = 58;
			font_info.char_infos[115].xoffset = 19;
			font_info.char_infos[115].yoffset = 27;
			font_info.char_infos[115].xadvance = 54;
			font_info.char_infos[116].x = 110;
			font_info.char_infos[116].y = 408;
			font_info.char_infos[116].width = 37;
			font_info.char_infos[116].height = 78;
			font_info.char_infos[116].xoffset = 20;
			font_info.char_infos[116].yoffset = 7;
			font_info.char_infos[116].xadvance = 41;
			font_info.char_infos[117].x = 312;
			font_info.char_infos[117].y = 480;
			font_info.char_infos[117].width = 58;
			font_info.char_infos[117].height = 58;
			font_info.char_infos[117].xoffset = 20;
			font_info.char_infos[117].yoffset = 27;
			font_info.char_infos[117].xadvance = 62;
			font_info.char_infos[118].x = 253;
			font_info.char_infos[118].y = 539;
			font_info.char_infos[118].width = 55;
			font_info.char_infos[118].height = 58;
			font_info.char_infos[118].xoffset = 20;
			font_info.char_infos[118].yoffset = 27;
			font_info.char_infos[118].xadvance = 59;
			font_info.char_infos[119].x = 187;
			font_info.char_infos[119].y = 487;
			font_info.char_infos[119].width = 65;
			font_info.char_infos[119].height = 58;
			font_info.char_infos[119].xoffset = 20;
			font_info.char_infos[119].yoffset = 27;
			font_info.char_infos[119].xadvance = 70;
			font_info.char_infos[120].x = 430;
			font_info.char_infos[120].y = 479;
			font_info.char_infos[120].width = 57;
			font_info.char_infos[120].height = 58;
			font_info.char_infos[120].xoffset = 20;
			font_info.char_infos[120].yoffset = 27;
			font_info.char_infos[120].xadvance = 60;
			font_info.char_infos[121].x = 395;
			font_info.char_infos[121].y = 402;
			font_info.char_infos[121].width = 58;
			font_info.char_infos[121].height = 76;
			font_info.char_infos[121].xoffset = 20;
			font_info.char_infos[121].yoffset = 27;
			font_info.char_infos[121].xadvance = 62;
			// Entry 122 is the last index the table writes; nothing above 122 is set, so higher
			// indices keep the zeros from the loop.
			font_info.char_infos[122].x = 0;
			font_info.char_infos[122].y = 487;
			font_info.char_infos[122].width = 67;
			font_info.char_infos[122].height = 62;
			font_info.char_infos[122].xoffset = 19;
			font_info.char_infos[122].yoffset = 25;
			font_info.char_infos[122].xadvance = 65;
		}

		/// <summary>
		/// Maps UnityManager.itexture, which has three named levels 0 to 2, to a label; any other
		/// value gives "?" instead of throwing.
		/// </summary>
		public string GetGFXTextures()
		{
			switch (UnityManager.itexture)
			{
			case 0:
				return "LOW";
			case 1:
				return "MEDIUM";
			case 2:
				return "HIGH";
			default:
				return "?";
			}
		}

		/// <summary>
		/// Same mapping for UnityManager.iparticle, which has one more level than textures: 3
		/// returns "MAX".
		/// </summary>
		public string GetGFXParticles()
		{
			switch (UnityManager.iparticle)
			{
			case 0:
				return "LOW";
			case 1:
				return "MEDIUM";
			case 2:
				return "HIGH";
			case 3:
				return "MAX";
			default:
				return "?";
			}
		}

		/// <summary>
		/// UnityManager.iother has only two named levels, 0 and 1; anything else returns "?".
		/// </summary>
		public string GetGFXOther()
		{
			switch (UnityManager.iother)
			{
			case 0:
				return "MINIMUM";
			case 1:
				return "NORMAL";
			default:
				return "?";
			}
		}

		/// <summary>
		/// Meant to run once per frame: raises music_volume by half the frame time, so from 0 it
		/// reaches 1 after two seconds of summed frame time. With FRAMETIME_ACTUAL of 0.02 each
		/// call adds 0.01, and 100 calls reach 1.
		/// </summary>
		public void UpdateMusicVolume()
		{
			// Mathf.Min caps the ramp at 1, so repeated calls after it is full leave it at 1.
			this.music_volume = Mathf.Min(1f, this.music_volume + RGame.FRAMETIME_ACTUAL * 0.5f);
			// The value sent to the audio layer is the ramp times music_fade_amt, so a fade amount
			// of 0.5 at full ramp plays music at 0.5.
			this.audio.AdjustMusicVolume(this.music_volume * this.music_fade_amt);
		}

		/// <summary>
		/// Only sound_star is cleared here; no other counter is touched.
		/// </summary>
		public void ResetSoundCounts()
		{
			this.sound_star = 0;
		}

		/// <summary>
		/// Reports achievement id to GameServices and shows string s as a pop-up in UI layer 2. The
		/// service call happens even when no pop-up slot is free.
		/// </summary>
		public void NewAchievement(string s, int id)
		{
			Debug.Log("ACHIEVEMENT: " + s + " ID: " + id);
			GameServices.SetAchievementComplete(id);
			// The pop-up is placed on the vertical axis only, 46 units above UI_BOTTOM, since
			// Vector2.up has zero x.
			int slot = this.ui_manager[2].CreateUIElement(Vector2.up * (RGame.UI_BOTTOM - 46f), 8101, UIElementType.ACHIEVEMENT_ADD, s);
			// CreateUIElement returns -1 when no element was made, so the setup below and the
			// timer step are skipped in that case.
			if (slot > -1)
			{
				this.ui_manager[2].ui_element[slot].flash = true;
				this.ui_manager[2].ui_element[slot].death_timer = 5f;
				// Each new pop-up takes the current achieve_timer and then moves it on by 5,
				// staggering pop-ups that arrive together: starting at 0, three achievements get
				// 0, 5 and 10.
				this.ui_manager[2].ui_element[slot].anim_state4 = this.achieve_timer;
				this.achieve_timer += 5f;
			}
		}

		/// <summary>
		/// Builds the global objects and then applies saved settings; the order of the last four
		/// calls matters, because the load must come before anything that reads settings or
		/// achievement state.
		/// </summary>
		public void InitializeGlobals()
		{
			// Twenty random booleans are drawn once here, so their values are fixed for the rest
			// of the session unless reassigned elsewhere.
			this.alternating = new bool[20];
			for (int i = 0; i < 20; i++)
			{
				this.alternating[i] = this.RandomBool();
			}
			// Both volume levels default to 3 before the load below, so a stored value from
			// LoadFromDevice replaces them and 3 is used only when nothing replaces it.
			this.option_volume_music = 3;
			this.option_volume_sfx = 3;
			// Seven Stats objects are created, each with its own instance, so later code can index
			// stats 0 to 6 without a null check.
			this.stats = new Stats[7];
			for (int i = 0; i < 7; i++)
			{
				this.stats[i] = new Stats();
			}
			// Achievements is made before LoadFromDevice and ForcePreviousAchievements, so both
			// calls find it in place.
			this.achievements = new Achievements(this);
			this.LoadFromDevice();
			// Runs after the load so the audio layer uses the loaded volume options rather than
			// the defaults set above.
			this.ResetSound();
			// aim_buffer must be a valid index into aim_buffer_max when this runs; it is read
			// after the load, so a saved aim_buffer takes effect.
			this.aim_max = this.aim_buffer_max[this.aim_buffer];
			this.ForcePreviousAchievements();
		}

		/// <summary>
		/// Moves menu_selection one step on a menu_down or menu_up value of 1, wrapping around
		/// NUM_MENU_OPTIONS. Down is checked first and returns, so if both are 1 in the same call
		/// only down applies.
		/// </summary>
		public void ControllerMenu()
		{
			if (this.controller.menu_down == 1)
			{
				// -1 marks no current selection, as after mouse use; the first key press selects
				// item 0 and switches mouse mode off rather than moving.
				if (this.menu_selection == -1)
				{
					this.menu_selection = 0;
					this.menu_use_mouse = false;
				}
				else
				{
					// With 4 options, pressing down on item 3 gives (3 + 1) % 4 = 0, so the
					// selection wraps to the top.
					this.menu_selection = (this.menu_selection + 1) % RGame.NUM_MENU_OPTIONS;
				}
				// The move sound plays both when the first item is picked and when the selection
				// steps.
				this.audio.PlayCue((int)SoundEffect.ui_move1, 1f, 0f);
				return;
			}
			if (this.controller.menu_up == 1)
			{
				// Up from no selection also lands on item 0, not on the last item.
				if (this.menu_selection == -1)
				{
					this.menu_selection = 0;
					this.menu_use_mouse = false;
				}
				else
				{
					// Adds NUM_MENU_OPTIONS before subtracting 1 because C# % keeps the sign of a
					// negative left side; with 4 options, up from 0 gives (0 + 4 - 1) % 4 = 3,
					// where plain (0 - 1) % 4 would give -1.
					this.menu_selection = (this.menu_selection + RGame.NUM_MENU_OPTIONS - 1) % RGame.NUM_MENU_OPTIONS;
				}
				this.audio.PlayCue((int)SoundEffect.ui_move1, 1f, 0f);
			}
		}

		/// <summary>
		/// Returns -1 while the mouse drives the menu, meaning no preselected item, and otherwise
		/// the given default, which is itself -1 when the caller passes nothing.
		/// </summary>
		public int MenuSelectDefault(int def = -1)
		{
			if (this.menu_use_mouse)
			{
				return -1;
			}
			return def;
		}

		/// <summary>
		/// Turns the two volume option levels into audio settings. Level 0 disables its channel;
		/// higher levels scale it linearly. The two Init calls come after every assignment here, so
		/// any of these values they read are already updated.
		/// </summary>
		public void ResetSound()
		{
			// Sound effects are either fully on or off at this level; the loudness steps come from
			// SOUND_VOLUME_MODIFIER below.
			this.audio.volume_fx = ((this.option_volume_sfx <= 0) ? 0f : 1f);
			this.audio.music_enabled = (this.option_volume_music > 0);
			// Levels 1 to 4 give 0.23, 0.56, 0.89 and 1.22; level 0 gives -0.1, but volume_fx is
			// already 0 in that case.
			UnityAudioLayer.SOUND_VOLUME_MODIFIER = (float)this.option_volume_sfx * 0.33f - 0.1f;
			// Music steps are smaller than sound effect steps: levels 1 to 4 give 0.2, 0.5, 0.8
			// and 1.1, and level 0 gives -0.1 while music_enabled is false.
			UnityAudioLayer.MUSIC_VOLUME_MODIFIER = (float)this.option_volume_music * 0.3f - 0.1f;
			this.audio.InitVolumeLevels();
			this.audio.InitMusicVolume();
		}

		/// <summary>
		/// Labels the five sound effect levels 0 to 4; the default level 3 from InitializeGlobals
		/// shows as "HI", and a value outside 0 to 4 shows "?".
		/// </summary>
		public string GetSFXVolume()
		{
			switch (this.option_volume_sfx)
			{
			case 0:
				return "OFF";
			case 1:
				return "LOW";
			case 2:
				return "MED";
			case 3:
				return "HI";
			case 4:
				return "MAX";
			default:
				return "?";
			}
		}
	}
}
