using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// Atlas entries that RGame draws its backdrop, arena frame and menu spinners with.
    /// </summary>
    public enum TexIndex
    {
        WHITE = AtlasIndex0.BOX1,
        NODES = AtlasIndex0.SUNBEAMS2,
        SPINNER = AtlasIndex0.ARC1,
        SPINNER_CENTER = AtlasIndex0.CIRCLE_GLOW0,
        FRAME4PX = AtlasIndex0.RING0,
        FRAME18PX = AtlasIndex0.RING2
    }
}
