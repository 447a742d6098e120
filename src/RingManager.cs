/*
 * Keeps a fixed pool of expanding rings as a ring buffer. FullRing, FullRingFlash and PartialRing
 * each write the slot at next_ring and advance it modulo MAX_RINGS, so the oldest slot is
 * overwritten once the pool is full. Update fades, spins and grows each live ring every frame and
 * retires it once it shrinks below zero or fades out. NotLastRing can be called before a create so
 * that the final slot is skipped.
 */
using UnityEngine;

namespace Ralvelia
{
    public class RingManager
    {
        // public needed for Editor read/write
        public int next_ring;
        public RingStruct[] ring;
        public RGame game;
        public int MAX_RINGS = 50;

        public RingManager (RGame g, int max_rings = 50) {
            game = g;
            MAX_RINGS = max_rings;
            ring = new RingStruct[MAX_RINGS];
            for (int i = 0; i < MAX_RINGS; i++) {
                ring[i].Initialize();
            }
        }

        /// <summary>
        /// If next_ring has reached the final slot, it jumps back to 0. With 50 rings, index 49
        /// becomes 0, so the next ring goes to slot 0 instead.
        /// </summary>
        public void NotLastRing () {
            if (next_ring > MAX_RINGS - 2) next_ring = 0;
        }

        /// <summary>
        /// Whole rings use 16 segments, with no starting rotation, spin or pinch.
        /// </summary>
        public void FullRing (int tx, Vector2 pos, float rad, float grw_rad, float thck, float grw_thck, Color c1, float a1, Color c2, float a2, float dcy) {
            ring[next_ring].Create(
                tx, pos, 0, 0, 16, rad, thck, 0, grw_rad, grw_thck,
                c1, a1, c2, a2,
                dcy
            );
            next_ring = (next_ring+1) % MAX_RINGS;
        }

        /// <summary>
        /// Same as FullRing but flagged as flash, so Update repicks its colour each frame as a
        /// random blend of c1 and c2 and fades it through a1 alone.
        /// </summary>
        public void FullRingFlash (int tx, Vector2 pos, float rad, float grw_rad, float thck, float grw_thck, Color c1, float a1, Color c2, float a2, float dcy) {
            ring[next_ring].Create(
                tx, pos, 0, 0, 16, rad, thck, 0, grw_rad, grw_thck,
                c1, a1, c2, a2,
                dcy, true
            );
            next_ring = (next_ring+1) % MAX_RINGS;
        }

        /// <summary>
        /// Leaves the segment count, starting rotation, spin and pinch to the caller.
        /// </summary>
        public void PartialRing (int tx, Vector2 pos, int sgmts, float rot, float rot_spd, float pnch, float rad, float grw_rad, float thck, float grw_thck, Color c1, float a1, Color c2, float a2, float dcy) {
            ring[next_ring].Create(
                tx, pos, rot, rot_spd, sgmts, rad, thck, pnch, grw_rad, grw_thck,
                c1, a1, c2, a2,
                dcy
            );
            next_ring = (next_ring+1) % MAX_RINGS;
        }

        public void Update () {
            for (int i = 0; i < MAX_RINGS; i++) {
                if (ring[i].alive) {
                    if (ring[i].flash) {
                        ring[i].color_flash = Color.Lerp(ring[i].color1, ring[i].color2, Random.Range(0.0f, 1.0f));
                        ring[i].alpha1 -= RGame.FRAMETIME_ACTUAL * ring[i].decay;
                        // The fade curve 1-(1-a)^2, clamped to 0..1, eases out: an alpha1 of 0.5
                        // gives 0.75, 1 gives 1, and 0 gives 0.
                        ring[i].color_flash.a = Mathf.Clamp01(1.0f - (1.0f - ring[i].alpha1)*(1.0f - ring[i].alpha1));
                    }
                    else {
                        // Both colours fade at the same decay rate, but each starts from its own
                        // alpha.
                        ring[i].alpha1 -= RGame.FRAMETIME_ACTUAL * ring[i].decay;
                        ring[i].color1.a = Mathf.Clamp01(1.0f - (1.0f - ring[i].alpha1)*(1.0f - ring[i].alpha1));
                        ring[i].alpha2 -= RGame.FRAMETIME_ACTUAL * ring[i].decay;
                        ring[i].color2.a = Mathf.Clamp01(1.0f - (1.0f - ring[i].alpha2)*(1.0f - ring[i].alpha2));
                    }
                    // Rotation changes only when rot_speed is nonzero, and wraps at 2π.
                    if (ring[i].rot_speed != 0) ring[i].rotation = (ring[i].rotation + ring[i].rot_speed*RGame.FRAMETIME_RATIO) % (2.0f*Mathf.PI);
                    ring[i].radius += ring[i].grow_rad * RGame.FRAMETIME_RATIO;
                    ring[i].thickness += ring[i].grow_thick * RGame.FRAMETIME_RATIO;
                    // A ring also dies once it has faded out; a flash ring fades through alpha1 alone.
                    if (ring[i].radius < 0 || ring[i].thickness < 0 || (ring[i].alpha1 <= 0 && (ring[i].flash || ring[i].alpha2 <= 0)) ) ring[i].Destroy();
                }
            }
        }

        public void DestroyAll () {
            for (int i = 0; i < MAX_RINGS; i++) ring[i].alive = false;
            next_ring = 0;
        }
    }
    /// <summary>
    /// Data for one ring. Create sets its shape, growth, colours and decay and marks it alive,
    /// while Update fills color_flash for flash rings.
    /// </summary>
    public struct RingStruct {
        public Vector2 position;
        public float rotation;
        public float rot_speed;
        public int segments;
        public float radius;
        public float thickness;
        public float pinch;
        public float grow_rad;
        public float grow_thick;
        public int tex_index;
        public Color color1;
        public float alpha1;
        public Color color2;
        public float alpha2;
        public Color color_flash;
        public float decay;
        public bool alive;
        public bool flash;
        public RGame game;

        public void Initialize () {
            alive = false;
        }

        public void Create (int tx_idx, Vector2 pos, float rot, float rot_spd, int sgmts, float rad, float thck, float pnch, float grw_rad, float grw_thck, Color c1, float a1, Color c2, float a2, float dcy, bool flsh = false) {
            tex_index = tx_idx;
            position = pos;
            rotation = rot;
            rot_speed = rot_spd;
            segments = sgmts;
            radius = rad;
            thickness = thck;
            pinch = pnch;
            grow_rad = grw_rad;
            grow_thick = grw_thck;
            color1 = c1;
            alpha1 = a1;
            color2 = c2;
            alpha2 = a2;
            decay = dcy;
            alive = true;
            flash = flsh;
        }

        public void Destroy () {
            alive = false;
        }
    }

}
