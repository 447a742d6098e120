using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// The two engine cameras: camera shows the world layer and follows the game camera, and
    /// overlay_camera shows the interface layer, fixed on the interface's 640-unit-high space.
    /// Both look along +z with y up, so interface y (down) is the negated world y.
    /// </summary>
    public class UnityCamera : MonoBehaviour
    {
        /// <summary>Screen height against width, relative to 16:9; 1 on a 16:9 screen.</summary>
        public static float ui_ratio = 1f;
        public const float UI_HALF_HEIGHT = 320f;

        public UnityEngine.Camera camera;
        public UnityEngine.Camera overlay_camera;

        /// <summary>Fits both cameras to the screen.</summary>
        public void InitCameras()
        {
            ui_ratio = ((float)Screen.height / Screen.width) * (16f / 9f);
            overlay_camera.orthographicSize = UI_HALF_HEIGHT * ui_ratio;
            overlay_camera.transform.position = new Vector3(0f, 0f, -10f);
            camera.orthographicSize = UI_HALF_HEIGHT * ui_ratio;
            camera.transform.position = new Vector3(0f, 0f, -10f);
        }

        /// <summary>Centres the world camera on center (interface units) and zooms it by scale.</summary>
        public void UpdateCamera(Vector2 center, float scale)
        {
            camera.transform.position = new Vector3(center.x, -center.y, -10f);
            camera.orthographicSize = UI_HALF_HEIGHT * ui_ratio / scale;
        }
    }
}
