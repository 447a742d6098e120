using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// Particle textures by name. They are atlas entries, passed as int to the particle managers.
    /// </summary>
    public static class PT
    {
        public const int WHITE_DOT = (int)AtlasIndex0.CIRCLE_SMALL1;
        public const int ANARRAY = (int)AtlasIndex0.RING_GRADIENT2;
        public const int ANARRAY_SWARM = (int)AtlasIndex0.RING_GRADIENT1;
        public const int STREAK = (int)AtlasIndex0.WEAPON_FIRE1A;
        public const int STREAK_PLAYER = (int)AtlasIndex0.WEAPON_FIRE2A;
        public const int STREAK_TRAIL = (int)AtlasIndex0.GRADIENT_UP1;
    }
}
