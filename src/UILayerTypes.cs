/*
 * Three layers, BACK 0, FRONT 1 and PAUSE 2; NUM_LAYER_TYPES equals 3.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum UILayerTypes
    {
        BACK,
        FRONT,
        PAUSE,
        NUM_LAYER_TYPES
    }
}
