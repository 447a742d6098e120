using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// One sprite atlas. InitAtlas0 gives the texture size and the pixel rectangle of each entry;
    /// InitAtlasInfo turns those into UV corners (v = 1 - y / height, so left_top.y is above
    /// right_bottom.y) and pixel sizes.
    /// </summary>
    public class GameAtlas
    {
        public int width;
        public int height;
        public AtlasCoord[] coordinates;
        public int num_entries;
        public string[] names;
        public Vector2[] left_top;
        public Vector2[] right_bottom;
        public Vector2[] sprite_size;

        public void InitAtlasInfo()
        {
            num_entries = coordinates.Length;
            names = new string[num_entries];
            left_top = new Vector2[num_entries];
            right_bottom = new Vector2[num_entries];
            sprite_size = new Vector2[num_entries];
            for (int i = 0; i < num_entries; i++)
            {
                AtlasCoord c = coordinates[i];
                left_top[i] = new Vector2((float)c.left / width, 1f - (float)c.top / height);
                right_bottom[i] = new Vector2((float)(c.left + c.width) / width, 1f - (float)(c.top + c.height) / height);
                sprite_size[i] = new Vector2(c.width, c.height);
            }
        }
    }
}
