/*
 * Keeps a fixed-size pool of particle structs and uses it as a ring buffer. Every create method
 * writes into the slot at next_particle and advances the index modulo MAX_PARTICLES, so once the
 * pool is full the oldest slot is overwritten whether or not that particle is still alive. The
 * emitters randomise position, direction, speed, size and colour before writing, and the push,
 * swirl and line-push methods change the velocity of live particles inside an area. Update
 * advances every live particle by one frame and retires those that faded or shrank, and DestroyAll
 * empties the pool so filling restarts from slot 0.
 */
using UnityEngine;

namespace Ralvelia
{
    public class ParticleManager
    {
        // public needed for Editor read/write
        public int next_particle;
        /// <summary>
        /// This is an array of structs, so every change goes through particle[i].Field or
        /// particle[i].Create, which alters the stored element in place. Copying an element into a
        /// local and changing that would leave the pool untouched.
        /// </summary>
        public ParticleStruct[] particle;
        public RGame game;
        public const int MAX_DEFAULT = 500;
        /// <summary>
        /// Sets the pool length in the constructor, and every loop here runs up to this value.
        /// Changing it after construction without reallocating particle would index past the array
        /// or leave slots unvisited.
        /// </summary>
        public int MAX_PARTICLES = MAX_DEFAULT;

        public ParticleManager (RGame g, int max_particles = MAX_DEFAULT) {
            game = g;
            MAX_PARTICLES = max_particles;
            particle = new ParticleStruct[MAX_PARTICLES];
            // Every slot starts dead, so Update skips all of them until a create call fills one.
            for (int i = 0; i < MAX_PARTICLES; i++) {
                particle[i].Initialize();
            }
        }

        // Even spread between points, +/- spd_min to spd_max toward the left or right
        public void CreateParticlesHorizontalLine (int tx, Vector2 pos1, Vector2 pos2, int cnt, float spd_min, float spd_max, float sz_min, float sz_max, float dcy, float grw, Color clr, float a) {
            Vector2 position = Vector2.zero;
            Vector2 direction = Vector2.zero;
            float speed;
            for (int i = 0; i < cnt; i++) {
                // Each particle gets a random point inside the box spanned by pos1 and pos2, and
                // moves left or right with equal chance via game.RandomBool.
                position.x = Random.Range(pos1.x, pos2.x);
                position.y = Random.Range(pos1.y, pos2.y);
                direction = !game.RandomBool()? Vector2.right * -1.0f : Vector2.right;
                speed = Random.Range(spd_min, spd_max);
                // Size shrinks as speed grows, following (spd_max - speed) * sz_max + sz_min. With
                // speeds 1..3, sz_max 0.5 and sz_min 0.1, a speed of 2 gives 1*0.5+0.1 = 0.6, and
                // the fastest particle gets just sz_min. Friction is fixed at 0.008, and rotation
                // is the heading angle plus PI.
                particle[next_particle].Create(
                    tx, position, direction, speed, dcy, 0.008f, game.VectorToAngle(direction) + Mathf.PI, 0,
                    Vector2.one * ((spd_max - speed) * sz_max + sz_min),
                    Vector2.one * grw,
                    clr, a
                );
                // Wraps to slot 0 after the last slot. With 500 slots, index 499 is followed by 0,
                // which overwrites whatever lived there.
                next_particle = (next_particle+1) % MAX_PARTICLES;
            }
        }

        // Dynamic-friction particle creation
        public void CreateParticles (int tx, Vector2 pos, int cnt, float spd_min, float spd_max, float sz_min, float sz_max, float grw, Color clr) {
            // On a slow frame the count is halved by integer division, so 5 becomes 2. A request
            // for 1 is kept, so single particles are not dropped.
            if (game.slow_frametime && cnt > 1) cnt /= 2;
            Vector2 direction;
            float speed;
            for (int i = 0; i < cnt; i++) {
                direction = game.RandomUnitVector();
                speed = Random.Range(spd_min, spd_max);
                // Decay is 0 here, so alpha never falls. These particles die only when a negative
                // grw drives scale below zero, or when their slot is overwritten or DestroyAll
                // runs.
                particle[next_particle].Create(
                    tx, pos, direction, speed, 0.0f, 0.005f, game.VectorToAngle(direction) + Mathf.PI, 0,
                    Vector2.one * ((spd_max - speed) * sz_max + sz_min),
                    Vector2.one * grw,
                    clr, 1.0f
                );
                next_particle = (next_particle+1) % MAX_PARTICLES;
            }
        }

        // Dynamic-friction particle creation with stretch
        public void CreateParticles (int tx, Vector2 pos, int cnt, float spd_min, float spd_max, float sz_min, float sz_max, Vector2 stretch, Vector2 grw, float dcy, float frc, Color clr_1, Color clr_2) {
            if (game.slow_frametime && cnt > 1) cnt /= 2;
            Vector2 direction;
            float speed;
            for (int i = 0; i < cnt; i++) {
                direction = game.RandomUnitVector();
                speed = Random.Range(spd_min, spd_max);
                // Unlike the other emitters, the base size multiplies the stretch vector, so the x
                // and y scale can differ. Growth is passed per axis as given, and each particle
                // gets its own random blend between clr_1 and clr_2.
                particle[next_particle].Create(
                    tx, pos, direction, speed, dcy, frc, game.VectorToAngle(direction) + Mathf.PI, 0,
                    stretch * ((spd_max - speed) * sz_max + sz_min),
                    grw,
                    Color.Lerp(clr_1, clr_2, Random.Range(0.0f, 1.0f)), 1.0f
                );
                next_particle = (next_particle+1) % MAX_PARTICLES;
            }
        }

        public void CreateParticles (int tx, Vector2 pos, int cnt, float spd_min, float spd_max, float sz_min, float sz_max, float dcy, float grw, Color clr_1, Color clr_2) {
            if (game.slow_frametime && cnt > 1) cnt /= 2;
            Vector2 direction;
            float speed;
            for (int i = 0; i < cnt; i++) {
                direction = game.RandomUnitVector();
                speed = Random.Range(spd_min, spd_max);
                // Works like the stretch version, but with uniform scale and growth and a fixed
                // friction of 0.018.
                particle[next_particle].Create(
                    tx, pos, direction, speed, dcy, 0.018f, game.VectorToAngle(direction) + Mathf.PI, 0,
                    Vector2.one * ((spd_max - speed) * sz_max + sz_min),
                    Vector2.one * grw,
                    Color.Lerp(clr_1, clr_2, Random.Range(0.0f, 1.0f)), 1.0f
                );
                next_particle = (next_particle+1) % MAX_PARTICLES;
            }
        }

        /// <summary>
        /// Emits white particles with a random alpha between a_min and a_max and a fixed friction
        /// of 0.011. Unlike the other random emitters, it does not halve cnt on slow frames.
        /// </summary>
        public void CreateBGParticles (int tx, Vector2 pos, int cnt, float spd_min, float spd_max, float sz_min, float sz_max, float grw, float dcy, float a_min, float a_max) {
            Vector2 direction;
            float speed;
            for (int i = 0; i < cnt; i++) {
                direction = game.RandomUnitVector();
                speed = Random.Range(spd_min, spd_max);
                particle[next_particle].Create(
                    tx, pos, direction, speed, dcy, 0.011f, game.VectorToAngle(direction) + Mathf.PI, 0,
                    Vector2.one * ((spd_max - speed) * sz_max + sz_min),
                    Vector2.one * grw,
                    game.C_white, Random.Range(a_min, a_max)
                );
                next_particle = (next_particle+1) % MAX_PARTICLES;
            }
        }

        // 2-color particle creation that applies the total color to each particle
        public void CreateParticles (int tx, Vector2 pos, int cnt, float sz_min, float sz_max, float gw_min, float gw_max, float dcy_min, float dcy_max, Color clr_1, Color clr_2, float a_min, float a_max) {
            if (game.slow_frametime && cnt > 1) cnt /= 2;
            for (int i = 0; i < cnt; i++) {
                // Particles are created motionless, with zero direction, speed, friction and
                // rotation, so they stay at pos and only fade and grow. Each one draws its own
                // size, growth, decay, colour blend and alpha from the given ranges.
                particle[next_particle].Create(
                    tx, pos, Vector2.zero, 0, Random.Range(dcy_min, dcy_max), 0, 0, 0,
                    Vector2.one * Random.Range(sz_min, sz_max),
                    Vector2.one * Random.Range(gw_min, gw_max),
                    Color.Lerp(clr_1, clr_2, Random.Range(0.0f, 1.0f)), Random.Range(a_min, a_max)
                );
                next_particle = (next_particle+1) % MAX_PARTICLES;
            }
        }

        /// <summary>
        /// Pushes live particles within size of pos straight away from it. The added velocity has
        /// magnitude strength*(size-d)/size along the unit offset, so with size 100, strength 4 and
        /// a particle 25 away, it gains 3 outward. Particles beyond size are not touched, and speed
        /// and direction are rebuilt from the summed velocity.
        /// </summary>
        public void PushParticles (Vector2 pos, float size, float strength) {
            Vector2 diff = Vector2.zero;
            float diff_mag;
            Vector2 velocity = Vector2.zero;
            for (int i = 0; i < MAX_PARTICLES; i++) {
                if (particle[i].alive) {
                    diff = particle[i].position - pos;
                    diff_mag = diff.magnitude;
                    if (diff_mag < size) {
                        velocity = particle[i].direction * particle[i].speed;
                        // The distance and speed divisors are floored, as in SwirlParticles, so a
                        // particle exactly at pos, or one left at rest, keeps a finite direction.
                        velocity += diff * (strength * (size - diff_mag) / (Mathf.Max(0.001f, diff_mag)*size) );
                        particle[i].speed = velocity.magnitude;
                        particle[i].direction = velocity/Mathf.Max(0.001f, particle[i].speed);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the push vector on top of the outward push, and both are scaled by the same linear
        /// falloff (size-d)/size. A particle halfway to the edge gets half of strength along the
        /// offset plus half of push.
        /// </summary>
        public void PushParticles (Vector2 pos, Vector2 push, float size, float strength) {
            Vector2 diff = Vector2.zero;
            float diff_mag;
            Vector2 velocity = Vector2.zero;
            for (int i = 0; i < MAX_PARTICLES; i++) {
                if (particle[i].alive) {
                    diff = particle[i].position - pos;
                    diff_mag = diff.magnitude;
                    if (diff_mag < size) {
                        velocity = particle[i].direction * particle[i].speed;
                        velocity += (diff * (strength/Mathf.Max(0.001f, diff_mag)) + push) * ( (size - diff_mag) / size );
                        particle[i].speed = velocity.magnitude;
                        particle[i].direction = velocity/Mathf.Max(0.001f, particle[i].speed);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a tangential spin and a radial pull to live particles within size of pos.
        /// Positive pull draws them toward pos because the term is negated, and the sign of spin
        /// picks the turn direction.
        /// </summary>
        public void SwirlParticles (Vector2 pos, float size, float spin, float pull) {
            Vector2 diff = Vector2.zero;
            Vector2 swirl = Vector2.zero;
            float diff_mag;
            float falloff;
            Vector2 velocity = Vector2.zero;
            // Only every other slot is visited, starting at game.frame_counter_2, so each call
            // touches about half the pool. Which indices are reached depends on that counter's
            // value.
            for (int i = game.frame_counter_2; i < MAX_PARTICLES; i+=2) {
                if (particle[i].alive) {
                    diff = particle[i].position - pos;
                    diff_mag = diff.magnitude;
                    if (diff_mag < size) {
                        diff /= Mathf.Max(0.001f, diff_mag);
                        // (diff.y, -diff.x) is the unit offset turned a quarter turn, which gives
                        // the tangent of the circle around pos.
                        swirl.x = diff.y;
                        swirl.y = -diff.x;
                        // Falloff runs from 2 at pos down to 0 at the edge, and is 1 at half the
                        // radius.
                        falloff = (size - diff_mag) / size * 2;
                        velocity = particle[i].direction * particle[i].speed;
                        velocity += (diff * (-pull*falloff) + swirl * (-spin*falloff) );
                        particle[i].speed = velocity.magnitude;
                        particle[i].direction = velocity/Mathf.Max(0.001f, particle[i].speed);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes live particles whose y lies within h of the line at y along the x axis by str,
        /// fading linearly to zero at distance h. A negative str pushes left.
        /// </summary>
        public void HorizontalLinePushParticles (float y, float h, float str) {
            Vector2 vel = Vector2.right * str;
            Vector2 velocity = Vector2.zero;
            float dist;
            for (int i = 0; i < MAX_PARTICLES; i++) {
                if (particle[i].alive) {
                    dist = Mathf.Abs(particle[i].position.y - y);
                    if (dist < h) {
                        velocity = particle[i].direction * particle[i].speed;
                        velocity += vel * ((h-dist)/h);
                        particle[i].speed = velocity.magnitude;
                        particle[i].direction = velocity/Mathf.Max(0.001f, particle[i].speed);
                    }
                }
            }
        }
        
        // Just for 1-or-small amounts, Create now
        public void CreateParticles (int tx, Vector2 pos, int cnt, Vector2 dir, float spd, float dcy, float frc, float rot, float rot_spd, Vector2 scl, Vector2 grw, Color clr, float a) {
            // These two overloads take every value as given, with no randomising and no slow-frame
            // halving, so cnt identical particles are stacked in consecutive slots.
            for (int i = 0; i < cnt; i++) {
                particle[next_particle].Create(tx, pos, dir, spd, dcy, frc, rot, rot_spd, scl, grw, clr, a);
                next_particle = (next_particle+1) % MAX_PARTICLES;
            }
        }
        public void CreateParticles (int tx, Vector2 pos, int cnt, Vector2 dir, float spd, float dcy, float frc, float rot, float rot_spd, Vector2 scl, Vector2 grw, Color clr_1, Color clr_2, float a) {
            for (int i = 0; i < cnt; i++) {
                // Only the colour varies here, with its own random blend per particle.
                particle[next_particle].Create(tx, pos, dir, spd, dcy, frc, rot, rot_spd, scl, grw, Color.Lerp(clr_1, clr_2, Random.Range(0.0f, 1.0f)), a);
                next_particle = (next_particle+1) % MAX_PARTICLES;
            }
        }

        /// <summary>
        /// Advances each live particle by one frame. Alpha drops by FRAMETIME_ACTUAL times decay,
        /// while speed, position, scale and rotation step by FRAMETIME_RATIO.
        /// </summary>
        public void Update () {
            for (int i = 0; i < MAX_PARTICLES; i++) {
                if (particle[i].alive) {
                    particle[i].alpha -= RGame.FRAMETIME_ACTUAL * particle[i].decay;
                    // The colour's alpha follows alpha once alpha falls below 1. Above that, the
                    // colour alpha set at creation is kept.
                    if (particle[i].alpha < 1.0f) {
                        particle[i].color.a = Mathf.Min(1.0f, 1.0f - (1.0f - particle[i].alpha));
                    }
                    // Friction has a constant part and a part proportional to speed. With friction
                    // 0.005, speed 10 and a ratio of 1, speed drops by 0.005+0.05 = 0.055 to
                    // 9.945, and the clamp stops it from going negative.
                    particle[i].speed = Mathf.Max(particle[i].speed - (particle[i].friction + particle[i].friction*particle[i].speed)*RGame.FRAMETIME_RATIO, 0);
                    particle[i].position.x += particle[i].direction.x * particle[i].speed * RGame.FRAMETIME_RATIO;
                    particle[i].position.y += particle[i].direction.y * particle[i].speed * RGame.FRAMETIME_RATIO;
                    particle[i].scale.x += particle[i].growth.x * RGame.FRAMETIME_RATIO;
                    particle[i].scale.y += particle[i].growth.y * RGame.FRAMETIME_RATIO;
                    // Rotation changes only when rot_speed is nonzero, and wraps at
                    // RGlobal.DEGREES_360.
                    if (particle[i].rot_speed != 0) particle[i].rotation = (particle[i].rotation + particle[i].rot_speed*RGame.FRAMETIME_RATIO) % RGlobal.DEGREES_360;
                    // The death check runs after the step, so a particle is removed in the frame
                    // its alpha or either scale axis goes below zero. Values of exactly zero
                    // survive.
                    if (particle[i].alpha < 0 || particle[i].scale.x < 0 || particle[i].scale.y < 0) particle[i].Destroy();
                }
            }
        }

        public void DestroyAll () {
            // Only the alive flags are cleared, and the other fields stay until Create overwrites
            // them.
            for (int i = 0; i < MAX_PARTICLES; i++) particle[i].alive = false;
            next_particle = 0;
        }
    }

    /// <summary>
    /// Plain data for one particle. Create sets every field and marks the particle alive, and
    /// Destroy only clears alive.
    /// </summary>
    public struct ParticleStruct {
        public int tex_index;
        public Vector2 position;
        public Vector2 direction;
        public float speed;
        public float friction;
        public float decay;
        public Vector2 growth;
        public float alpha;
        public Color color;
        public Vector2 scale;
        public float rotation;
        public float rot_speed;
        public bool alive;

        public void Initialize () {
            alive = false;
        }

        public void Create (int tx, Vector2 pos, Vector2 dir, float spd, float dcy, float frc, float rot, float rot_spd, Vector2 scl, Vector2 grw, Color clr, float a) {
            tex_index = tx;
            position = pos;
            alpha = a;
            color = clr;
            decay = dcy;
            speed = spd;
            friction = frc;
            direction = dir;
            rotation = rot;
            rot_speed = rot_spd;
            scale.x = scl.x;
            scale.y = scl.y;
            growth.x = grw.x;
            growth.y = grw.y;
            alive = true;
        }

        public void Destroy () {
            alive = false;
        }
    }

}
