/*
 * Two layers, GAMEPLAY_BASE at 0 and UI_BASE at 1; NUM_RENDER_LAYERS equals 2.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum RenderLayers
    {
        GAMEPLAY_BASE,
        UI_BASE,
        NUM_RENDER_LAYERS
    }
}
