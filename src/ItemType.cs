/*
 * Item kinds valued 0 to 12; IT_VULCAN to IT_REFLEX share values 0 to 5 with WeaponType's six
 * weapons.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum ItemType
    {
        IT_VULCAN,
        IT_HUNTER,
        IT_LANCER,
        IT_SPREAD,
        IT_IMPULSE,
        IT_REFLEX,
        IT_SPEED,
        IT_CHARGE,
        IT_ARMOR,
        IT_HEAL,
        IT_BOMB_VORTEX,
        IT_BOMB_SWARM,
        /// <summary>
        /// DOT is 12 and is counted in IT_NUM_ITEM_TYPES, which is 13.
        /// </summary>
        DOT,
        IT_NUM_ITEM_TYPES
    }
}
