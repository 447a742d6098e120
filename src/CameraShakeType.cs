/*
 * Five shake kinds valued 0 to 4; NUM_CAMERA_SHAKE_TYPES equals 5, their count.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum CameraShakeType
    {
        PLAYER_HIT,
        BIG_EXPLOSION,
        ENEMY_DIE,
        BOSS_DIE,
        TRAP,
        NUM_CAMERA_SHAKE_TYPES
    }
}
