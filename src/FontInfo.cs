using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// A bitmap font: the glyph metrics InitCharInfo0 fills in, and what InitTextUVs derives from
    /// them. Sizes are in text-scale units, where 1 is the line height (char_height): the draw code
    /// doubles widths and advances, and uses text_width_height.y as a half height, so those are half
    /// of the glyph's share of the line. text_offset moves the glyph's box from the pen, y down:
    /// x by the glyph's xoffset, y up by half its height, so every glyph stands on the pen's line.
    /// The font tweaks (AdjustTextUVsRoundo) then lower the descenders and raise '-' and '+', and
    /// UIElement moves the pen down to the baseline (its STRING_OFFSET).
    /// </summary>
    public class FontInfo
    {
        public int char_res_w;
        public int char_res_h;
        public int char_height;
        public int char_base;
        public CharacterInfo[] char_infos = new CharacterInfo[RGame.NUM_TEXT_CHARS];
        public Vector2[] text_offset = new Vector2[RGame.NUM_TEXT_CHARS];
        public Vector2[] text_width_height = new Vector2[RGame.NUM_TEXT_CHARS];
        public Vector2[] text_left_top = new Vector2[RGame.NUM_TEXT_CHARS];
        public Vector2[] text_right_bottom = new Vector2[RGame.NUM_TEXT_CHARS];
        public float[] text_advance = new float[RGame.NUM_TEXT_CHARS];

        /// <summary>
        /// Places each glyph's UVs inside the atlas entry that holds the font image, and sets its
        /// size, offset and advance in text-scale units.
        /// </summary>
        public void InitTextUVs(GameAtlas atlas, int atlasIndex)
        {
            AtlasCoord font_rect = atlas.coordinates[atlasIndex];
            float line = char_height;
            for (int i = 0; i < RGame.NUM_TEXT_CHARS; i++)
            {
                CharacterInfo ci = char_infos[i];
                float left = font_rect.left + ci.x * (float)font_rect.width / char_res_w;
                float top = font_rect.top + ci.y * (float)font_rect.height / char_res_h;
                float right = left + ci.width * (float)font_rect.width / char_res_w;
                float bottom = top + ci.height * (float)font_rect.height / char_res_h;
                text_left_top[i] = new Vector2(left / atlas.width, 1f - top / atlas.height);
                text_right_bottom[i] = new Vector2(right / atlas.width, 1f - bottom / atlas.height);
                text_width_height[i] = new Vector2(ci.width / line * 0.5f, ci.height / line * 0.5f);
                text_offset[i] = new Vector2(ci.xoffset / line, -ci.height / line * 0.5f);
                text_advance[i] = ci.xadvance / line * 0.5f;
            }
        }
    }
}
