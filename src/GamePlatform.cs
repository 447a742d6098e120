/*
 * NONE is 0, so a default GamePlatform is NONE; NUM_GAME_PLATFORMS equals 5, counting NONE.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum GamePlatform
    {
        NONE,
        IOS,
        GOOGLE,
        AMAZON,
        WP8,
        NUM_GAME_PLATFORMS
    }
}
