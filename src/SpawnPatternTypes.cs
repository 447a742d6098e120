/*
 * Patterns 0 to 11 form three tiers of four, so value % 4 gives the kind and value / 4 the tier;
 * SP_CORNER2 is 6, giving kind 2 and tier 1.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum SpawnPatternTypes
    {
        SP_TOP_BOTTOM1,
        SP_LEFT_RIGHT1,
        SP_CORNER1,
        SP_RANDOM1,

        SP_TOP_BOTTOM2,
        SP_LEFT_RIGHT2,
        SP_CORNER2,
        SP_RANDOM2,

        SP_TOP_BOTTOM3,
        SP_LEFT_RIGHT3,
        SP_CORNER3,
        SP_RANDOM3,

        SP_CENTER,

        SP_RANDOM_ONCE,
        SP_LR_ONCE,

        SP_RANDOM_SPECIAL,

        SP_NUM_SPAWN_PATTERNS
    };
}
