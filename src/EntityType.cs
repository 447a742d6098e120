/*
 * NONE is 0, so a default EntityType is NONE; NUM_ENTITY_TYPES equals 4, counting NONE.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum EntityType
    {
        NONE,
        PLAYER,
        ITEM,
        ENEMY,
        NUM_ENTITY_TYPES

    }
}
