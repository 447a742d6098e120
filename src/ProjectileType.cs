/*
 * Player projectiles take values 0 to 7 and enemy projectiles 8 to 19.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum ProjectileType
    {
        PT_PLAYER_VULCAN,
        PT_PLAYER_HUNTER,
        PT_PLAYER_LANCER,
        PT_PLAYER_SPREAD,
        PT_PLAYER_IMPULSE,
        PT_PLAYER_REFLEX,
        PT_PLAYER_SWARM,
        /// <summary>
        /// PT_PLAYER_PULSE is a second name for value 7, so the next member is 8,
        /// PT_NUM_PROJECTILE_TYPES is 20 despite 21 names, and ToString on 7 may return either
        /// name.
        /// </summary>
        PT_PLAYER_BLAST, PT_PLAYER_PULSE = PT_PLAYER_BLAST,
        PT_ENEMY_COWARD,
        PT_ENEMY_COWARD2,
        PT_ENEMY_TANK,
        PT_ENEMY_TANK2,
        PT_ENEMY_HULK,
        PT_ENEMY_HULK2,
        PT_ENEMY_BLASTER,
        PT_ENEMY_BLASTER2,
        PT_ENEMY_BOSS1,
        PT_ENEMY_BOSS2,
        PT_ENEMY_BOSS3,
        PT_ENEMY_B3_SAT,
        PT_NUM_PROJECTILE_TYPES
    }
}
