/*
 * MOVE is 0 and the default value; NUM equals 5, the count of kinds.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum TBType
    {
        MOVE,
        FIRE,
        WEAPON,
        CHARGE,
        PAUSE,
        NUM
    }
}
