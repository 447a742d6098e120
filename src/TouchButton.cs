/*
 * Models a circular on-screen touch control. Contains and ContainsLimited test whether a point
 * lies inside it, optionally clipped to a horizontal band, and GetX and GetY turn last_pos into an
 * offset from the centre measured in button radii.
 */
using UnityEngine;

namespace Ralvelia
{
    public class TouchButton
    {
        public Vector2 pos = Vector2.zero;
        public float size = 100;
        /// <summary>
        /// Half-height of the band that accepted touches must lie in. Any value of 0 or below turns
        /// the band check off.
        /// </summary>
        public float y_clip = -1;
        public Vector2 down_pos = Vector2.zero;
        public Vector2 last_pos = Vector2.zero;
        public bool left_side;
        public int tex_index;
        public bool limited_range;
        public float flash = 0;
        public int frames = 0;

        public TouchButton () {
            tex_index = 39;
        }

        public bool Contains (Vector2 v) {
            float sqr_dist = (v - pos).SqrMagnitude();
            // Squared distances are compared so no square root is needed, and the accepted radius
            // is size plus Controller.BUTTON_BUFFER.
            if (sqr_dist <= (size + Controller.BUTTON_BUFFER) * (size + Controller.BUTTON_BUFFER)) {
                if (y_clip > 0) { // top/bottom edges of the control area
                    if (Mathf.Abs(v.y - pos.y) <= y_clip) return true;
                    else return false;
                }
                return true;
            }
            return false;
        }

        public bool ContainsLimited (Vector2 v) {
            float sqr_dist = (v - pos).SqrMagnitude();
            // Same test as Contains, but with a fixed margin of 50 instead of the controller
            // buffer.
            if (sqr_dist <= (size + 50) * (size + 50)) {
                if (y_clip > 0) { // top/bottom edges of the control area
                    if (Mathf.Abs(v.y - pos.y) <= y_clip) return true;
                    else return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// With size 100 and last_pos 50 to the right of pos, this returns 0.5*scl. Points past the
        /// edge give values beyond 1, and nothing clamps them.
        /// </summary>
        public float GetX (float scl = 1) {
            return scl * (last_pos.x - pos.x) / size;
        }

        public float GetY (float scl = 1) {
            return scl * (last_pos.y - pos.y) / size;
        }

    }
}
