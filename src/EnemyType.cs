/*
 * Enemy kinds valued 0 to 25, with ET_NUM_ENEMY_TYPES equal to 26, the count of members above it.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum EnemyType
    {
        ET_FLOATER,
        ET_FLOATER2,
        ET_TANK,
        ET_TANK2,
        ET_COWARD,
        ET_COWARD2,
        ET_BOULDER,
        ET_WANDERER,
        ET_RANDOMIZER,
        ET_SPIDER,
        ET_STREAKER,
        ET_STREAKER2,
        ET_HULK,
        ET_HULK2,
        ET_HORDE,
        ET_CREEPER,
        ET_BLASTER,
        ET_BLASTER2,
        ET_BOSS1,
        ET_BOSS2,
        ET_BOSS3,
        ET_B3_SAT,
        ET_B3_HORDE,
        ET_B2_PROJ,
        ET_B1_FLOATER,
        /// <summary>
        /// ET_NONE is 25, not 0, so a default or zeroed EnemyType is ET_FLOATER rather than
        /// ET_NONE.
        /// </summary>
        ET_NONE,
        ET_NUM_ENEMY_TYPES
    }
}
