/*
 * Alignments LEFT 0, CENTER 1 and RIGHT 2; LEFT is the default and NUM_STRING_OFFSTYPES is 3.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum StringOffset
    {
        LEFT,
        CENTER,
        RIGHT,
        NUM_STRING_OFFSTYPES
    }
}
