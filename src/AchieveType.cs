/*
 * Lists fifteen achievement kinds, with implicit values running from 0 to 14.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum AchieveType
    {
        SCORE_X_TOTAL,
        KILL_X_ENEMIES,
        KILL_X_ENEMIES_ALL_WEAPONS,
        COLLECT_X_UPGRADES,
        COLLECT_X_STARS,
        DIE_X_TIMES,
        USE_ULTRAFIRE_X_TIMES,
        BEAT_X_WAVES,
        BEAT_WAVES_MODERATE,
        BEAT_WAVES_HARD_1LIFE,
        BEAT_WAVE_ALL_DIFFICULTIES,
        PLAY_ALL_CHALLENGES,
        BEAT_CHALLENGES_MODERATE,
        BEAT_CHALLENGES_HARD,
        BEAT_CHALLENGE_EXPERT,
        /// <summary>
        /// Equals 15, the count of the members above it, and stays equal to the count only while
        /// new kinds are added before it.
        /// </summary>
        NUM_ACHIEVEMENTS
    }
}
