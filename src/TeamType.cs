/*
 * TT_NONE is 3, not 0, so a default TeamType is TT_PLAYER; NUM_TEAM_TYPES is 4.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum TeamType
    {
        TT_PLAYER,
        TT_ENEMY,
        TT_NEUTRAL,
        TT_NONE,
        NUM_TEAM_TYPES
    }
}
