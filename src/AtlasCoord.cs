/*
 * Integer rectangle given by left, top, width and height; a default instance is all zeros.
 */
using UnityEngine;

namespace Ralvelia
{
    public struct AtlasCoord
    {
        public int left;
        public int top;
        public int width;
        public int height;
    };
}
