/*
 * Fade directions valued 0 to 4, with NONE as 0, so a default EdgeFade is NONE.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum EdgeFade
    {
        NONE,
        UP,
        DOWN,
        LEFT,
        RIGHT
    }
}
