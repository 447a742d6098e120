/*
 * Six weapons valued 0 to 5, matching ItemType's first six; WT_NUM_WEAPON_TYPES is 6.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum WeaponType
    {
        WT_VULCAN,
        WT_HUNTER,
        WT_LANCER,
        WT_SPREAD,
        WT_IMPULSE,
        WT_REFLEX,
        WT_NUM_WEAPON_TYPES
    }
}
