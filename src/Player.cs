/*
 * Drives one player ship in a twin-stick shooter. Create wipes upgrades and calls Respawn, which
 * resets per-life state while keeping upgrades, the selected weapon and the ultra meter. Each
 * Update first fades the ship in; once alpha reaches 1 it counts down refire_delay, refreshes
 * speed limits, reads the controller, runs bomb bursts, then collides and moves. ProcessInput
 * chooses the aim and calls MaybeFire for normal shots, or FireUltraAttack while charge is held
 * and ultra_meter is above zero. weapon_upgrade holds six slots indexed by (int)WeaponType, where
 * -1 means not owned and 0 to 2 is the level; the firing, switching and upgrade methods all read
 * it.
 */
using System;
using System.Linq;

using UnityEngine;
using Random = UnityEngine.Random;

namespace Ralvelia
{
    /// <summary>
    /// One player's ship: colours, movement tuning, armor, weapon ownership and levels, and the
    /// timers for firing, invulnerability and bomb bursts. Position, movement, speed and rotation
    /// come from EntityBase.
    /// </summary>
    public class Player : EntityBase
    {
        /// <summary>
        /// Zero gives the C_blue1 body with C_blue2 weapon colours, and any other value swaps them.
        /// It also offsets the AlternatingBool channels (6 + player_num and 8 + player_num), so
        /// each player flickers on its own channel.
        /// </summary>
        public int player_num;
        /// <summary>
        /// Fade-in level from 0 to 1. While it is below 1, Update only draws spawn streaks, so
        /// input, firing and motion wait until the ship is fully visible.
        /// </summary>
        public float alpha;
        public Color color;
        public Color weapon_color;
        public Color weapon_color2;
        public Color weapon_color3;
        public Color old_color;
        public Color old_weapon_color;
        public Color old_weapon_color2;
        public Color old_weapon_color3;
        /// <summary>
        /// Draw scale, which Respawn sets to 0.42 on both axes.
        /// </summary>
        public Vector2 scale;
        /// <summary>
        /// Update rebuilds tex_index1 and tex_index2 from armor on every call, so the values
        /// Respawn sets only last until the first Update.
        /// </summary>
        public int tex_index1;
        public int tex_index2;
        /// <summary>
        /// Ultra meter drain rates, indexed by charge_upgrade (0 to 2). ProcessInput subtracts rate
        /// × RGame.FRAMETIME_ACTUAL per charged step. At level 0 a meter of 1 lasts about 1 / 0.45
        /// ≈ 2.2 units of FRAMETIME_ACTUAL, and at level 2 about 3.3.
        /// </summary>
        public float[] ultra_drain = { 0.45f, 0.37f, 0.3f };
        /// <summary>
        /// Brightness pulse from 0 to 1, set to 1 by a weapon switch or a heal. Update lowers it by
        /// 0.025 per call, so it clears in 40 calls. It lerps the trail colour toward white.
        /// </summary>
        public float weapon_flash;
        /// <summary>
        /// rotation2, rotation3 and rotation4 spin at different fixed rates in Update and wrap at
        /// DEGREES_360.
        /// </summary>
        public float rotation2;
        public float rotation3;
        public float rotation4;

        /// <summary>
        /// Hit points, capped at 3 + armor_upgrade. They also set size (12 + 3 × armor) and the two
        /// texture indices on every Update.
        /// </summary>
        public int armor;
        /// <summary>
        /// Invulnerability timer. ApplyDamage only hurts when it is below 0.001, and Update counts
        /// it down and clamps it at 0.
        /// </summary>
        public float damage_recovery;
        /// <summary>
        /// Steps left before MaybeFire may shoot. Any value of 0 or less counts as ready, so the
        /// double decrement from the rapid-fire cheat can leave -1 without harm.
        /// </summary>
        public int refire_delay;
        public WeaponType weapon;
        /// <summary>
        /// Count of owned weapon slots (entries of 0 or more), rebuilt by UpdateWeaponCount.
        /// </summary>
        public int weapon_count;
        /// <summary>
        /// Six entries indexed by (int)WeaponType: -1 means not owned, 0 to 2 is the weapon level.
        /// MaybeFire switches on this level, so a value outside 0 to 2 fires nothing.
        /// </summary>
        public int[] weapon_upgrade;
        public int weapon_switch;
        public int weapon_powerup;
        /// <summary>
        /// Flipped at the end of every FireUltraAttack call. Several weapons fire extra shots,
        /// different shots, or play sound only on the calls where it is true.
        /// </summary>
        public bool alternate_ultrafire = true;
        /// <summary>
        /// Chooses which side the next level-0 Lancer lance comes from. MaybeFire flips it on each
        /// such shot, and Respawn clears it.
        /// </summary>
        public bool alternating;
        /// <summary>
        /// charge_time divided by charge_full is the 0-to-1 fill that ChargeEffects uses to grow
        /// its particles. charge_full comes from charge_upgrade: 2.9, 2.1 or 1.6.
        /// </summary>
        public float charge_time;
        public float charge_full;
        /// <summary>
        /// The three upgrade levels each run from 0 to 2. UpgradeCharge, UpgradeSpeed and
        /// UpgradeArmor refuse to go past 2, and Create resets all three to 0.
        /// </summary>
        public int charge_upgrade;
        public int speed_upgrade;
        public int armor_upgrade;
        public int hunter_burst;
        public int vulcan_burst;
        public int reflex_burst;
        public int lancer_burst;
        public int spread_burst;
        public int lancer_start;
        /// <summary>
        /// Countdown set to 500 by SpawnBomb. MaybeFireBurst fires one swarm shot on each even
        /// value, so a full burst gives 250 shots.
        /// </summary>
        public int swarm_burst;
        public int weapon_display;
        public int indicator;
        /// <summary>
        /// Fixed world point that swarm shots and particles come from. It does not follow the ship.
        /// </summary>
        public Vector2 swarm_loc;
        /// <summary>
        /// Countdown set to 700 by SpawnBomb. MaybeFireBurst swirls enemies around vortex_loc on
        /// every step until it reaches 0.
        /// </summary>
        public int vortex_burst;
        public Vector2 vortex_loc;
        /// <summary>
        /// Multiplier on stick input before AddMotion. UpdateSpeed rewrites it on every
        /// full-visibility Update from the cheat flag or speed_upgrade.
        /// </summary>
        public float acceleration;
        public float move_dir;
        public float vibr_left;
        public float vibr_right;
        public float swirl;
        public bool spew_stars;
        /// <summary>
        /// Multiplier applied to max_speed at the end of UpdateSpeed. The table value is rebuilt
        /// first on each call, so the reduction never compounds. Respawn resets it to 1.
        /// </summary>
        public float speed_reduction;
        /// <summary>
        /// Ultra fire fuel. While charge is held and it is above 0, ultra attacks replace normal
        /// fire, and the meter drains toward 0. Create zeroes it; Respawn leaves it alone.
        /// </summary>
        public float ultra_meter;
        /// <summary>
        /// Copy of ultra_meter taken on the first step of a charge hold.
        /// </summary>
        public float ultra_meter_start;
        /// <summary>
        /// Last manual aim direction, normalized. When the fire stick is idle, an enemy exists and
        /// opt_auto_aim is 1, shots keep going this way.
        /// </summary>
        public Vector2 old_rot_vec;
        /// <summary>
        /// Step counter shared by the Impulse ultra (wrapped to 0–35) and the Reflex ultra (only
        /// ever incremented).
        /// </summary>
        public int ultrafire_cycle;
        public bool ultrafire_reverse;
        /// <summary>
        /// Set to true on each FireUltraAttack call.
        /// </summary>
        public bool ultrafire_active;

        /// <summary>
        /// Starts dead so nothing updates before Create or Respawn. The new weapon_upgrade array
        /// holds six zeros, meaning every slot counts as owned at level 0 until Create marks them
        /// -1.
        /// </summary>
        public Player(RGame g)
        {
            game = g;
            alive = false;
            weapon_count = 1;
            weapon_upgrade = new int[6];
        }

        /// <summary>
        /// Full reset for a new game. The upgrades are cleared first, leaving only Vulcan owned at
        /// level 0, so that Respawn, which reads armor_upgrade and charge_upgrade, sets full armor
        /// and the charge time for no upgrades.
        /// </summary>
        public void Create(Vector2 p, int p_num)
        {
            for (int i = 0; i < 6; i++)
                this.weapon_upgrade[i] = -1;

            this.weapon_upgrade[0] = 0;
            this.weapon = WeaponType.WT_VULCAN;

            this.charge_upgrade = 0;
            this.speed_upgrade = 0;
            this.armor_upgrade = 0;

            this.ultra_meter = 0f;

            // Respawn reads the upgrade fields set just above, so those must be written before
            // this call.
            Respawn(p, p_num);
            // Recount after the slot reset; with only slot 0 owned, weapon_count becomes 1.
            UpdateWeaponCount();
        }

        /// <summary>
        /// Per-life reset. It keeps weapon, weapon_upgrade, the three upgrade levels and
        /// ultra_meter, so a respawn doesn't lose progress.
        /// </summary>
        public void Respawn(Vector2 p, int p_num)
        {
            player_num = p_num;
            position = p;

            // On waves whose number divides by 8 (0, 8, 16…), the ship appears 150 units further
            // along +y than p.
            if (game.wave_num % 8 == 0)
            {
                position += (Vector2.up * 150f);
            }
            
            // Restarting the fade means Update skips input and movement until alpha climbs back to
            // 1.
            alpha = 0;

            // This palette is the same as in UpdatePlayerColor; a change here must be made there
            // too.
            if (player_num == 0)
            {
                color = game.C_blue1;
                weapon_color = game.C_blue2;
                weapon_color2 = Color.Lerp(game.C_blue1, game.C_blue2, 0.33f);
                weapon_color3 = Color.Lerp(game.C_blue1, game.C_blue2, 0.66f);
            }
            else
            {
                color = game.C_blue2;
                weapon_color = game.C_blue1;
                weapon_color2 = Color.Lerp(game.C_blue1, game.C_blue2, 0.66f);
                weapon_color3 = Color.Lerp(game.C_blue1, game.C_blue2, 0.33f);
            }

            // These match armor 3 under Update's formula (25 + 3 − 1 and 30 + 3 − 1), and Update
            // overwrites them from the real armor.
            tex_index1 = 27;
            tex_index2 = 32;
            
            scale.x = 0.42f;
            scale.y = 0.42f;

            direction = Vector2.zero;
            movement = Vector2.zero;
            speed = 0f;
            // UpdateSpeed overwrites friction.x, friction.y, max_speed and acceleration on the
            // first full-visibility Update; friction.z is only set here.
            friction.x = 0.15f;
            friction.y = 0.05f;
            friction.z = 0.002f;
            max_speed = 11f;
            acceleration = 0.7f;
            // Update replaces this with 12 + 3 × armor, which is 21 at armor 3.
            size = 18f;
            rotation = 0f;
            rotation2 = rotation3 = rotation4 = 0f;
            move_dir = 0;
            refire_delay = 0;
            armor = 3 + armor_upgrade;
            // The fade-in takes 2 units of FRAMETIME_ACTUAL (1 / 0.5), and this timer falls by 1
            // per unit over the same time. That leaves about 0.5 of invulnerability once the ship
            // becomes controllable.
            damage_recovery = 2.5f;
            alternating = false;
            charge_time = 0f;
            // The charge time follows the kept charge upgrade, as UpgradeCharge sets it.
            charge_full = charge_upgrade == 2 ? 1.6f : (charge_upgrade == 1 ? 2.1f : 2.9f);
            weapon_flash = 0f;
            hunter_burst = 0;
            vulcan_burst = 0;
            reflex_burst = 0;
            lancer_burst = 0;
            spread_burst = 0;
            lancer_start = 0;
            swarm_burst = 0;
            vortex_burst = 0;
            swirl = 0f;
            speed_reduction = 1f;
            spew_stars = false;
            // Set last, after every field is ready, so that the ship counts as alive only in a
            // fully reset state.
            alive = true;
        }

        /// <summary>
        /// Marks the ship dead and spends the effects. Particle counts grow with
        /// UnityManager.iparticle; at 0 there are 100 dots and 4 shards, and each step up adds 25
        /// dots and 2 shards.
        /// </summary>
        public void Destroy()
        {
            alive = false;

            game.pm_back.CreateParticles(PT.WHITE_DOT, position, 100 + (UnityManager.iparticle * 25), 8f, 12f, 0.07f, 0.07f, 0.1f, -0.002f, color, weapon_color);
            game.pm_back.CreateParticles(PT.ANARRAY, position, 4 + ((UnityManager.iparticle * 2)), 0.10f, 0.15f, 0.05f, 0.10f, 5.0f, 6.5f, color, weapon_color, 2f, 3.5f);
            
            game.audio.PlayCue(CT.EXPLODE, 1f, 0f);
            // Sets a game-wide flag for the game to respond to the death, alongside the explosion
            // cue.
            game.audio_death = true;
            game.achievements.AchieveAdd((int)AchieveType.DIE_X_TIMES);
        }

        /// <summary>
        /// Advances the ship one step. While fading it only draws spawn streaks. Once alpha is 1 it
        /// runs refire countdown → UpdateSpeed → ProcessInput → MaybeFireBurst → CollideWithBorders
        /// → UpdateMotionComplex; the sizing, invulnerability and spin code at the end runs in both
        /// phases.
        /// </summary>
        public void Update()
        {
            // Are we still fading in?

            if (alpha < 1f)
            {
                // Fades in by 0.5 × FRAMETIME_ACTUAL per call, clamped so alpha lands on exactly 1
                // and the else branch takes over on the next call.
                alpha = Mathf.Min(1f, alpha + 0.5f * RGame.FRAMETIME_ACTUAL);

                // Each player's AlternatingBool channel picks between two spawn-streak styles: a
                // mixed weapon_color2/weapon_color3 streak spinning one way, or a weapon_color
                // streak spinning the other.
                if (game.AlternatingBool(6 + player_num))
                {
                    game.pm_back.CreateParticles(PT.STREAK_PLAYER, position, 1,
                            direction, 0, -2, 0, Random.Range(0f, RGlobal.DEGREES_360), 0.02f, Vector2.one * 1.5f,
                            Vector2.one * -0.03f, game.RandomBool() ? weapon_color2 : weapon_color3, 0.1f);
                }
                else
                {
                    game.pm_back.CreateParticles(PT.STREAK_PLAYER, position, 1,
                        direction, 0, -2, 0, Random.Range(0f, RGlobal.DEGREES_360), -0.02f, Vector2.one * 1.5f,
                        Vector2.one * -0.03f, weapon_color, 0.1f);
                }

                // Fires the arrival burst on any fading step that leaves alpha above 0.995.
                // Usually that is only the final step, but if one step stops between 0.995 and 1
                // the burst plays again on the next step.
                if (alpha > 0.995f)
                {
                    game.pm_back.CreateParticles(PT.ANARRAY, position, 4 + ((UnityManager.iparticle * 2)), 0.07f, 0.1f, 0.05f, 0.08f, 5.0f, 6.5f, color, weapon_color, 2.5f, 3f);
                } // Are we fully visible?
            } 
            else
            {
                // The refire countdown only runs once the ship is controllable, so a shot timer
                // left over from before a respawn waits out the fade.
                if (refire_delay > 0)
                {
                    refire_delay--;

                    if (game.cheat_rapid_fire)
                    {
                        refire_delay--;
                    }
                }
                // UpdateSpeed runs before ProcessInput so the acceleration it uses matches the
                // current upgrades and cheat. Movement is applied only after input and bursts have
                // run.
                UpdateSpeed();
                ProcessInput();
                MaybeFireBurst();
                CollideWithBorders();
                UpdateMotionComplex();

                // Trail size grows with speed and is capped: speed 5 gives 0.1 + 0.1 = 0.2, and
                // any speed of 10 or more gives the maximum of 0.3.
                float mag = 0.1f + Mathf.Min(speed * 0.02f, 0.2f);
                Color pcol = Color.Lerp(weapon_color, game.C_white, weapon_flash);

                // Trail density follows UnityManager.iparticle: above 1 it spawns every call, at 1
                // only when frame_counter_2 is 1, and at 0 not at all.
                if (UnityManager.iparticle > 1 || (UnityManager.iparticle > 0 && (game.frame_counter_2 == 1)))
                {
                    game.pm_back.CreateParticles(PT.STREAK_TRAIL, position, 1,
                        direction, speed * 0.25f, 0.5f, 0.01f, 0f, 0f, Vector2.one * 0.35f,
                        Vector2.one * -0.004f, pcol, mag);
                }
            } // Are we fully visible?

            // Set armor-dependant graphics

            size = 12f + (this.armor * 3f);
            // Armor picks the sprite: armor 3 gives indices 27 and 32, armor 1 gives 25 and 30,
            // and armor 5 (two armor upgrades) gives 29 and 34.
            tex_index1 = 25 + this.armor - 1;
            tex_index2 = 30 + this.armor - 1;

            // While invulnerable, the timer runs down by FRAMETIME_ACTUAL and shield particles
            // flicker on this player's alternating channel, spawning on every call when iparticle
            // is above 1 and otherwise only when frame_counter_3 is 1.
            if (damage_recovery > 0)
            {
                damage_recovery -= RGame.FRAMETIME_ACTUAL;

                if (game.AlternatingBool(8 + player_num))
                {
                    // Do the shield damage particles
                    if (UnityManager.iparticle > 1 || game.frame_counter_3 == 1)
                    {
                        game.pm_back.CreateParticles(PT.ANARRAY, position, 1,
                            direction, speed * 0.75f, 3f, 0f, 0f, 0f,
                            Vector2.one * 0.20f, Vector2.one * Random.Range(0.010f, 0.015f),
                            Color.Lerp(game.RandomBool() ? weapon_color2 : weapon_color3, color,
                            Random.Range(0f, 1f)), 1.5f);
                    }
                }
            }
            else
            {
                // Clamps overshoot to exactly 0 so ApplyDamage's below-0.001 test passes cleanly.
                this.damage_recovery = 0f;
            }

            // Linear decay: a flash of 1 lasts 40 Update calls.
            weapon_flash = Mathf.Max(weapon_flash - 0.025f, 0f);

            // C# % keeps the sign of the left side, so rotation3, which decreases, stays between
            // −DEGREES_360 and 0.
            rotation2 = (rotation2 + 0.02f) % RGlobal.DEGREES_360;
            rotation3 = (rotation3 - 0.018f) % RGlobal.DEGREES_360;
            rotation4 = (rotation4 + 0.011f) % RGlobal.DEGREES_360;
        }

        /// <summary>
        /// Handles one hit. When the timer has run out and the invulnerability cheat is off, it
        /// removes one armor, restarts invulnerability, and either destroys the ship or plays the
        /// hurt effects. Otherwise it only shows a small spark burst.
        /// </summary>
        public void ApplyDamage()
        {
            // Can we be hurt?
            if (damage_recovery < 0.001f && !game.cheat_invulnerable)
            {
                // This was called from a collision... do the crash thing

                game.pm_back.CreateParticles(PT.WHITE_DOT, position, 80 + (UnityManager.iparticle * 30), 6f, 9f, 0.07f, 0.07f, 0.1f, -0.0025f, color, weapon_color);
                // Crash debris is spent before armor changes, so it appears on both surviving and
                // fatal hits.
                game.pm_back.CreateParticles(PT.ANARRAY, position, 6 + ((UnityManager.iparticle * 1)), 0.05f, 0.10f, 0.05f, 0.10f, 5.0f, 6.5f, color, weapon_color, 2.50f, 3.0f);
                
                armor--;

                // Invulnerability length scales with the per-difficulty table: a d_inv_period
                // entry of 1 gives 3, and 0.5 gives 1.5.
                damage_recovery = 3f * game.d_inv_period[game.difficulty];

                // A hit that takes armor from 1 to 0 is fatal; Destroy then clears alive.
                if (armor <= 0)
                {
                    // Max keeps a stronger death_filter value that is already running, and raises
                    // a weaker one to 1.4. A surviving hit uses 0.6 the same way.
                    game.death_filter = Mathf.Max(1.4f, game.death_filter);
                    game.bg_fill_flash = 1f;

                    Destroy();
                }
                else
                {
                    // A surviving hit adds 0.5 to the background flash, capped at 1, rather than
                    // setting it to full as a death does.
                    game.bg_fill_flash = Mathf.Min(1f, game.bg_fill_flash + 0.5f);

                    game.audio.PlayCuePos(CT.PLYRHIT, position, 1f, -0.1f);
                    game.audio.PlayCuePos(CT.PLYRHIT, position, 1f, 0.2f);
                    
                    game.death_filter = Mathf.Max(0.6f, game.death_filter);
                    game.audio_damaged = true;

                    // On a surviving hit the ship also creates an explosion at its position in its
                    // own colour.
                    game.CreateExplosion(position, 400f, 25f, 1000f, 2f, color);
                }
            }
            else
            {
                // Just have a nice flourish
                game.pm_back.CreateParticles(PT.WHITE_DOT, position, 10 + (UnityManager.iparticle * 5), 5, 8f, 0.05f, 0.05f, 0.1f, -0.0025f, color, weapon_color);
            }
        }

        /// <summary>
        /// Rebuilds movement limits from a fixed table: the super-speed cheat wins over all else,
        /// otherwise speed_upgrade 0, 1 or 2 picks a row. A level outside 0 to 2 leaves the
        /// previous values in place.
        /// </summary>
        public void UpdateSpeed()
        {
            if (game.cheat_super_speed)
            {
                friction.x = 0.32f;
                friction.y = 0.09f;
                max_speed = 16f;
                acceleration = 1.7f;
            }
            else if (speed_upgrade == 0)
            {
                friction.x = 0.15f;
                friction.y = 0.05f;
                max_speed = 11f;
                acceleration = 0.7f;
            }
            else if (speed_upgrade == 1)
            {
                friction.x = 0.175f;
                friction.y = 0.06f;
                max_speed = 12.75f;
                acceleration = 0.925f;
            }
            else if (speed_upgrade == 2)
            {
                friction.x = 0.20f;
                friction.y = 0.07f;
                max_speed = 14.5f;
                acceleration = 1.15f;
            }

            // Reduction is applied after the table, e.g. speed_upgrade 1 with speed_reduction 0.5
            // gives 12.75 × 0.5 = 6.375.
            max_speed *= speed_reduction;
        }

        /// <summary>
        /// Restores one armor point up to the cap. For example, armor 2 with no upgrade becomes 3,
        /// and armor 3 stays 3. It also grants fresh invulnerability and plays the heal effects.
        /// </summary>
        public void Heal()
        {
            armor = Mathf.Min(armor + 1, 3 + armor_upgrade);

            damage_recovery = 3f * game.d_inv_period[game.difficulty];

            Vector2 dir = Vector2.zero;

            // One hundred particles start on a ring of radius 250 around the ship and are sent
            // inward along −dir.
            for (int i=0; i<100; i++)
            {
                dir = game.RandomUnitVector();
                game.pm_back.CreateParticles(PT.WHITE_DOT, position + (dir * 250f), 1,
                    -dir, 8f, 1f, 0.02f, 0f, 0f,
                    Vector2.zero, Vector2.one * 0.004f,  color, weapon_color, 1f);
            }

            weapon_flash = 1.0f;
            game.bg_fill_flash = Mathf.Min(1f, game.bg_fill_flash + 0.5f);
            game.audio.PlayCue(CT.HEALTH);
        }

        /// <summary>
        /// Same as Heal, except armor goes straight to the full 3 + armor_upgrade instead of
        /// gaining one point.
        /// </summary>
        public void HealPlayer()
        {
            armor = 3 + armor_upgrade;

            damage_recovery = 3f * game.d_inv_period[game.difficulty];

            Vector2 dir = Vector2.zero;
            for (int i = 0; i < 100; i++)
            {
                dir = game.RandomUnitVector();
                game.pm_back.CreateParticles(PT.WHITE_DOT, position + (dir * 250f), 1,
                    -dir, 8f, 1f, 0.02f, 0f, 0f,
                    Vector2.zero, Vector2.one * 0.004f, color, weapon_color, 1f);
            }

            this.weapon_flash = 1.0f;
            game.bg_fill_flash = Mathf.Min(1f, game.bg_fill_flash + 0.5f);
            game.audio.PlayCue(CT.HEALTH);
        }

        /// <summary>
        /// Turns controller state into aim, firing, movement, weapon switching and pause. The fire
        /// stick is negated first. An idle fire stick hands aiming to the auto-aim setting, and a
        /// held charge button turns this step into an ultra attack or plain fire.
        /// </summary>
        public void ProcessInput()
        {
            Vector2 move = game.controller.stick_move;
            Vector2 fire = game.controller.stick_fire;
            bool fire_straight = false;

            // Both fire-stick axes are inverted before any use, including the value saved in
            // old_rot_vec.
            fire.x = fire.x * -1f;
            fire.y = fire.y * -1f;
            

            Vector2 closest = Vector2.zero;
            // With no fire input the ship may still turn. FindClosestEnemyVec2 returns
            // Vector2.zero when it finds nothing, and that is how "no enemy" is detected.
            if (fire == Vector2.zero)
            {
                // Find the closest enemy
                closest = game.enemy_manager.FindClosestEnemyVec2(this.position);

                if (closest != Vector2.zero)
                {
                    // Mode 2 and up turns gradually toward the enemy, using per-difficulty turn
                    // cap and rate scaled by FRAMETIME_RATIO. The shot then follows the new
                    // rotation rather than the exact enemy direction.
                    if (game.opt_auto_aim >= 2)
                    {
                        float cap = game.d_aim_cap[game.difficulty];
                        float accel = game.d_aim_acc[game.difficulty];
                        cap *= RGame.FRAMETIME_RATIO;
                        accel *= RGame.FRAMETIME_RATIO;
                        SmoothTurnTowardsDirection(cap, accel, closest);

                        // Because fire is now non-zero, the magnitude test below passes and
                        // MaybeFire runs without stick input.
                        fire = game.AngleToVector(rotation);
                    }
                    else if (game.opt_auto_aim == 1)
                    {
                        fire = old_rot_vec; // just shoot in the old direction
                    }
                }
                else
                {
                    // Look to aim forward
                    if (move != Vector2.zero)
                    {
                        // Forward is the opposite direction of the movement control
                        if (game.opt_auto_aim >= 2)
                        {
                            // With no enemy, mode 2 and up slowly turns toward −move with a fixed
                            // cap of 0.6 and rate of 0.1, both scaled by FRAMETIME_RATIO.
                            SmoothTurnTowardsDirection(0.6f * RGame.FRAMETIME_RATIO, 0.1f * RGame.FRAMETIME_RATIO, -move);
                            fire = game.AngleToVector(rotation);
                        }
                    }

                    // Still fire straight
                    fire_straight = true;
                }
            }
            else
            {
                // fire is non-zero here, so normalizing cannot divide by zero.
                this.old_rot_vec = fire.normalized;
            }

            // Is the player charging?
            if (game.controller.button_charge > 0)
            {
                if (ultra_meter > 0f)
                {
                    // button_charge equal to 1 is treated as the first step of a hold. That step
                    // records the meter, counts toward the achievement and plays two charge cues
                    // whose pitch offset rises with the meter.
                    if (game.controller.button_charge == 1)
                    {
                        this.ultra_meter_start = this.ultra_meter;
                        game.achievements.AchieveAdd((int)AchieveType.USE_ULTRAFIRE_X_TIMES);

                        game.audio.PlayCuePos(CT.CHARGE, position, 1f, ultra_meter * 0.2f);
                        game.audio.PlayCuePos(CT.CHARGE, position, 0.8f, 0.25f + ultra_meter * 0.25f);
                    }

                    // Input is zeroed while the ultra attack runs, so AddMotion adds no thrust and
                    // the ship only coasts.
                    move = Vector2.zero;
                    FireUltraAttack(this.ultra_meter);

                    // Drain example: at charge_upgrade 0 with a FRAMETIME_ACTUAL of 0.016, the
                    // meter drops by 0.0072 per step. Max stops it at 0, which ends ultra fire on
                    // the next step.
                    this.ultra_meter = Mathf.Max(0f, ultra_meter - (RGame.FRAMETIME_ACTUAL * ultra_drain[this.charge_upgrade]));
                }
                else
                {
                    // With the meter empty, holding charge acts as a plain fire button in the
                    // current facing.
                    MaybeFire();
                }
            }
            else
            {
                // Only normalize if beyond unit range
                if (move.sqrMagnitude > 1f)
                {
                    move.Normalize();
                }
            }

            this.AddMotion(move * this.acceleration);

            // A fire stick below 0.25 is a dead zone unless touch button 1 is held. Auto-aimed
            // steps pass because fire was set from rotation above.
            if (fire.magnitude > 0.25f || game.controller.touch_button[1].frames > 0)
            {
                if (!fire_straight)
                {
                    // Rotation snaps straight to the stick only when the player aims by hand. When
                    // an enemy was found, rotation came from SmoothTurnTowardsDirection, or stayed
                    // unchanged in mode 1.
                    if (closest == Vector2.zero && fire != Vector2.zero)
                    {
                        rotation = game.VectorToAngle(fire);
                    }

                    // While charge is held, firing was already handled above, so this avoids a
                    // second call in the same step.
                    if (game.controller.button_charge == 0)
                    {
                        MaybeFire();
                    }
                }
            }

            // Both switch buttons act only when their value is 1, so holding one does not keep
            // cycling weapons.
            if (game.controller.button_weapon_next == 1)
            {
                UnityEngine.Debug.Log("Switched weapon: " + game.controller.stick_move.ToString());
                this.SwitchWeapon(true);
            }
            
            if (game.controller.button_weapon_prev == 1)
            {
                UnityEngine.Debug.Log("Switched weapon previous: " + game.controller.stick_move.ToString());
                this.SwitchWeapon(false);
            }

            // Are we pausing the game?
            if (game.controller.button_pause == 1 && !game.disable_pause_button)
            {
                game.audio.PlayCue(CT.MENU_SELECT);
                game.MakeGamePause();
            }

            // Debug-only keys: N destroys every enemy and marks spawning finished, and X fades the
            // music out.
            if (game.draw_debug)
            {
                if (Input.GetKeyDown(KeyCode.N))
                {
                    game.enemy_manager.DestroyAll();
                    game.spawn_manager.finished = true;
                }

                if (Input.GetKeyDown(KeyCode.X))
                {
                    game.MusicFadeOut(0.25f);
                }
            }
        }

        /// <summary>
        /// Proportional turn: it takes accel × AngleDiff(target, rotation), limits it to ±cap and
        /// subtracts it from rotation. For example, a difference of 1.0 with accel 0.1 and cap 0.6
        /// turns 0.1 this step. The result is wrapped with %, so it can be negative.
        /// </summary>
        public void SmoothTurnTowardsDirection(float cap, float accel, Vector2 dir)
        {
            float angle = game.VectorToAngle(dir);
            // Turn away from the direction given
            float turn = game.AngleDiff(angle, rotation);

            turn = accel * turn;

            if (turn < -cap)
            {
                turn = -cap;
            }
            else if (turn > cap)
            {
                turn = cap;
            }

            rotation = (rotation - turn) % RGlobal.DEGREES_360;
        }

        /// <summary>
        /// Same proportional turn as SmoothTurnTowardsDirection, but the target angle is rotated by
        /// π, so it heads for the opposite direction of dir.
        /// </summary>
        public void SmoothTurnTowardsDirection2(float cap, float accel, Vector2 dir)
        {
            float angle = game.VectorToAngle(dir) + Mathf.PI;
            // Turn away from the direction given
            float turn = game.AngleDiff(angle, rotation);

            turn = accel * turn;

            if (turn < -cap)
            {
                turn = -cap;
            }
            else if (turn > cap)
            {
                turn = cap;
            }

            rotation = (rotation - turn) % RGlobal.DEGREES_360;
        }

        /// <summary>
        /// Only raises the flag; Respawn lowers it.
        /// </summary>
        public void SpewStars()
        {
            spew_stars = true;
        }

        /// <summary>
        /// Starts a bomb at a fixed point. Calling it again during a burst of the same kind
        /// restarts the countdown and moves the location, and the other kind keeps running.
        /// </summary>
        public void SpawnBomb(bool vortex, Vector2 pos)
        {
            if (!vortex)
            {
                swarm_burst = 500;
                swarm_loc = pos;
            }
            else
            {
                vortex_burst = 700;
                vortex_loc = pos;
            }
        }

        /// <summary>
        /// Walks forward from the current weapon to the first owned slot, without wrapping. There
        /// must be an owned slot at or after the current index, or the index runs past the
        /// six-entry array.
        /// </summary>
        public void SelectFirstWeapon()
        {
            bool found = false;

            while (!found)
            {
                if (this.weapon_upgrade[(int)weapon] >= 0)
                {
                    found = true;
                }
                else
                {
                    weapon = (WeaponType)((int)weapon + 1);
                }
            }
        }

        /// <summary>
        /// Steps through the six slots in either direction until an owned one is found; +5 mod 6 is
        /// one step back, so slot 0 goes left to slot 5. When only the current slot is owned, the
        /// loop comes back to it after six steps. At least one owned slot is needed or the loop
        /// never ends.
        /// </summary>
        public void SwitchWeapon(bool right)
        {
            bool found = false;

            WeaponType old = weapon;
            while (!found)
            {
                if (right)
                {
                    weapon = (WeaponType)(((int)weapon + 1) % 6);
                }
                else
                {
                    weapon = (WeaponType)(((int)weapon + 5) % 6);
                }

                if (this.weapon_upgrade[(int)weapon] >= 0)
                {
                    found = true;
                }
            }

            // Any landing on a weapon other than Vulcan marks the weapon-switch tutorial step as
            // done.
            if (weapon != WeaponType.WT_VULCAN)
            {
                game.tutorial_switched_weapons = true;
            }
            
            // A real change plays the switch cue at 0.7. Landing back on the same weapon plays it
            // at 0.5 with a −0.2 offset.
            if (weapon != old)
            {
                game.audio.PlayCue(CT.NEWGUN, 0.7f);
            }
            else
            {
                game.audio.PlayCue(CT.NEWGUN, 0.5f, -0.2f);
            }

            UpdatePlayerColor();
            // Every switch attempt resets the kill streak, even one that lands back on the same
            // weapon.
            game.kills_in_a_row = 0;
        }

        /// <summary>
        /// Resets the palette (which depends only on player_num) and starts a full weapon_flash
        /// pulse.
        /// </summary>
        public void UpdatePlayerColor()
        {
            weapon_flash = 1.0f;

            if (player_num == 0)
            {
                color = game.C_blue1;
                weapon_color = game.C_blue2;
                weapon_color2 = Color.Lerp(game.C_blue1, game.C_blue2, 0.33f);
                weapon_color3 = Color.Lerp(game.C_blue1, game.C_blue2, 0.66f);
            }
            else
            {
                color = game.C_blue2;
                weapon_color = game.C_blue1;
                weapon_color2 = Color.Lerp(game.C_blue1, game.C_blue2, 0.66f);
                weapon_color3 = Color.Lerp(game.C_blue1, game.C_blue2, 0.33f);
            }
        }

        /// <summary>
        /// One swirl particle per call, 7 units from the ship, orbiting as swirl falls by 0.1 per
        /// call. Its growth rate rises with fill chp: at 0 it lies between 0.010 and 0.020, and
        /// when full between 0.030 and 0.040. charge_full is never zero, so the division always has
        /// a non-zero divisor.
        /// </summary>
        public void ChargeEffects()
        {
            float chp = charge_time / charge_full;

            swirl = (swirl - 0.1f) % RGlobal.DEGREES_360;
            Vector2 cpos = game.AngleToVector(swirl);

            game.pm_back.CreateParticles(PT.STREAK, position + cpos * 7f, 1,
                direction, speed * 0.5f, 2.5f, 0f, Random.Range(0f, RGlobal.DEGREES_360), Random.Range(-0.07f, -0.03f),
                Vector2.one * 0.10f, Vector2.one * Random.Range(0.010f + chp * 0.020f, 0.020f + chp * 0.020f),
                Color.Lerp(game.RandomBool() ? weapon_color2 : weapon_color3, weapon_color, Random.Range(0f, 1f)), 1.5f);
        }

        /// <summary>
        /// Moves a slot up one level. From -1 it becomes owned at 0, and from 2 the result of 3 is
        /// rejected, so the slot stays at 2. The count is rebuilt afterward because the slot may be
        /// newly owned.
        /// </summary>
        public void UpgradeWeapon(WeaponType wt)
        {
            int upgrade = weapon_upgrade[(int)wt];
            upgrade++;

            if (upgrade < 3)
            {
                weapon_upgrade[(int)wt] = upgrade;
            }

            UpdateWeaponCount();
        }

        public void UpdateWeaponCount()
        {
            weapon_count = 0;

            for (int i = 0; i < 6; i++)
            {
                if (weapon_upgrade[i] >= 0) weapon_count++;
            }
        }

        /// <summary>
        /// Raises charge_upgrade by one, up to 2, and sets charge_full to 2.1 or 1.6. The new level
        /// also selects a slower ultra_drain entry.
        /// </summary>
        public void UpgradeCharge()
        {
            int upgrade = this.charge_upgrade;
            upgrade++;

            if (upgrade <= 2)
            {
                charge_upgrade = upgrade;

                if (charge_upgrade == 1)
                {
                    charge_full = 2.1f;
                }
                else if (charge_upgrade == 2)
                {
                    charge_full = 1.6f;
                }
            }
        }

        /// <summary>
        /// Each accepted upgrade also refills armor to the new cap, e.g. level 1 sets armor to 4
        /// even if it was 1.
        /// </summary>
        public void UpgradeArmor()
        {
            int upgrade = armor_upgrade;
			upgrade++;

			if (upgrade <= 2)
            {
				this.armor_upgrade = upgrade;

                this.armor = 3 + armor_upgrade;
			}
        }

        /// <summary>
        /// The new level takes effect at once, without waiting for the next Update.
        /// </summary>
        public void UpgradeSpeed()
        {
            int upgrade = speed_upgrade;
			upgrade++;

			if (upgrade <= 2)
            {
				this.speed_upgrade = upgrade;

                this.UpdateSpeed();
			}
        }

        /// <summary>
        /// Called on every step while charge is held and the meter is above 0. It fires the current
        /// weapon's ultra pattern, with spread or angle often derived from the meter. Every branch
        /// sets refire_delay to 10, so normal fire waits after the hold ends.
        /// </summary>
        public void FireUltraAttack(float ultra)
        {
            // Flag that an ultra likethingy just happened

            this.ultrafire_active = true;
			float ang;

            switch (weapon)
            {
                case WeaponType.WT_HUNTER:
                    // On alternate calls Hunter fires a mirrored pair at a random 0 to 90 degree
                    // offset on each side; on the other calls it fires a single shot within ±45
                    // degrees.
                    if (alternate_ultrafire)
                    {
                        ang = Random.Range(0f, RGlobal.DEGREES_90);

                        game.projectile_manager.CreateProjectile(position, rotation + ang, ProjectileType.PT_PLAYER_HUNTER);
                        game.projectile_manager.CreateProjectile(position, rotation - ang, ProjectileType.PT_PLAYER_HUNTER);

                        game.audio.PlayCuePos(CT.SPLITFIRE, position, Random.Range(0.8f, 1.2f), Random.Range(0.35f, 0.55f));
                    }
                    else
                    {
                        ang = Random.Range(-RGlobal.DEGREES_45, RGlobal.DEGREES_45);

                        game.projectile_manager.CreateProjectile(position, rotation + ang, ProjectileType.PT_PLAYER_HUNTER);
                    }
                    
                    refire_delay = 10;
                    break;
                case WeaponType.WT_SPREAD:
                    if (alternate_ultrafire)
                    {
                        // Spread width follows the meter: at meter 1 the alternate pair sits at
                        // ±0.1 and the three-shot fan at ±0.2; as the meter drains toward 0 these
                        // shrink to ±0.05 and ±0.1.
                        ang = 0.05f + ultra * 0.05f;

                        game.projectile_manager.CreateProjectile(position, rotation + ang, ProjectileType.PT_PLAYER_SPREAD);
                        game.projectile_manager.CreateProjectile(position, rotation - ang, ProjectileType.PT_PLAYER_SPREAD);
                    }
                    else
                    {
                        ang = 0.10f + ultra * 0.10f;

                        game.projectile_manager.CreateProjectile(position, rotation, ProjectileType.PT_PLAYER_SPREAD);
                        game.projectile_manager.CreateProjectile(position, rotation + ang, ProjectileType.PT_PLAYER_SPREAD);
                        game.projectile_manager.CreateProjectile(position, rotation - ang, ProjectileType.PT_PLAYER_SPREAD);

                        game.audio.PlayCuePos(CT.MULTIFIRE, position, Random.Range(0.8f, 1.2f), Random.Range(0.4f, 0.6f));
                    }
                    
                    refire_delay = 10;
                    break;
                case WeaponType.WT_VULCAN:
                    // Vulcan always fires one shot within ±ang, where ang is random from 0.2 to
                    // 0.3. Alternate calls add a tighter extra shot within 0.7 × that range.
                    ang = Random.Range(0.2f, 0.3f);

                    if (alternate_ultrafire)
                    {
                        game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-ang, ang) * 0.7f, ProjectileType.PT_PLAYER_VULCAN);
                        
                        game.audio.PlayCuePos(CT.COAXFIRE, position, Random.Range(0.8f, 1.2f), Random.Range(0.4f, 0.6f));
                    }

                    game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-ang, ang), ProjectileType.PT_PLAYER_VULCAN);

                    refire_delay = 10;	
                    break;
                case WeaponType.WT_LANCER:
                    // (int) cuts the fraction off a non-negative number, so ang becomes (fraction
                    // of ultra × 6 − 0.5) × 2.2, sweeping from −1.1 to +1.1. Each sixth of the
                    // meter is one sweep. For example, ultra 0.9 gives 5.4, fraction 0.4, so (0.4
                    // − 0.5) × 2.2 = −0.22, and the two lances fly mirrored at ±0.22.
                    ang = ultra * 6f;
                    ang = ((ang - 0.5f - (int)ang) * 2.2f);

                    game.projectile_manager.CreateProjectile(position, rotation + ang, ProjectileType.PT_PLAYER_LANCER);
                    game.projectile_manager.CreateProjectile(position, rotation - ang, ProjectileType.PT_PLAYER_LANCER);

                    refire_delay = 10;

                    if (alternate_ultrafire)
                    {
                        game.audio.PlayCuePos(CT.LANCE, position, Random.Range(0.8f, 1.2f), Random.Range(0.35f, 0.55f));
                    }
                    break;
                case WeaponType.WT_IMPULSE:
                    if (alternate_ultrafire)
                    {
                        // Impulse fires only on alternate calls. The cycle steps −10 degrees (in
                        // radians) per firing, so 36 firings make a full circle. Angles are
                        // absolute rather than based on rotation: even cycles shoot at ang and odd
                        // cycles shoot opposite, at ang + π.
                        this.ultrafire_cycle = (ultrafire_cycle + 1) % 36;
                        ang = ultrafire_cycle * (-10 * Mathf.PI / 180);

                        if (ultrafire_cycle % 2 == 0)
                        {
                            game.audio.PlayCuePos(CT.IMPULSEFIRE, position, Random.Range(0.8f, 1.2f), Random.Range(0.3f, 0.5f));
                            game.projectile_manager.CreateProjectile(position, ang, ProjectileType.PT_PLAYER_IMPULSE);
                        }
                        else
                        {
                            game.projectile_manager.CreateProjectile(position, Mathf.PI + ang, ProjectileType.PT_PLAYER_IMPULSE);
                        }
                    }
                
                    refire_delay = 10;
                    break;
                case WeaponType.WT_REFLEX:
                    // Reflex turns its pattern 3 × DEGREES_1 per call. Its three headings are 120
                    // apart, and each call fires two of them, so each heading fires on two calls
                    // out of three. The cue plays only on the case-2 calls.
                    ultrafire_cycle++;
                    ang = ultrafire_cycle * RGlobal.DEGREES_1 * 3;

                    switch (ultrafire_cycle % 3)
                    {
                        case 0:
                            game.projectile_manager.CreateProjectile(position, ang, ProjectileType.PT_PLAYER_REFLEX);
                            game.projectile_manager.CreateProjectile(position, RGlobal.DEGREES_120 + ang, ProjectileType.PT_PLAYER_REFLEX);
                            break;
                        case 1:
                            game.projectile_manager.CreateProjectile(position, RGlobal.DEGREES_120 + ang, ProjectileType.PT_PLAYER_REFLEX);
                            game.projectile_manager.CreateProjectile(position, 2 * RGlobal.DEGREES_120 + ang, ProjectileType.PT_PLAYER_REFLEX);
                            break;
                        case 2:
                            game.projectile_manager.CreateProjectile(position, ang, ProjectileType.PT_PLAYER_REFLEX);
                            game.projectile_manager.CreateProjectile(position, 2 * RGlobal.DEGREES_120 + ang, ProjectileType.PT_PLAYER_REFLEX);

                            game.audio.PlayCuePos(CT.REFLEXFIRE, position, Random.Range(0.8f, 1.2f), Random.Range(0.3f, 0.5f));
                            break;
                    }

                    refire_delay = 10;	
                    break;
            }

            // used for weird-sounding projectile effects (like ultra fire)
            this.alternate_ultrafire = !alternate_ultrafire;

        }

        /// <summary>
        /// Runs the active bomb countdowns once per full-visibility Update; swarm and vortex can
        /// both run at once.
        /// </summary>
        public void MaybeFireBurst()
        {
            if (swarm_burst > 0)
            {
                // Shots only on even counts: a 500 countdown yields 250 swarm projectiles in
                // random directions.
                if (swarm_burst % 2 == 0)
                {
                    game.projectile_manager.CreateProjectile(swarm_loc, Random.Range(0.0f, RGlobal.DEGREES_360), ProjectileType.PT_PLAYER_SWARM);
                }

                // Particle rate by UnityManager.iparticle: above 2 every call, at 2 when
                // frame_counter_2 is 1, and below 2 when frame_counter_3 is 1.
                if (UnityManager.iparticle > 2 || (UnityManager.iparticle == 2 && game.frame_counter_2 == 1) || (UnityManager.iparticle < 2 && game.frame_counter_3 == 1))
                {
                    game.pm_back.CreateParticles(PT.ANARRAY_SWARM, swarm_loc, 1,
                        0.02f, 0.05f, 0.02f, 0.04f, 3f, 4.5f, game.C_blue1, game.C_white, 1.5f, 2.5f);
                }
                swarm_burst--;
            }

            if (vortex_burst > 0)
            {
                vortex_burst--;

                // p falls from 699 / 1200 ≈ 0.58 to 0 as the vortex runs down, so (2 − p) rises
                // from about 1.42 to 2. The first SwirlEnemies argument goes from about 851 to
                // 1200, and the other two grow by the same ratio.
                float p = vortex_burst/1200f;

                if (UnityManager.iparticle > 2 || (UnityManager.iparticle == 2 && game.frame_counter_2 == 1) || (UnityManager.iparticle < 2 && game.frame_counter_3 == 1))
                {
                    game.pm_back.CreateParticles(PT.STREAK, vortex_loc, 1, Vector2.zero, 0f, -1, 0f, Random.Range(0f, RGlobal.DEGREES_360), Random.Range(0.01f, 0.06f), Vector2.one * Random.Range(1.2f, 2f),
                        Vector2.one * -0.015f, Color.Lerp(game.C_blue1, game.C_white, Random.Range(0f, 1f)), 0.05f);
                }

                game.enemy_manager.SwirlEnemies(vortex_loc, (600f * (2f - p)), (0.10f * (2f - p)), (0.4f * (2f - p))); // The bigger p, the faster the swirl
                
            }
        }

        /// <summary>
        /// Fires the current weapon's normal pattern, picked by weapon and its weapon_upgrade
        /// level, when refire_delay is 0 or less. Each pattern sets its own refire_delay.
        /// </summary>
        public void MaybeFire()
        {
            Vector2 side = Vector2.zero;
            Vector2 fire_v = Vector2.zero;

            if (refire_delay <= 0)
            {
                switch (weapon)
                {
                    case WeaponType.WT_SPREAD:
                        // Spread fans out evenly spaced shots: level 0 is 4 shots 0.12 apart out
                        // to ±0.18, level 1 is 6 shots 0.1 apart out to ±0.25, and level 2 is 8
                        // shots 0.09 apart out to ±0.315. All levels use refire_delay 8.
                        switch (weapon_upgrade[(int)weapon])
                        {
                            case 0:
                                game.projectile_manager.CreateProjectile(position, rotation + 0.18f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation + 0.06f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.06f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.18f, ProjectileType.PT_PLAYER_SPREAD);

                                refire_delay = 8;
                                game.audio.PlayCuePos(CT.MULTIFIRE, position, 0.6f, Random.Range(0.3f, 0.35f));
                                break;
                            case 1:
                                game.projectile_manager.CreateProjectile(position, rotation + 0.25f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation + 0.15f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation + 0.05f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.05f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.15f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.25f, ProjectileType.PT_PLAYER_SPREAD);

                                refire_delay = 8;
                                game.audio.PlayCuePos(CT.MULTIFIRE, position, 0.62f, Random.Range(0.25f, 0.3f));
                                break;
                            case 2:
                                game.projectile_manager.CreateProjectile(position, rotation + 0.315f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation + 0.225f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation + 0.135f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation + 0.045f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.045f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.135f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.225f, ProjectileType.PT_PLAYER_SPREAD);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.315f, ProjectileType.PT_PLAYER_SPREAD);

                                refire_delay = 8;
                                game.audio.PlayCuePos(CT.MULTIFIRE, position, 0.64f, Random.Range(0.2f, 0.25f));
                                break;
                        }
                        break;
                    case WeaponType.WT_HUNTER:
                        // Hunter fires 2, 3 or 4 shots at levels 0, 1 and 2, each at its own
                        // random offset within ±0.4, with refire_delay 7.
                        switch (weapon_upgrade[(int)weapon])
                        {
                            case 0:
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.4f, 0.4f), ProjectileType.PT_PLAYER_HUNTER);
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.4f, 0.4f), ProjectileType.PT_PLAYER_HUNTER);
                                
                                refire_delay = 7;
                                game.audio.PlayCuePos(CT.SPLITFIRE, position, 0.6f, Random.Range(0.25f, 0.3f));
                                break;
                            case 1:
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.4f, 0.4f), ProjectileType.PT_PLAYER_HUNTER);
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.4f, 0.4f), ProjectileType.PT_PLAYER_HUNTER);
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.4f, 0.4f), ProjectileType.PT_PLAYER_HUNTER);

                                refire_delay = 7;
                                game.audio.PlayCuePos(CT.SPLITFIRE, position, 0.62f, Random.Range(0.2f, 0.25f));
                                break;
                            case 2:
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.4f, 0.4f), ProjectileType.PT_PLAYER_HUNTER);
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.4f, 0.4f), ProjectileType.PT_PLAYER_HUNTER);
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.4f, 0.4f), ProjectileType.PT_PLAYER_HUNTER);
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.4f, 0.4f), ProjectileType.PT_PLAYER_HUNTER);

                                refire_delay = 7;
                                game.audio.PlayCuePos(CT.SPLITFIRE, position, 0.64f, Random.Range(0.15f, 0.2f));
                                break;
                        }
                        break;
                    case WeaponType.WT_IMPULSE:
                        // Impulse level 0 fires one straight shot every 10 steps and level 1 every
                        // 7; level 2 fires a ±0.2 pair every 9.
                        switch (weapon_upgrade[(int)weapon])
                        {
                            case 0:
                                game.projectile_manager.CreateProjectile(position, rotation, ProjectileType.PT_PLAYER_IMPULSE);

                                refire_delay = 10;
                                game.audio.PlayCuePos(CT.IMPULSEFIRE, position, 0.6f, Random.Range(0.15f, 0.2f));
                                break;
                            case 1:
                                game.projectile_manager.CreateProjectile(position, rotation, ProjectileType.PT_PLAYER_IMPULSE);

                                refire_delay = 7;
                                game.audio.PlayCuePos(CT.IMPULSEFIRE, position, 0.62f, Random.Range(0.2f, 0.25f));
                                break;
                            case 2:
                                game.projectile_manager.CreateProjectile(position, rotation + 0.2f, ProjectileType.PT_PLAYER_IMPULSE);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.2f, ProjectileType.PT_PLAYER_IMPULSE);

                                refire_delay = 9;
                                game.audio.PlayCuePos(CT.IMPULSEFIRE, position, 0.68f, Random.Range(0.12f, 0.17f));
                                break;
                        }
                        break;
                    case WeaponType.WT_LANCER:
                        switch (weapon_upgrade[(int)weapon])
                        {
                            case 0:
                                // side is the aim vector turned 90°, used to place the lances side
                                // by side across the barrel.
                                fire_v = game.AngleToVector(rotation);
                                side.x = fire_v.y;
                                side.y = -fire_v.x;

                                // Level 0 fires one lance per shot, alternating between +10 and
                                // −10 along side, so the two sides each fire every other shot,
                                // every 8 steps at refire_delay 4.
                                if (alternating)
                                {
                                    game.projectile_manager.CreateProjectile(position + side * 10f, rotation, ProjectileType.PT_PLAYER_LANCER);
                                    alternating = false;
                                }
                                else
                                {
                                    game.projectile_manager.CreateProjectile(position - side * 10f, rotation, ProjectileType.PT_PLAYER_LANCER);
                                    alternating = true;
                                }

                                refire_delay = 4;
                                game.audio.PlayCuePos(CT.LANCE, position, 0.6f, Random.Range(0.22f, 0.27f));
                                break;
                            case 1:
                                fire_v = game.AngleToVector(rotation);
                                side.x = fire_v.y;
                                side.y = -fire_v.x;

                                game.projectile_manager.CreateProjectile(position + side * 13f, rotation, ProjectileType.PT_PLAYER_LANCER);
                                game.projectile_manager.CreateProjectile(position - side * 13f, rotation, ProjectileType.PT_PLAYER_LANCER);

                                refire_delay = 6;
                                game.audio.PlayCuePos(CT.LANCE, position, 0.64f, Random.Range(0.15f, 0.2f));
                                break;
                            case 2:
                                fire_v = game.AngleToVector(rotation);
                                side.x = fire_v.y;
                                side.y = -fire_v.x;

                                // Level 2 fires a centre lance plus two at ±17 along side, each
                                // given a small ±0.03 angle.
                                game.projectile_manager.CreateProjectile(position + side * 17, rotation - 0.03f, ProjectileType.PT_PLAYER_LANCER);
                                game.projectile_manager.CreateProjectile(position, rotation, ProjectileType.PT_PLAYER_LANCER);
                                game.projectile_manager.CreateProjectile(position - side * 17, rotation + 0.03f, ProjectileType.PT_PLAYER_LANCER);

                                refire_delay = 6;
                                game.audio.PlayCuePos(CT.LANCE, position, 0.68f, Random.Range(0.1f, 0.15f));
                                break;
                        }
                        break;
                    case WeaponType.WT_VULCAN:
                        // Vulcan fires one shot per trigger; higher levels shoot faster
                        // (refire_delay 4, 3, 2) and scatter wider (±0.07, ±0.0825, ±0.095).
                        switch (weapon_upgrade[(int)weapon])
                        {
                            case 0:
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.07f, 0.07f), ProjectileType.PT_PLAYER_VULCAN);

                                refire_delay = 4;
                                game.audio.PlayCuePos(CT.COAXFIRE, position, 0.5f, Random.Range(0.2f, 0.25f));
                                break;
                            case 1:
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.0825f, 0.0825f), ProjectileType.PT_PLAYER_VULCAN);

                                refire_delay = 3;
                                game.audio.PlayCuePos(CT.COAXFIRE, position, 0.51f, Random.Range(0.25f, 0.3f));
                                break;
                            case 2:
                                game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.095f, 0.095f), ProjectileType.PT_PLAYER_VULCAN);

                                refire_delay = 2;
                                game.audio.PlayCuePos(CT.COAXFIRE, position, 0.52f, Random.Range(0.3f, 0.35f));
                                break;
                        }
                        break;
                    case WeaponType.WT_REFLEX:
                        // Reflex always fires backwards (rotation + π) as well as forward: level 0
                        // fires 1 back and 2 forward at ±0.08; level 1 fires 1 back and 3 forward;
                        // level 2 fires 2 back at ±0.1 and 4 forward at ±0.06 and ±0.18.
                        switch (weapon_upgrade[(int)weapon])
                        {
                            case 0:
                                fire_v = game.AngleToVector(rotation);

                                side.x = fire_v.y;
                                side.y = -fire_v.x;

                                game.projectile_manager.CreateProjectile(position, rotation + Mathf.PI, ProjectileType.PT_PLAYER_REFLEX);
                                game.projectile_manager.CreateProjectile(position, rotation + 0.08f, ProjectileType.PT_PLAYER_REFLEX);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.08f, ProjectileType.PT_PLAYER_REFLEX);

                                refire_delay = 9;
                                game.audio.PlayCuePos(CT.REFLEXFIRE, position, 0.6f, Random.Range(0.2f, 0.25f));
                                break;
                            case 1:
                                fire_v = game.AngleToVector(rotation);

                                side.x = fire_v.y;
                                side.y = -fire_v.x;

                                game.projectile_manager.CreateProjectile(position, rotation + Mathf.PI, ProjectileType.PT_PLAYER_REFLEX);
                                game.projectile_manager.CreateProjectile(position, rotation + 0.11f, ProjectileType.PT_PLAYER_REFLEX);
                                game.projectile_manager.CreateProjectile(position, rotation, ProjectileType.PT_PLAYER_REFLEX);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.11f, ProjectileType.PT_PLAYER_REFLEX);

                                refire_delay = 8;
                                game.audio.PlayCuePos(CT.REFLEXFIRE, position, 0.61f, Random.Range(0.15f, 0.2f));
                                break;
                            case 2:
                                fire_v = game.AngleToVector(rotation);

                                side.x = fire_v.y;
                                side.y = -fire_v.x;

                                game.projectile_manager.CreateProjectile(position, rotation + Mathf.PI + 0.1f, ProjectileType.PT_PLAYER_REFLEX);
                                game.projectile_manager.CreateProjectile(position, rotation + Mathf.PI - 0.1f, ProjectileType.PT_PLAYER_REFLEX);
                                game.projectile_manager.CreateProjectile(position, rotation + 0.18f, ProjectileType.PT_PLAYER_REFLEX);
                                game.projectile_manager.CreateProjectile(position, rotation + 0.06f, ProjectileType.PT_PLAYER_REFLEX);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.06f, ProjectileType.PT_PLAYER_REFLEX);
                                game.projectile_manager.CreateProjectile(position, rotation - 0.18f, ProjectileType.PT_PLAYER_REFLEX);

                                refire_delay = 9;
                                game.audio.PlayCuePos(CT.REFLEXFIRE, position, 0.62f, Random.Range(0.1f, 0.15f));
                                break;
                        }
                        break;
                }
            }
        }
    }
}
