/*
 * Seven plain int fields; inside namespace Ralvelia this struct hides UnityEngine.CharacterInfo
 * for unqualified uses.
 */
using UnityEngine;

namespace Ralvelia
{
    public struct CharacterInfo
    {
        public int x;
        public int y;
        public int width;
        public int height;
        public int xoffset;
        public int yoffset;
        public int xadvance;
    };
}
