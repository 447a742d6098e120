using UnityEngine;

namespace Ralvelia
{
    ///<summary>
    /// <c>Enemy</c> is a class representing one of the main antagonist characters in the game.
    ///<para>
    /// </para></summary>
    public class Enemy : EntityBase
    {
        /// <summary>
        /// Index of this object in the enemy manager's enemy array; PushEnemies compares it with
        /// the sorter entries so that each overlapping pair is resolved by only one of its two
        /// members.
        /// </summary>
        public int enemy_num;

        /// <summary>
        /// Update raises it toward 1. Contact damage needs more than 0.95, and boss movement and
        /// firing wait for more than 0.995, so the spawn fade also works as a short grace period.
        /// </summary>
        public float alpha; // fade-in opacity
        public Color color; // main color
        public Color color2; // alternate color
        public Color color_glow; // glow highlight color

        public Color color_bright; // current bright highlight amount
        public Vector2 scale; // image scaling
        /// <summary>
        /// Computed once at the end of Create from size. Later changes to size, such as AdjustSize
        /// or the Boss 2 escort scaling, do not update it, and the overlap tests in PushEnemies and
        /// CollideWithPlayers read this value rather than size.
        /// </summary>
        public float size_sq; // squared size (hitbox)
        /// <summary>
        /// Stays between 0 and 0.85: ApplyDamage adds dmg / 20 up to that cap and Update takes off
        /// 0.2 per frame, so a 10-damage hit adds 0.5 and is gone after three updates.
        /// </summary>
        public float flash; // red flash when collided into
        public float bright; // glow brightness
        public EnemyType type; // type of enemy

        public TeamType team; // who can this thing hurt?

        public int tex_index1; // main drawn texture index
        public int tex_index2; // alternative drawn texture index

        public float hp; // hitpoints
        public float max_hp; // starting hitpoints
        public float mass; // mass
        /// <summary>
        /// A 0 to 1 multiplier on most steering strengths. Update raises it by aware_recover each
        /// frame, with a cap of 0.5 for bosses, and ApplyDamage subtracts the hit's stun, so a
        /// struck enemy briefly loses steering power.
        /// </summary>
        public float aware; // how aware the enemy is of their surroundings
        public float aware_recover; // how quickly the alertness recovers

        /// <summary>
        /// Create adds this to enemy_manager.enemy_count and Destroy subtracts it. It also sets how
        /// many dots drop and the automatic explosion arc count, and types with 0 give no star
        /// bonus, dots or streak when they die.
        /// </summary>
        public int enemy_count; // how many generic enemies this counts as

        public int score_value; // base score reward value
        public float star_bonus; // bonus to star meter when killed

        public int explosion_dots; // particle count in explosion
        public int explosion_arcs; // arc particles in explosion

        /// <summary>
        /// Counts MaybeFire calls: each call lowers it by one down to 0, a type fires only when it
        /// reads exactly 0, and most types then reset it from a range scaled by d_refire_rate.
        /// </summary>
        public int refire_delay; // timer for how long until I can fire again
        /// <summary>
        /// Blasters store the shots left in the current burst here; Boss 1 toggles it between 0 and
        /// 1 so that its laser cue plays on every other volley.
        /// </summary>
        public int burst_size; // for some special firing modes

        /// <summary>
        /// Boss 2 uses 0 to 3 (wait, fire hose, warp out, warp in) and Boss 3 uses 0 to 2 (ring
        /// fire, spawn satellites, pause). Create resets it only for those bosses and the
        /// satellite.
        /// </summary>
        public int stage; // for multi-stage bosses
        /// <summary>
        /// Set by FindBossNum for satellites and read in MaybeMove's satellite case and in
        /// StayCloseEnemy as a slot in the enemy array; it is 0 when no Boss 3 slot is found.
        /// </summary>
        public int target; // other enemy target (object index)

        public bool spawn_effects; // show effects on spawn
        public bool boss; // is this a boss?
        /// <summary>
        /// For a boss this is true from the start of its dying sequence until removal. While it is
        /// true, CollideWithPlayers deals no damage and ApplyDamage shortens death_timer instead of
        /// calling Destroy.
        /// </summary>
        public bool dying; // is it dying soon? (also invincible)
        public bool warping; // is it warping?

        /// <summary>
        /// Seconds left in a boss's dying sequence. It is set to 10 at the start, lowered by
        /// FRAMETIME_ACTUAL on each later Destroy call and by damage in ApplyDamage, and the boss
        /// is removed once it reaches 0 or less.
        /// </summary>
        public float death_timer; // how long until intentional death
        public bool random_move; // whether sidestepping left or right
        public float avoidance; // enemies moving away from each other

        /// <summary>
        /// Counts down in some behaviours (direction flips, streaker charge, blaster bursts, Boss 1
        /// charge) and up in others (Horde, Creeper, Boss 3), so its sign and range depend on the
        /// type.
        /// </summary>
        public float behavior_timer; // behavior timer -- something-specific
        public float behavior_timer2; // another behavior timer, for more complicated enemies, specifically the 3rd boss.

        /// <summary>
        /// MoveCircular treats it as an angle that it advances on every call, Boss 1 counts it down
        /// as the length of its spin, and a Spider grows it as its approach strength.
        /// </summary>
        public float randomizer; // general-purpose random value (angle, sidestep strength, timer)

        /// <summary>
        /// Waypoint for MoveDirectionRandom and MoveDirectionRandomSplit; Update also re-rolls it
        /// within ±200 on each axis when a spider touches the border.
        /// </summary>
        public Vector2 move_target; // we are going toward something!

        /// <summary>
        /// Number of seconds into the dying sequence at which the next boss_dying1 cue plays. It
        /// starts at 0.5 and grows by 0.5 after each cue.
        /// </summary>
        public float dying_sound_timer; // timer for the chain explosion sounds

        //------------------------------------------------------

        ///<summary>
        ///Create an empty enemy in the game.
        ///<para></para>
        ///<param name="g">Reference to the main game class instance that the enemy is located in.</param>
        ///</summary>
        public Enemy(RGame g)
        {
            // new game
            this.game = g;
            // The object is created not alive; Create is what sets alive to true and gives it a
            // type and stats.
            this.alive = false;
        }

        ///<summary>
        ///Create a new enemy of a given type and position, setting all of its base stats based on that type.
        ///<para></para>
        ///<param name="p">Where the created enemy will be (world coords) as a position vector.</param>
        ///<param name="e_num">WHich entity number this Enemy is in the enemy manager.</param>
        ///<param name="t">The enemy type of the new enemy of type <see cref="EnemyType"/>.</param>
        ///</summary>
        public void Create(Vector2 p, int e_num, EnemyType t)
        {
            // ==  Assign some global "meta" class and starting variables.  ==
            enemy_num = e_num;
            // Resets the per-spawn state that every type shares. Fields set only in some branches
            // below (refire_delay, behavior_timer, behavior_timer2, stage, bounce, burst_size,
            // random_move, target) are not reset here, so a type that leaves them alone keeps the
            // values already held by this object.
            position = p;
            alpha = 0f;
            aware = 0f;
            type = t;
            team = TeamType.TT_ENEMY;
            direction = Vector2.zero;
            movement = Vector2.zero;
            speed = 0f;
            rotation = 0f;
            flash = 0f;
            dying = false;
            warping = false;
            death_timer = 0f;

            // Defaults for a type that matches none of the branches below; each branch then
            // overrides most of them.
            scale.x = 0.25f;
            scale.y = 0.25f;
            friction.x = 0.02f; // regular movement friction
            friction.y = 0.005f; // side friction if applicable
            friction.z = 0.002f; // rotation friction if applicable

            // some defaults
            max_speed = 13f;
            size = 20f;
            avoidance = 0.3f; // amount other enemies should be repelled from each other
            enemy_count = 1; // counts as 1 enemy by default
            score_value = 50;
            hp = 25f; // starting HP
            mass = 10f; // bounciness-related stat in a way
            aware_recover = 0.02f; // recovery rate of awareness
            spawn_effects = true;
            boss = false;
            star_bonus = 2f;
            // -1 means not chosen. After the branches, any value under 1 is replaced by
            // Mathf.Max(1, enemy_count), so only Boulder and the satellite pick their own arc
            // counts.
            explosion_arcs = -1; // -1=auto

            // ==  Now, HERE we decide the stats and some details of each enemy.   ==
            #region Enemy 1 :: Floater
            if (type == EnemyType.ET_FLOATER)
            {
                // --  visual setup  --
                tex_index1 = 68;
                tex_index2 = 91;

                scale.x = 0.32f * 1.0f;
                scale.y = 0.32f * 1.0f;
                // Speeds are multiplied by the d_move_speed entry for game.difficulty. HP uses
                // d_mild_hp, d_tough_hp or d_boss_hp depending on the type, with the same index.
                max_speed = 13f * game.d_move_speed[game.difficulty];
                size = 22f;

                // --  stats  --
                avoidance = 0.3f;
                enemy_count = 1;
                hp = 25f * game.d_mild_hp[game.difficulty];
                mass = 10f;
                aware_recover = 0.02f;
                friction.x = 0.02f;
                friction.y = 0.005f;
                friction.z = 0.002f;

                // Damage (O_O)
                score_value = 150;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                explosion_dots = 8;
                // The Floater sets no refire_delay, behavior_timer or random_move, because its
                // MaybeMove case reads none of them and MaybeFire has no Floater case.
                star_bonus = 1f;
            }
            #endregion
            #region Enemy 2 :: Floater2 (Green/Yellow)
            else if (type == EnemyType.ET_FLOATER2)
            {
                // --  visual setup  --
                tex_index1 = 69;
                tex_index2 = 92;

                scale.x = 0.4f * 1.0f;
                scale.y = 0.4f * 1.0f;
                max_speed = 15f * game.d_move_speed[game.difficulty];
                size = 26f;

                // --  stats  --
                avoidance = 0.3f;
                enemy_count = 1;
                hp = 40f * game.d_mild_hp[game.difficulty];
                mass = 20f;
                aware_recover = 0.04f;
                friction.x = 0.02f;
                friction.y = 0.005f;
                friction.z = 0.001f;

                // Damage (O_O)
                score_value = 250;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                // Floater2 does not set star_bonus, so it keeps the default of 2.
                explosion_dots = 12;
            }
            #endregion
            #region Enemy 3 :: Coward
            else if (type == EnemyType.ET_COWARD)
            {
                // --  visual setup  --
                tex_index1 = 65;
                tex_index2 = 88;

                scale.x = 0.36f * 1.0f;
                scale.y = 0.36f * 1.0f;
                size = 25f;

                // --  stats  --
                max_speed = 10f * game.d_move_speed[game.difficulty];
                avoidance = 0.6f;
                friction.x = 0.05f;
                friction.y = 0.015f;
                mass = 8f;
                bounce = 0.9f;
                // random_move picks which side MoveSideways strafes toward; MaybeChangeDirection
                // flips it later, whenever the coward is nearly stopped.
                random_move = game.AlternatingBool(0);
                // behavior_timer is the wait before MaybeChangeDirection may flip sides, and
                // randomizer is the sidestep strength; each flip re-rolls randomizer in the same
                // 0.3 to 0.4 range.
                behavior_timer = Random.Range(0.3f, 0.5f);
                randomizer = Random.Range(0.3f, 0.4f);

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                // Damage (O_O)
                score_value = 100;
                hp = 5f * game.d_mild_hp[game.difficulty];
                explosion_dots = 8;
                // The first shot comes after 65 to 119 MaybeFire calls, because the int overload
                // of Random.Range excludes its maximum. After that, the delay comes from
                // MaybeFire's own range.
                refire_delay = Random.Range(65, 120);

                star_bonus = 1f; // cowards now only drop 1 star
            }
            #endregion
            #region Enemy 4 :: Coward2
            else if (type == EnemyType.ET_COWARD2)
            {
                // --  visual setup  --
                tex_index1 = 66;
                tex_index2 = 89;

                scale.x = 0.35f * 1.0f;
                scale.y = 0.35f * 1.0f;
                size = 20f;

                // --  stats  --
                max_speed = 12f * game.d_move_speed[game.difficulty];
                avoidance = 0.6f;
                friction.x = 0.05f;
                friction.y = 0.01f;
                mass = 6f;
                bounce = 0.925f;
                // Uses a different AlternatingBool slot than the Coward and a longer first timer
                // of 0.4 to 1 s before it may switch sides.
                random_move = game.AlternatingBool(1);
                behavior_timer = Random.Range(0.4f, 1f);
                randomizer = Random.Range(0.3f, 0.4f);

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                // Damage (O_O)
                score_value = 200;
                hp = 10f * game.d_mild_hp[game.difficulty];
                explosion_dots = 8;
                refire_delay = Random.Range(45, 100);
            }
            #endregion
            #region Enemy 5 :: Tank
            else if (type == EnemyType.ET_TANK)
            {
                // --  visual setup  --
                tex_index1 = 77;
                tex_index2 = 100;

                scale.x = 0.4f * 1.0f;
                scale.y = 0.4f * 1.0f;
                // The Tank's slow max_speed and high friction suit its behaviour of turning first
                // and then thrusting along its facing.
                size = 30f;

                // --  stats  --
                max_speed = 7f * game.d_move_speed[game.difficulty];
                avoidance = 0.3f;
                friction.x = 0.08f;
                friction.y = 0.03f;
                mass = 40f;
                aware_recover = 0.05f;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                // Damage (O_O)
                enemy_count = 2;
                score_value = 300;
                hp = 55f * game.d_mild_hp[game.difficulty];
                explosion_dots = 15;
                // The Tank fires only while the closest player is within 350, the same distance at
                // which MoveForwardRange stops advancing, so it closes to firing range and holds
                // there.
                refire_delay = Random.Range(45, 65);
            }
            #endregion
            #region Enemy 6 :: Tank2
            else if (type == EnemyType.ET_TANK2)
            {
                // --  visual setup  --
                tex_index1 = 78;
                tex_index2 = 101;

                scale.x = 0.45f * 1.0f;
                scale.y = 0.45f * 1.0f;
                size = 34f;

                // --  stats  --
                max_speed = 6f * game.d_move_speed[game.difficulty];
                avoidance = 0.25f;
                friction.x = 0.08f;
                friction.y = 0.02f;
                mass = 60f;
                aware_recover = 0.05f;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                // Damage (O_O)
                enemy_count = 2;
                score_value = 450;
                hp = 85f * game.d_mild_hp[game.difficulty];
                explosion_dots = 30;
                // Tank2 uses the same pattern with a range of 450 and a pair of angled shots.
                refire_delay = Random.Range(40, 55);
                star_bonus = 3f;
            }
            #endregion
            #region Enemy 7 :: Boulder
            else if (type == EnemyType.ET_BOULDER)
            {
                // --  visual setup  --
                tex_index1 = 64;
                tex_index2 = 87;

                scale.x = 1f;
                scale.y = 1f;
                size = 33f;

                // --  stats  --
                max_speed = 3f;
                avoidance = 0.2f;
                mass = 140f;
                friction.x = 0.05f;
                friction.y = 0.02f;

                // color
                color = game.C_red1;
                color2 = game.C_red2;
                color_glow = game.C_white;

                // Damage (O_O)
                enemy_count = 0;
                hp = 200f * game.d_mild_hp[game.difficulty];
                // enemy_count 0 keeps the boulder out of the tally, star bonus and dot drops, and
                // its team is TT_NEUTRAL. A non-quick death calls SpawnUpgrade instead.
                team = TeamType.TT_NEUTRAL;
                explosion_dots = 40;
                score_value = 500;
                explosion_arcs = 4;
            }
            #endregion
            #region Enemy 8 :: Wanderer
            else if (type == EnemyType.ET_WANDERER)
            {
                // --  visual setup  --
                tex_index1 = 79;
                tex_index2 = 102;

                scale.x = 0.5f * 1.0f;
                scale.y = 0.5f * 1.0f;
                size = 37f;

                // --  stats  --
                max_speed = 6f * game.d_move_speed[game.difficulty];
                avoidance = 0.4f;
                friction.x = 0.07f;
                friction.y = 0.04f;
                mass = 30f;
                aware_recover = 0.05f;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                // Damage (O_O)
                enemy_count = 2;
                score_value = 100;
                hp = 45f * game.d_mild_hp[game.difficulty];
                explosion_dots = 15;
                // behavior_timer 0 makes MoveDirectionRandom pick a waypoint on the first frame.
                // randomizer is the starting orbit angle for MoveCircular, drawn across a full
                // turn.
                behavior_timer = 0f;
                randomizer = Random.Range(0f, 2f * Mathf.PI);

                star_bonus = 1f;
            }
            #endregion
            #region Enemy 9 :: Randomizer
            else if (type == EnemyType.ET_RANDOMIZER)
            {
                // --  visual setup  --
                tex_index1 = 73;
                tex_index2 = 96;

                // Starts at 0.3 alpha and has spawn_effects false, so it shows no spawn burst. A
                // Wanderer's death spawns four of these.
                alpha = 0.3f;

                scale.x = 0.25f * 1.0f;
                scale.y = 0.25f * 1.0f;
                size = 18f;

                // --  stats  --
                max_speed = 8f * game.d_move_speed[game.difficulty];
                avoidance = 0.3f;
                friction.x = 0.05f;
                friction.y = 0.02f;
                mass = 5f;
                aware_recover = 0.05f;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                // Damage (O_O)
                enemy_count = 1;
                score_value = 50;
                hp = 5f * game.d_mild_hp[game.difficulty];
                explosion_dots = 4;
                behavior_timer = 0f;
                randomizer = Random.Range(0f, 2f * Mathf.PI);
                spawn_effects = false;

                star_bonus = 1f;
            }
            #endregion
            #region Enemy 10 :: Spider
            else if (type == EnemyType.ET_SPIDER)
            {
                // --  visual setup  --
                tex_index1 = 74;
                tex_index2 = 97;

                scale.x = 0.4f * 1.0f;
                scale.y = 0.4f * 1.0f;
                max_speed = 8f * game.d_move_speed[game.difficulty];
                size = 25f;

                // --  stats  --
                avoidance = 0.4f;
                enemy_count = 1;
                score_value = 150;
                hp = 15f * game.d_mild_hp[game.difficulty];
                mass = 5f;
                aware_recover = 0.05f;
                friction.x = 0.05f;
                friction.y = 0.025f;
                friction.z = 0.002f;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                explosion_dots = 8;
                // random_move false means the first timer expiry only flips it to true, and a
                // child is bred on the expiry after that. randomizer starts at 0 and grows while
                // random_move is false, because it is also the spider's approach strength.
                random_move = false;
                randomizer = 0f;
                // An initial random push, so spiders spawned at the same spot, such as children
                // created at the parent's position, drift apart.
                AddMotion(game.RandomUnitVector());

                star_bonus = 1f;
            }
            #endregion
            #region Enemy 11 :: Streaker
            else if (type == EnemyType.ET_STREAKER)
            {
                // --  visual setup  --
                tex_index1 = 75;
                tex_index2 = 98;

                scale.x = 0.32f * 1.0f;
                scale.y = 0.4f * 1.0f;
                size = 25f;

                // --  stats  --
                max_speed = 16f * game.d_move_speed[game.difficulty];
                avoidance = 0.4f;
                friction.x = 0.07f;
                friction.y = 0.03f;
                mass = 15f;
                // behavior_timer is the countdown to charging in MoveTowardsPlayerRearMaybeCharge;
                // ApplyDamage also subtracts damage from it.
                behavior_timer = Random.Range(5f, 10f);
                randomizer = Random.Range(1.5f, 2.5f);
                random_move = game.RandomBool();

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                enemy_count = 1;
                score_value = 200;
                hp = 40f * game.d_mild_hp[game.difficulty];
                explosion_dots = 15;
            }
            #endregion
            #region Enemy 12 :: Streaker2
            else if (type == EnemyType.ET_STREAKER2)
            {
                // --  visual setup  --
                tex_index1 = 76;
                tex_index2 = 99;

                scale.x = 0.35f * 1.0f;
                scale.y = 0.45f * 1.0f;
                size = 30f;

                // --  stats  --
                max_speed = 22f * game.d_move_speed[game.difficulty];
                avoidance = 0.3f;
                friction.x = 0.07f;
                friction.y = 0.02f;
                mass = 25f;
                behavior_timer = Random.Range(4f, 9f);
                randomizer = Random.Range(1.5f, 2.5f);
                random_move = game.RandomBool();

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                enemy_count = 2;
                score_value = 300;
                hp = 70f * game.d_mild_hp[game.difficulty];
                explosion_dots = 20;
                star_bonus = 3f;
            }
            #endregion
            #region Enemy 13 :: Hulk
            else if (type == EnemyType.ET_HULK)
            {
                // --  visual setup  --
                tex_index1 = 71;
                tex_index2 = 94;

                scale.x = 0.5f * 1.0f;
                scale.y = 0.5f * 1.0f;
                size = 30f;

                // --  stats  --
                max_speed = 7f * game.d_move_speed[game.difficulty];
                avoidance = 0.4f;
                friction.x = 0.07f;
                friction.y = 0.02f;
                mass = 45f;
                aware_recover = 0.05f;
                // behavior_timer here measures the firing stretch; when it runs out, MaybeFire
                // forces a pause through a longer refire_delay and restarts it.
                behavior_timer = Random.Range(1.5f, 2f);

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                enemy_count = 3;
                score_value = 500;
                // Hulks, Creepers, Blasters and the satellite scale their HP with d_tough_hp
                // rather than d_mild_hp.
                hp = 75f * game.d_tough_hp[game.difficulty];
                explosion_dots = 25;

                refire_delay = Random.Range(45, 60);
                star_bonus = 3f;
            }
            #endregion
            #region Enemy 14 :: Hulk2
            else if (type == EnemyType.ET_HULK2)
            {
                // --  visual setup  --
                tex_index1 = 72;
                tex_index2 = 95;

                scale.x = 0.6f * 1.0f;
                scale.y = 0.6f * 1.0f;
                size = 36f;

                // --  stats  --
                max_speed = 6f * game.d_move_speed[game.difficulty];
                avoidance = 0.4f;
                friction.x = 0.07f;
                friction.y = 0.01f;
                mass = 65f;
                aware_recover = 0.05f;
                behavior_timer = Random.Range(1.2f, 1.5f);

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                enemy_count = 3;
                score_value = 800;
                hp = 120f * game.d_tough_hp[game.difficulty];
                explosion_dots = 40;

                refire_delay = Random.Range(40, 50);
                star_bonus = 4f;
            }
            #endregion
            #region Enemy 15 :: Horde
            else if (type == EnemyType.ET_HORDE)
            {
                // --  visual setup  --
                tex_index1 = 70;
                tex_index2 = 93;

                scale.x = 0.3f * 1.0f;
                scale.y = 0.3f * 1.0f;
                size = 20f;

                // --  stats  --
                max_speed = 8f * game.d_move_speed[game.difficulty];
                avoidance = 0.5f;
                friction.x = 0.05f;
                friction.y = 0.02f;
                mass = 10f;
                aware_recover = 0.1f;
                random_move = game.AlternatingBool(2);

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                score_value = 100;
                hp = 15f * game.d_mild_hp[game.difficulty];
                explosion_dots = 8;
                // behavior_timer counts up from 0 in MaybeMove and scales the pull toward the
                // player, so a horde member closes in harder the longer it lives.
                behavior_timer = 0f;

                star_bonus = 1f;
            }
            #endregion
            #region Enemy 16 :: Creeper
            else if (type == EnemyType.ET_CREEPER)
            {
                // --  visual setup  --
                tex_index1 = 67;
                tex_index2 = 90;

                scale.x = 0.55f * 1.0f;
                scale.y = 0.55f * 1.0f;
                size = 35f;

                // --  stats  --
                max_speed = UnityEngine.Random.Range(7f, 8f) * game.d_move_speed[game.difficulty];
                avoidance = 0.3f;
                friction.x = 0.05f;
                friction.y = 0.02f;
                mass = 90f;
                aware_recover = 0.05f;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                enemy_count = 3;
                score_value = 500;
                hp = 180f * game.d_tough_hp[game.difficulty];
                explosion_dots = 30;
                // The random start for the pull timer means creepers spawned together begin at
                // different pull strengths.
                behavior_timer = Random.Range(0f, 3f);

                AddMotion(game.RandomUnitVector());
                randomizer = !game.RandomBool()
                    ? Random.Range(-0.035f, -0.015f)
                    : Random.Range(0.015f, 0.035f);

                star_bonus = 3f;
            }
            #endregion
            #region Enemy 17 :: Blaster
            else if (type == EnemyType.ET_BLASTER)
            {
                // --  visual setup  --
                tex_index1 = 59;
                tex_index2 = 82;

                scale.x = 0.55f * 1.0f;
                scale.y = 0.55f * 1.0f;
                size = 35f;

                // --  stats  --
                max_speed = 5.5f * game.d_move_speed[game.difficulty];
                avoidance = 0.3f;
                friction.x = 0.05f;
                friction.y = 0.02f;
                mass = 55f;
                aware_recover = 0.05f;
                // behavior_timer is the pause before the first burst. burst_size 0 means no burst
                // is running, and refire_delay 0 lets a burst's first shot fire at once.
                behavior_timer = Random.Range(1f, 2.5f);
                burst_size = 0;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                enemy_count = 3;
                score_value = 750;
                hp = 130f * game.d_tough_hp[game.difficulty];
                explosion_dots = 30;
                refire_delay = 0;
                star_bonus = 3f;
            }
            #endregion
            #region Enemy 18 :: Blaster2
            else if (type == EnemyType.ET_BLASTER2)
            {
                // --  visual setup  --
                tex_index1 = 60;
                tex_index2 = 83;

                scale.x = 0.625f * 1.0f;
                scale.y = 0.625f * 1.0f;
                size = 40f;

                // --  stats  --
                max_speed = 4.5f * game.d_move_speed[game.difficulty];
                avoidance = 0.3f;
                friction.x = 0.05f;
                friction.y = 0.01f;
                mass = 90f;
                aware_recover = 0.05f;
                behavior_timer = Random.Range(1.5f, 2.5f);
                burst_size = 0;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                enemy_count = 4;
                score_value = 1000;
                hp = 250f * game.d_tough_hp[game.difficulty];
                explosion_dots = 50;
                refire_delay = 0;
                star_bonus = 4f;
            }
            #endregion
            #region Enemy 19 :: Boss 1
            else if (type == EnemyType.ET_BOSS1)
            {
                // --  visual setup  --
                tex_index1 = 61;
                tex_index2 = 84;

                scale.x = 0.6f * 1.0f;
                scale.y = 0.6f * 1.0f;
                size = 70f;

                // --  stats  --
                max_speed = 6f * game.d_move_speed[game.difficulty];
                avoidance = 0.1f;
                friction.x = 0.04f;
                friction.y = 0.02f;
                mass = 400f;
                aware_recover = 0.15f;
                // behavior_timer is the length of the first charge phase. When it runs out,
                // MaybeMove switches to a spin phase whose length is counted down in randomizer.
                behavior_timer = UnityEngine.Random.Range(4f, 5.5f);

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                // Damage (O_O)
                enemy_count = 10;
                score_value = 15000;
                // Boss HP is doubled when game.turbo is set, for example 5500 × d_boss_hp × 2.
                hp = 5500f * game.d_boss_hp[game.difficulty] * (game.turbo ? 2f : 1f);
                explosion_dots = 150;
                refire_delay = UnityEngine.Random.Range(85, 100);
                // boss true adds the HP meter below, switches to boss spawn effects, slows the
                // fade-in, caps awareness in Update and routes Destroy through the dying sequence.
                boss = true;
                star_bonus = 10f;
            }
            #endregion
            #region Enemy 20 :: Boss 2
            else if (type == EnemyType.ET_BOSS2)
            {
                // --  visual setup  --
                tex_index1 = 62;
                tex_index2 = 85;

                scale.x = 0.666667f;
                scale.y = 0.666667f;
                size = 80f;

                // --  stats  --
                max_speed = 2f * game.d_move_speed[game.difficulty];
                avoidance = 0.1f;
                friction.x = 0.1f;
                friction.y = 0.03f;
                mass = 500f;
                aware_recover = 0.15f;
                // behavior_timer is the wait in stage 0 before the fire-hose stage 1 begins.
                behavior_timer = UnityEngine.Random.Range(1f, 2.5f);

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                // Damage (O_O)
                enemy_count = 10;
                score_value = 25000;
                stage = 0;
                hp = 7500f * game.d_boss_hp[game.difficulty] * (game.turbo ? 2f : 1f);
                explosion_dots = 175;
                refire_delay = UnityEngine.Random.Range(5, 10);
                boss = true;
                star_bonus = 10f;
            }
            #endregion
            #region Enemy 21 :: Boss 3
            else if (type == EnemyType.ET_BOSS3)
            {
                // --  visual setup  --
                tex_index1 = 63;
                tex_index2 = 86;

                scale.x = 0.75f * 1.0f;
                scale.y = 0.75f * 1.0f;
                size = 90f;

                // --  stats  --
                max_speed = 12f * game.d_move_speed[game.difficulty];
                avoidance = 0.1f;
                friction.x = 0.1f;
                friction.y = 0.03f;
                mass = 500f;
                aware_recover = 0.2f;
                // behavior_timer counts the time spent in the current stage. behavior_timer2 is
                // both the orbit strength and the spin rate, and MaybeMove grows it from 0.2
                // toward d_boss3_spin.
                behavior_timer = 0f;
                behavior_timer2 = 0.2f;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                // Boss 3 counts as 15 in the tally, so it also drops 15 dots on death.
                enemy_count = 15;
                score_value = 50000;
                stage = 0;
                hp = 10000f * game.d_boss_hp[game.difficulty] * (game.turbo ? 2f : 1f);
                explosion_dots = 200;
                refire_delay = Random.Range(5, 10);
                boss = true;
                star_bonus = 10f;
            }
            #endregion
            #region Enemy 22 :: B1F
            else if (type == EnemyType.ET_B1_FLOATER)
            {
                // Boss 1 spawns these in pairs during its charge phase. It fades in from 0.3 with
                // no spawn effects and swapped colors, and scores 0, but with enemy_count 1 it
                // still drops a dot and a star bonus.
                this.tex_index1 = 68;
                this.tex_index2 = 91;

                // --  visual setup  --
                alpha = 0.3f;
                scale.x = 0.25f * 1.0f;
                scale.y = 0.25f * 1.0f;
                max_speed = 10f * game.d_move_speed[game.difficulty];
                size = 20f;

                // --  stats  --
                avoidance = 0.3f;
                enemy_count = 1;
                hp = 25f * game.d_mild_hp[game.difficulty];
                mass = 10f;
                aware_recover = 0.02f;
                friction.x = 0.03f;
                friction.y = 0.005f;
                friction.z = 0.002f;

                // Color
                this.color = game.C_red2;
                this.color2 = game.C_red1;
                color_glow = game.C_white;

                score_value = 0;
                explosion_dots = 5;
                spawn_effects = false;
                star_bonus = 1f;
            }
            #endregion
            #region Enemy 23 :: B3 Sat(ellite)
            else if (type == EnemyType.ET_B3_SAT)
            {
                // --  visual setup  --
                tex_index1 = 58;
                tex_index2 = 81;

                scale.x = 0.5f * 1.0f;
                scale.y = 0.5f * 1.0f;
                size = 30f;

                // --  stats  --
                max_speed = 7f * game.d_move_speed[game.difficulty];
                avoidance = 0.4f;
                friction.x = 0.05f;
                friction.y = 0.01f;
                mass = 400f;
                aware_recover = 0.2f;
                random_move = true;

                // color
                this.color = game.C_red1;
                this.color2 = game.C_red2;
                color_glow = game.C_white;

                score_value = 0;
                stage = 0;
                hp = 300f * game.d_tough_hp[game.difficulty];
                explosion_dots = 40;
                // Stores the Boss 3 slot so that MaybeMove can keep this satellite away from it.
                // FindBossNum matches on type alone, so the boss's Create must already have set
                // its type.
                target = FindBossNum();
                refire_delay = 40;
                star_bonus = 4f;
                explosion_arcs = 5;
            }
            #endregion
            #region Enemy 24 :: B3 Horde
            else if (type == EnemyType.ET_B3_HORDE)
            {
                // --  visual setup  --
                tex_index1 = 70;
                tex_index2 = 93;

                scale.x = 0.35f * 1.0f;
                scale.y = 0.35f * 1.0f;
                size = 23f;
                alpha = 0.3f;

                // --  stats  --
                max_speed = 10f * game.d_move_speed[game.difficulty];
                avoidance = 0.5f;
                friction.x = 0.05f;
                friction.y = 0.02f;
                mass = 5f;
                aware_recover = 0.05f;
                random_move = true;

                // color
                this.color = game.C_red2;
                this.color2 = game.C_red1;
                color_glow = game.C_white;

                score_value = 0;
                hp = 10f * game.d_mild_hp[game.difficulty];
                explosion_dots = 5;
                behavior_timer = 0f;
                spawn_effects = false;
            }
            #endregion
            #region Enemy 25 :: B2 Projectile
            else if (type == EnemyType.ET_B2_PROJ)
            {
                // --  visual setup  --
                tex_index1 = 57;
                tex_index2 = 80;

                alpha = 1f;
                scale.x = 0.25f * 1.0f;
                scale.y = 0.35f * 1.0f;
                size = 22f;

                // --  stats  --
                max_speed = 25f * game.d_move_speed[game.difficulty];
                // avoidance 0 means PushEnemy never moves the projectile, and enemy_count 0 keeps
                // it out of the tally, stars and dots. Its high mass also makes weapon knockback
                // weak.
                avoidance = 0f;
                friction.x = 0.05f;
                friction.y = 0.001f;
                friction.z = 0.0005f;
                mass = 200f;
                aware_recover = 1f;

                // color
                this.color = game.C_red2;
                this.color2 = game.C_red1;
                color_glow = game.C_white;

                enemy_count = 0;
                score_value = 0;
                hp = 140f * game.d_mild_hp[game.difficulty];
                explosion_dots = 5;
                spawn_effects = false;
                star_bonus = 0f;
            }
            #endregion

            // ==  Set some information/meta-info about the enemy object instance itself, related to the type we had selected.  ==

            // arc particle number
            if (explosion_arcs < 1)
            {
                // Examples: a Tank (enemy_count 2, arcs -1) gets 2 arcs, and a B2 projectile
                // (enemy_count 0) still gets 1; the Boulder's 4 and the satellite's 5 are kept.
                explosion_arcs = Mathf.Max(1, enemy_count);
            }

            // size routines
            scale.x = scale.x * 1.025f;
            scale.y = scale.y * 1.025f;
            // max_hp stores the difficulty-scaled HP at this point. Boss 2 escorts overwrite hp
            // after Create returns, so their max_hp keeps the plain Coward2 value.
            max_hp = hp;

            // additional properties
            color_bright = game.C_white;
            bright = 0f;
            // Squared once so that the overlap tests avoid square roots; size 22 gives 484.
            size_sq = size * size;

            // ==  Configure this object for use in the game!  ==
            // tell engine that it's ready
            alive = true;

            // update enemy count
            game.enemy_manager.enemy_count += enemy_count;

            // --  "post configuration"  --
            FaceClosestPlayer();

            // internal difficulty setting
            this.mass *= game.d_enemy_mass[game.difficulty];

            #region Boss Special Handling
            // The meter goes to ui_manager[1]. Destroy removes it with DestroyType both when the
            // dying sequence starts and at final removal.
            if (boss)
            {
                // check to add the boss hp bar!
                Vector2 meter_pos = Vector2.zero;

                // Only y is set, just under RGame.UI_TOP; x stays 0.
                meter_pos.y = RGame.UI_TOP + 52f;
                game.ui_manager[1].CreateUIElement(meter_pos, 7000, UIElementType.BOSS_METER);
            }
            #endregion

            #region Enemy Spawn Effects
            // Randomizer, B1 floater, B3 horde and B2 projectile set spawn_effects false and
            // appear without a burst.
            if (spawn_effects)
            {
                if (!boss)
                {
                    // Ring and crossbeam sizes grow with size: size 22 gives a ring of 0.62 to
                    // 1.02 and a first crossbeam of 0.52. The ring count of 1 + iparticle adds
                    // rings at higher particle settings.
                    game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position,
                                       1 + UnityManager.iparticle,
                                       0.4f + size * 0.01f, 0.8f + size * 0.01f,
                                       -0.04f, -0.025f,
                                       -3f, -1.5f,
                                       color, color2,
                                       0f, 0f);
                    game.pm_back.CreateParticles((int)AtlasIndex0.CROSSBEAM1, position,
                                       1,
                                       direction, 0f, -3f, 0f, 0f, 0.05f,
                                       Vector2.one * (0.3f + size * 0.01f),
                                       Vector2.one * -0.01f,
                                       color,
                                       0.1f);
                    // The second crossbeam starts at Mathf.PI, with the opposite-signed 0.05 and
                    // color2, as a mirror of the first.
                    game.pm_back.CreateParticles((int)AtlasIndex0.CROSSBEAM1, position,
                                       1,
                                       direction, 0f, -3f, 0f, Mathf.PI, -0.05f,
                                       Vector2.one * (0.35f + size * 0.01f),
                                       Vector2.one * -0.01f,
                                       color2,
                                       0.1f);
                }
                else
                {
                    // boss effect
                    game.audio.PlayCuePos((int)SoundEffect.boss_spawn1, position, 1f, 0f);
                    // Two boss_spawn1 cues that differ only in their last argument (0 and -0.25)
                    // are layered on top of each other.
                    game.audio.PlayCuePos((int)SoundEffect.boss_spawn1, position, 1f, -0.25f);
                    game.pm_back.CreateParticles((int)AtlasIndex0.CROSSBEAM1, position,
                                       1,
                                       direction, 0f, -2f, 0f, 0f, 0.05f,
                                       Vector2.one * 1.5f,
                                       Vector2.one * -0.01f,
                                       color,
                                       0.1f);
                    game.pm_back.CreateParticles((int)AtlasIndex0.CROSSBEAM1, position,
                                       1,
                                       direction, 0f, -2f, 0f, Mathf.PI, -0.05f,
                                       Vector2.one * 1.6f,
                                       Vector2.one * -0.01f,
                                       color2,
                                       0.1f);
                }
            }
            #endregion
        }

        /// <summary>
        /// Iterates through the enemies list and detects whether an enemy is a stage 3 (final) boss.
        /// </summary>
        /// <returns>The enemy's objects index (position in enemies array).</returns>
        public int FindBossNum()
        {
            // Scans every slot, dead ones included, and matches on type only, returning the first
            // match. When nothing matches it returns 0, which is also a valid slot index.
            for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
            {
                if (game.enemy_manager.enemy[i].type == EnemyType.ET_BOSS3)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Destroy the enemy (dying sequence, or die instantly).
        /// </summary>
        /// <param name="quick">Whether to skip the dramatic aspects of this function.</param>
        public void Destroy(bool quick)
        {
            // -- Boss Specific Routines --
            #region Boss Specific Routines
            if (boss && !quick)
            {
                // Bosses pass through this block on every non-quick call. The first call starts
                // the dying sequence, and later calls, made every frame from MaybeMove while dying
                // is set, advance it.
                if (!dying)
                {
                    // ==  The Kick-off Routine  ==
                    // start off the "dying spree"
                    dying = true;

                    // audio_boss_dying is set only when game.challenge is negative.
                    if (game.challenge < 0)
                    {
                        game.audio_boss_dying = true;
                    }
                    // Forces full visibility, including for a Boss 2 that was killed while faded
                    // out during a warp.
                    alpha = 1f;
                    // Ten seconds of dying. Each later call subtracts FRAMETIME_ACTUAL, and
                    // ApplyDamage takes off 0.00025 s per point of damage.
                    death_timer = 10.0f;

                    // the "flower exposion".
                    game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position,
                                       1 + UnityManager.iparticle,
                                       0.08f, 0.12f,
                                       0.06f, 0.09f,
                                       5f, 6f,
                                       color, color2,
                                       2f, 2.5f);
                    // inner ring particles
                    game.pm_back.CreateParticles((int)AtlasIndex0.CIRCLE1, position,
                                       explosion_dots / 4 + UnityManager.iparticle * 25,
                                       7.5f, 9.5f,
                                       0.1f, 0.03f,
                                       1f, -0.002f,
                                       color, color2);
                    // handle level
                    game.player_manager.ExplosionShake(position, 3.0f);
                    game.audio.PlayCuePos((int)SoundEffect.enemy_explode6, position, 1f, -0.25f);
                    game.audio.PlayCuePos((int)SoundEffect.enemy_explode5, position, 1f, -0.25f);

                    // remove boss bar
                    game.ui_manager[1].DestroyType(UIElementType.BOSS_METER);

                    // music change
                    game.MusicFadeOut(0.25f);
                    // The first ticking cue plays once death_timer falls below 10 − 0.5 = 9.5.
                    dying_sound_timer = 0.5f;
                }
                else
                {
                    // ==  Sequential Dying Sounds and effects  ==
                    if (death_timer > 0f)
                    {
                        // tick down the death bar 
                        death_timer -= RGame.FRAMETIME_ACTUAL;

                        // add ticking dying sounds and effects
                        if (death_timer < (10.0f - dying_sound_timer))
                        {
                            // Trace: the cue below 9.5 raises this to 1.0, the next plays below
                            // 9.0, and so on every half second. The cue's third and fourth
                            // arguments grow each time, starting at 0.9 and 0.05.
                            dying_sound_timer += 0.5f;
                            game.audio.PlayCuePos((int)SoundEffect.boss_dying1, position, 0.8f + (dying_sound_timer * 0.1f), dying_sound_timer * 0.05f);
                        }
                        // The particle count (int)(0.5 × (12 − death_timer)) grows from 1 with 10
                        // s left to 6 at 0, spawned at random points within half the boss's size.
                        game.pm_back.CreateParticles((int)AtlasIndex0.CIRCLE1, position + game.RandomUnitVector() * Random.Range(0f, size * 0.5f),
                                           (int)(0.5f * (12f - death_timer)),
                                           6f, 7.5f,
                                           0.1f, 0.02f,
                                           1f, -0.002f,
                                           color, color2);

                        // More rotation, movement and environment jitters
                        rotation += 0.02f * (10f - death_timer);
                        // Spin, drift and screen shake all grow as the timer falls. With 5 s left,
                        // rotation gains 0.1 per call, the random push is 0.25 and the shake is
                        // 0.6.
                        AddMotion(game.RandomUnitVector() * (0.05f * (10f - death_timer)));
                        game.player_manager.ExplosionShake(position, 0.1f * (11f - death_timer));
                    }
                }
            }
            #endregion

            // here is where boss will get destroyed after dying
            if ((!boss && alive) || (boss && ((death_timer <= 0f) || quick)))
            {
                // tell boss that there's no more Boss Meter needed
                if (boss)
                {
                    // Create added the boss meter to ui_manager[1]. Kick-off removes it there too,
                    // but a quick kill skips kick-off.
                    game.ui_manager[1].DestroyType(UIElementType.BOSS_METER);
                }

                // A non-boss is removed only while alive, so several Destroy calls in one frame
                // (contact plus damage, for example) count once. A boss is removed when its death
                // timer has run out or on a quick kill.
                alive = false;

                // update enemy tally
                game.enemy_manager.num_enemies--;
                // Both tallies drop here: num_enemies by one and enemy_count by this enemy's
                // weight. Boss 2 escorts add their extra 1 separately in MaybeMove, so subtracting
                // their 2 balances out.
                game.enemy_manager.enemy_count -= this.enemy_count;


                // we will give the player extra points for harder modes.
                int my_score;
                // Difficulty 0 pays nothing, 1 and 5 pay half, 6 pays double and the rest pay the
                // base value. score_modifier[num_cheats] then scales the result, so a Tank (300)
                // at difficulty 1 gives 150 × modifier, truncated to an int.
                if (game.difficulty == 0)
                {
                    my_score = 0;
                }
                else if (game.difficulty == 5 || game.difficulty == 1)
                {
                    my_score = score_value / 2;
                }
                else if (game.difficulty == 6)
                {
                    my_score = score_value * 2;
                }
                else
                {
                    my_score = score_value;
                }
                my_score = (int)(my_score * game.score_modifier[game.num_cheats]);

                // we add the score to the current score_total, and the stats_enemies_destroyed to cash in stats for later display
                if (!quick)
                {
                    // Quick removals award no score, stats, drops, stars or achievements and play
                    // no explosion cue, but they still update the tallies and show particles.
                    game.score_total += my_score;
                    game.stats_enemies_destroyed += 1;
                }

                // drop item!
                if (!quick)
                {
                    // --  Star Drops and Streak Handling  --
                    #region Item Drops and Star Bonuses
                    if (this.enemy_count > 0)
                    {
                        // add star bonus!
                        game.AddStarBonus(star_bonus * 0.005f);
                        // The star bonus added above is star_bonus × 0.005, so a Tank2 gives 0.015
                        // and a boss 0.05. kill_streak also rises only for enemies that count.
                        game.kill_streak++;

                        // actual dots!
                        for (int j = 0; j < this.enemy_count; j++)
                        {
                            // One DOT item per unit of enemy_count, all at this position: a
                            // Blaster2 drops 4 and Boss 3 drops 15.
                            game.item_manager.CreateItem(position, ItemType.DOT);
                        }
                    }
                    #endregion

                    // These run for every non-quick removal, including enemies with enemy_count 0
                    // such as Boulders and B2 projectiles.
                    game.achievements.AchieveAdd((int)AchieveType.KILL_X_ENEMIES);
                    game.KillEnemyInARow();
                }

                #region "Little Enemy" explosions (non-bosses)
                if (!boss)
                {
                    // c grows slightly with explosion_dots (1.016 for 8 dots, 1.1 for 50) and
                    // scales the flower burst and arcs. The streak count 2 + dots / 2 + iparticle
                    // × (1 + dots / 3) uses integer division, so 8 dots with iparticle 1 give 9.
                    // The flower gets one extra ring at 20 dots or more.
                    float c = 1f + 0.002f * explosion_dots;
                    // arcs
                    game.pm_back.CreateParticles((int)AtlasIndex0.WEAPON_FIRE1A, position,
                                       2 + (explosion_dots / 2) + UnityManager.iparticle * (1 + (explosion_dots / 3)),
                                       7f, 12f,
                                       0.05f, 0.01f,
                                       new Vector2(0.6f, 2f), new Vector2(-0.0012f, -0.001f),
                                       1f, 0.01f,
                                       color, color2);

                    // flower burst!
                    game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position,
                                       1 + UnityManager.iparticle + ((explosion_dots < 20) ? 0 : 1),
                                       0.05f * c, 0.1f * c,
                                       0.03f * c, 0.04f * c,
                                       5f, 6f,
                                       color, color2,
                                       2f, 2.5f);

                    // inner ring particles
                    game.pm_back.CreateParticles((int)AtlasIndex0.ARC1, position,
                                       1 + explosion_arcs + UnityManager.iparticle * explosion_arcs / 3,
                                       1.5f * c, 3.5f * c,
                                       0.2f * c, 0.2f * c,
                                       Vector2.one * (c), new Vector2(0.003f * c, 0.002f * c),
                                       1f, 0.015f,
                                       color, color2);


                    // sounds!
                    if (!quick)
                    {
                        // Shake strength is dots / 50 with a floor of 0.2, so anything under 10
                        // dots shakes at 0.2 and a Blaster2's 50 dots give 1.
                        game.player_manager.ExplosionShake(position, Mathf.Max(0.2f, explosion_dots / 50f));

                        // A destruction cue plays only while the manager's destroy_sounds counter
                        // is under 2, and each cue played adds one to it.
                        if (game.enemy_manager.destroy_sounds < 2)
                        {
                            // Creepers and satellites always use explode4. Other types pick a cue
                            // by base score_value, so a Floater (150) plays explode2 and
                            // zero-score spawns such as B1 floaters play explode1.
                            if ((type == EnemyType.ET_CREEPER) || (type == EnemyType.ET_B3_SAT))
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_explode4, position, 0.86f, Random.Range(-0.1f, 0.11f));                            // sort of long "bell"
                            }
                            else if (score_value < 100)
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_explode1, position, 0.8f, Random.Range(-0.1f, 0.14f));                             // tiny "ding"
                            }
                            else if (score_value < 250)
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_explode2, position, 0.82f, Random.Range(-0.1f, 0.13f));                            // small "ding"
                            }
                            else if (score_value < 500)
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_explode3, position, 0.84f, Random.Range(-0.1f, 0.12f));                            // tiny "bell"
                            }
                            else if (score_value < 1000)
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_explode4, position, 0.86f, Random.Range(-0.1f, 0.11f));                            // sort of long "bell"
                            }
                            else
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_explode5, position, 0.88f, Random.Range(-0.1f, 0.1f));
                            }
                            game.enemy_manager.destroy_sounds++;
                        }
                    }
                }
                #endregion

                #region Boss Explosions
                else
                {
                    // ==  Boss "Animated" Destruction   ==
                    // Boss Explode!!!!
                    game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position,
                                       2 + UnityManager.iparticle,
                                       0.08f, 0.12f,
                                       0.06f, 0.09f,
                                       5f, 6f,
                                       color, color2,
                                       2f, 2.5f);

                    // inner ring particles
                    game.pm_back.CreateParticles((int)AtlasIndex0.CIRCLE1, position,
                                       (explosion_dots / 3) + UnityManager.iparticle * (explosion_dots / 3),
                                       8.5f, 10.5f,
                                       0.1f, 0.03f,
                                       0.9f, -0.002f,
                                       color, color2);
                    // second more lively inner ring particles
                    game.pm_back.CreateParticles((int)AtlasIndex0.CIRCLE1, position,
                                       (explosion_dots / 3) + UnityManager.iparticle * (explosion_dots / 3),
                                       0.5f, 7.5f,
                                       0.1f, 0.02f,
                                       0.75f, -0.002f,
                                       color, color2);

                    // the mighty arc explode!
                    game.pm_back.CreateParticles((int)AtlasIndex0.WEAPON_FIRE1A, position,
                                       explosion_dots + UnityManager.iparticle * (explosion_dots / 3),
                                       10f, 20f,
                                       0.06f, 0.013f,
                                       new Vector2(0.6f, 3f), new Vector2(-0.001f, -0.001f),
                                       1f, 0.01f,
                                       color, color2);
                    // Radiating circle that comes out of explosion (or "shockwave")
                    game.CreateExplosion(position, 10f + 4f * explosion_dots, 200f, 10f + 4 * explosion_dots, 0f, color);

                    // noisy!
                    if (!quick)
                    {
                        // Unlike the non-boss branch, the boss particles, shockwave and
                        // bg_fill_flash run even on a quick kill; only this cue is skipped. The
                        // shockwave's first and fourth arguments are 10 + 4 × dots, which is 610
                        // for Boss 1's 150.
                        game.audio.PlayCuePos((int)SoundEffect.boss_explode2, position, 1f, 0f);
                    }

                    // flash!
                    game.bg_fill_flash = 1f;
                }
                #endregion


                // -- Special Routines --
                #region Boulder ==> Item Drop
                if ((this.type == EnemyType.ET_BOULDER) && (!quick))
                {
                    // full item drop heap spawn thing.
                    game.item_manager.SpawnUpgrade(position);
                }
                #endregion
                #region Wanderer ==> Spawn 4 Randomizers
                else if ((this.type == EnemyType.ET_WANDERER) && (!quick))
                {
                    // A Wanderer's death scatters four Randomizers within 15 units of its position
                    // through CreateEnemy. This happens after this enemy has left the tallies.
                    for (int i = 0; i < 4; i++)
                    {
                        Vector2 loc = position + (game.RandomUnitVector() * 15);
                        game.enemy_manager.CreateEnemy(loc, EnemyType.ET_RANDOMIZER);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Update the position, rotation, and behavior of this enemy. Also handles various special states, status effects, etc.
        /// </summary>
        public void Update()
        {
            // -- Visual Effects and Status --
            if ((alpha < 1f) && (!warping)) // fade in
            {
                // Non-bosses fade in over 50 frames from 0, or 35 from 0.3. Bosses take 100 frames
                // and emit arc and crossbeam particles every frame while fading. The warping check
                // leaves Boss 2 in control of its own alpha.
                if (!boss)
                {
                    alpha = Mathf.Min(alpha + 0.02f, 1f);
                }
                else
                {
                    alpha = Mathf.Min(alpha + 0.01f, 1f);

                    game.pm_back.CreateParticles((int)AtlasIndex0.ARC1, position,
                                       1,
                                       0f * Vector2.one, 0f,
                                       3f, 0f,
                                       Random.Range(0f, 2f * Mathf.PI), 0f,
                                       (0.2f + alpha) * Vector2.one,
                                       Random.Range(0.04f, 0.06f) * Vector2.one,
                                       Color.Lerp(color2, color, Random.Range(0f, 1f)),
                                       1f + alpha);

                    // AlternatingBool(11) picks which of the two crossbeam variants to emit each
                    // frame.
                    if (game.AlternatingBool(11))
                    {
                        game.pm_back.CreateParticles((int)AtlasIndex0.CROSSBEAM1, position,
                                           1,
                                           direction, 0f, -5f, 0f, Random.Range(0f, 2f * Mathf.PI), 0.04f * alpha,
                                           1f * Vector2.one,
                                           -0.01f * Vector2.one,
                                           color,
                                           0.1f);
                    }
                    else
                    {
                        game.pm_back.CreateParticles((int)AtlasIndex0.CROSSBEAM1, position,
                                           1,
                                           direction, 0f, -5f, 0f, Random.Range(0f, 2f * Mathf.PI), -0.04f * alpha,
                                           1.2f * Vector2.one,
                                           -0.01f * Vector2.one,
                                           color2,
                                           0.1f);
                    }
                }
            }

            // -- Awareness --
            if ((alpha > 0.995f) || !boss)
            {
                // Bosses gain awareness only once fully faded in and never go above 0.5, which
                // halves their awareness-scaled steering. Non-bosses reach 1, a Floater after 50
                // frames.
                aware = Mathf.Min(aware + aware_recover, 1f);
                if (boss)
                {
                    aware = Mathf.Min(0.5f, aware); // bosses are very slow to warm up!
                }
            }

            // ==  Movement  ==
            // (main enemy routines next to their movements here)
            MaybeMove();

            // -- Shooting Lasers at You --
            MaybeFire();

            // -- World Boundries Pings Back --
            if (CollideWithBorders())
            {
                // When CollideWithBorders reports a hit, spiders pick a fresh waypoint within ±200
                // on each axis, and B2 projectiles go through a normal non-quick Destroy.
                if (type == EnemyType.ET_SPIDER)
                {
                    move_target.x = Random.Range(-200f, 200f);
                    move_target.y = Random.Range(-200f, 200f);
                }
                // bullet should be destroyed if colliding with map
                else if (type == EnemyType.ET_B2_PROJ)
                {
                    Destroy(false);
                }
            }
            // Runs after every steering and firing push for this frame has been added.
            UpdateMotionComplex();

            // fade the damage flash
            flash = Mathf.Max(flash - 0.2f, 0f);
        }

        /// <summary>
        /// Move or alter the moving trajectory of this enemy. Called once per frame.
        /// </summary>
        public void MaybeMove()
        {
            // Each case combines small per-frame pushes. Most strengths are multiplied by aware
            // and by d_move_speed, so with awareness at 0, after a spawn or a hard stun, the enemy
            // mostly coasts.
            switch (type)
            {
                // ==  NON-BOSSES  ==
                case EnemyType.ET_FLOATER:
                    // Floaters spin in proportion to their speed; a speed of 6 adds 0.2 rad per
                    // frame.
                    MoveTowardsPlayer(0.15f * aware
                                      * game.d_move_speed[game.difficulty]);
                    AddRotation(speed / 30f);
                    break;
                case EnemyType.ET_FLOATER2:
                    MoveTowardsPlayer(0.19f * aware
                                            * game.d_move_speed[game.difficulty]);
                    AddRotation(speed / 30f);
                    break;
                case EnemyType.ET_COWARD:
                    // Coward: it strafes sideways at randomizer strength, backs off inside 150,
                    // closes in beyond 300, turns to face the player, and switches strafe side
                    // when nearly stopped.
                    MoveSideways(random_move, randomizer * aware
                                                * game.d_move_speed[game.difficulty],
                                                1.6f);
                    MoveRangePlayer(0.3f * aware, 150f,
                                        0.25f * aware, 300f, true);
                    // The flip timer runs only while speed is under 3, and each flip sets a fresh
                    // timer of 0.4 to 1.0 s.
                    MaybeChangeDirection(3.0f, 0.4f, 1.0f);
                    break;
                case EnemyType.ET_COWARD2:
                    MoveSideways(random_move, randomizer * aware
                                                * game.d_move_speed[game.difficulty],
                                                0.8f);
                    MoveRangePlayer(0.4f * aware, 250f,
                                        0.25f * aware, 450f, true);
                    MaybeChangeDirection(4f, 0.3f, 0.5f);
                    break;
                case EnemyType.ET_TANK:
                    // Tank: it turns toward the player, then thrusts along its own facing until it
                    // is within 350.
                    SmoothTurnTowardsPlayer(0.25f * aware
                                                * game.d_move_speed[game.difficulty],
                                                0.07f * aware);
                    MoveForwardRange(0.3f * aware
                                                * game.d_move_speed[game.difficulty], 350f);
                    break;
                case EnemyType.ET_TANK2:
                    SmoothTurnTowardsPlayer(0.3f * aware
                                                * game.d_move_speed[game.difficulty],
                                                0.06f * aware);
                    MoveForwardRange(0.2f * aware
                                                * game.d_move_speed[game.difficulty], 450f);
                    break;
                case EnemyType.ET_BOULDER:
                    // The Boulder ignores awareness: a slow orbit, a slight pull toward the player
                    // and a constant spin. AdjustSize pins its scale to 0.6667 and its size to
                    // about 44 every frame.
                    MoveCircular(0.08f
                                 * game.d_move_speed[game.difficulty], 0.01f);
                    MoveTowardsPlayer(0.03f
                                                   * game.d_move_speed[game.difficulty]);
                    AddRotation(0.02f);
                    AdjustSize(0.6667f, 66f);
                    break;
                case EnemyType.ET_WANDERER:
                    // Wanderer: it roams between random waypoints, keeps 200 to 600 from the
                    // player and orbits, with each push weighted by awareness.
                    MoveDirectionRandom(0.1f * aware, 3f, 7f);
                    MoveRangePlayer(0.2f * aware, 200f,
                                        0.2f * aware
                                            * game.d_move_speed[game.difficulty], 600f,
                                        false);
                    MoveCircular(0.3f * aware
                                 * game.d_move_speed[game.difficulty], 0.05f);
                    AddRotation(-0.06f);
                    break;
                case EnemyType.ET_RANDOMIZER:
                    MoveDirectionRandom(0.05f * aware, 3f, 7f);
                    MoveRangePlayer(0.05f * aware, 100f,
                                        0.25f * aware
                                            * game.d_move_speed[game.difficulty], 300f,
                                        false);
                    MoveCircular(0.25f * aware
                                                       * game.d_move_speed[game.difficulty],
                                                      0.03f);
                    AddRotation(-0.09f);
                    break;
                case EnemyType.ET_SPIDER:
                    // Spider: MoveDirectionRandomSplit alternates sideways waypoints and breeding,
                    // while randomizer, its approach strength, keeps growing.
                    MoveDirectionRandomSplit(0.2f * aware, 3f, 4f);
                    MoveTowardsPlayer(randomizer * aware
                                      * game.d_move_speed[game.difficulty]);
                    AddRotation(-speed / 40f);
                    break;
                case EnemyType.ET_STREAKER:
                    // Streaker: it keeps 350 to 550 from the player and turns with a cap of
                    // (max_speed − speed / max_speed) × 0.55 × aware, about 8.5 at speed 8 with
                    // max 16. It then either slides toward a point behind the player or charges
                    // once its timer runs out.
                    MoveRangePlayer(0.15f * aware, 350f, 0.1f * aware, 550f,
                                    false);
                    SmoothTurnTowardsPlayer((max_speed - (speed / max_speed))
                                                           * 0.55f
                                                           * aware, 0.1f * aware);
                    MoveTowardsPlayerRearMaybeCharge(0.2f * aware,
                                                                      350f, 250f,
                                                                      10f,
                                                                     0.8f * aware
                                                                      * game.d_move_speed[game.difficulty]);
                    break;
                case EnemyType.ET_STREAKER2:
                    MoveRangePlayer(0.1f * aware, 450f, 0.1f * aware, 650f,
                                    false);
                    SmoothTurnTowardsPlayer((max_speed - (speed / max_speed))
                                                                * 0.45f
                                                                * aware, 0.1f * aware);
                    MoveTowardsPlayerRearMaybeCharge(0.3f * aware,
                                                                      350f, 350f,
                                                                      10f,
                                                                      0.9f * aware
                                                                      * game.d_move_speed[game.difficulty]);
                    break;
                case EnemyType.ET_HULK:
                    // Hulk: it stays 300 to 500 from the player while drifting toward whichever
                    // side point is nearer; MaybeFire adds its flak.
                    MoveRangePlayer(0.12f * aware, 300f,
                                        0.18f * aware, 500f, true);
                    MoveTowardsPlayerSide(0.15f * aware
                                          * game.d_move_speed[game.difficulty], 400f);
                    break;
                case EnemyType.ET_HULK2:
                    MoveRangePlayer(0.1f * aware, 300f,
                                        0.15f * aware, 550f, true);
                    MoveTowardsPlayerSide(0.12f * aware
                                          * game.d_move_speed[game.difficulty], 500f);
                    break;
                case EnemyType.ET_HORDE:
                    // The horde timer only counts up here, so the pull beyond 50 units grows with
                    // age: once the timer reaches 10 it is 0.5 × aware × d_move_speed, on top of a
                    // fixed 0.15 × aware pull beyond 500.
                    behavior_timer += RGame.FRAMETIME_ACTUAL;
                    MoveCircular(0.3f * aware
                                 * game.d_move_speed[game.difficulty], 0.08f);
                    AddRotation(0.16f);
                    MoveRangePlayer(0f, 0f,
                                        behavior_timer * 0.05f * aware *
                                        game.d_move_speed[game.difficulty], 50f,
                                        false);
                    MoveRangePlayer(0f, 0f, 0.15f * aware, 500f, false);
                    break;
                case EnemyType.ET_CREEPER:
                    // The Creeper's pull beyond 20 units grows with behavior_timer, which
                    // MoveTowardsSlowPlayerRear raises faster while the player is slow. It also
                    // drifts toward a point 400 behind the player.
                    behavior_timer += RGame.FRAMETIME_ACTUAL;
                    MoveRangePlayer(0f, 0f,
                                        behavior_timer * 0.03f * aware *
                                        game.d_move_speed[game.difficulty], 20f, true);
                    MoveTowardsSlowPlayerRear(0.05f * aware
                                              * game.d_move_speed[game.difficulty], 400f);
                    break;
                case EnemyType.ET_BLASTER:
                    // Three checks push the blaster away from points 150, 350 and 550 along the
                    // player's rotation vector whenever it is within 200 of one. Meanwhile it
                    // closes in beyond 550 and faces the player.
                    AvoidPlayerFront(0.15f * aware
                                                * game.d_move_speed[game.difficulty], 150f, 200f);
                    AvoidPlayerFront(0.125f * aware
                                                * game.d_move_speed[game.difficulty], 350f, 200f);
                    AvoidPlayerFront(0.1f * aware
                                                * game.d_move_speed[game.difficulty], 550f, 200f);
                    MoveRangePlayer(0f, 0f, 0.1f * aware, 550f, true);
                    SmoothTurnTowardsPlayer(0.2f * aware
                                                * game.d_move_speed[game.difficulty],
                                                0.07f * aware);
                    break;
                case EnemyType.ET_BLASTER2:
                    AvoidPlayerFront(0.125f * aware
                                                * game.d_move_speed[game.difficulty], 150f, 220f);
                    AvoidPlayerFront(0.11f * aware
                                                * game.d_move_speed[game.difficulty], 350f, 220f);
                    AvoidPlayerFront(0.1f * aware
                                                * game.d_move_speed[game.difficulty], 550f, 220f);
                    MoveRangePlayer(0f, 0f, 0.1f * aware, 600f, true);
                    SmoothTurnTowardsPlayer(0.18f * aware
                                                * game.d_move_speed[game.difficulty],
                                                0.06f * aware);
                    break;
                case EnemyType.ET_BOSS1:
                    // Each boss case calls Destroy(false) while dying is set; these calls advance
                    // the death sequence frame by frame.
                    if (dying)
                    {
                        Destroy(false);
                    }
                    else if (alpha > 0.995f)
                    {
                        MoveRangePlayer(0.12f * aware, 300f,
                                            0.1f * aware, 500f, false);
                        // Boss 1 alternates a charge phase (behavior_timer counting down, turning
                        // and thrusting while farther than 400) with a spin phase (randomizer
                        // counting down). MaybeFire checks behavior_timer > 0 to choose floaters
                        // and shots or rapid lasers.
                        if (behavior_timer > 0f)
                        {
                            SmoothTurnTowardsPlayer(0.02f + (0.05f * aware),
                                                    0.02f + (0.03f * aware));       // accel
                            MoveForwardRange(0.12f * aware
                                                        * game.d_move_speed[game.difficulty],
                                                        400f);
                            behavior_timer -= RGame.FRAMETIME_ACTUAL;
                            if (behavior_timer < 0f)
                            {
                                // Entering the spin phase: 3 to 3.5 s of spinning, with the first
                                // laser volley 30 calls later.
                                randomizer = Random.Range(3f, 3.5f);                                                    // spin
                                refire_delay = 30;
                            }
                        }
                        else
                        {
                            AddRotation(0.15f);
                            randomizer -= RGame.FRAMETIME_ACTUAL;
                            if (randomizer < 0f)
                            {
                                // Back to charging for 5 to 6 s, with the first volley after 60
                                // calls.
                                behavior_timer = Random.Range(5f, 6f);                                                  // move at player
                                refire_delay = 60;
                            }
                        }
                    }
                    else
                    {
                        // Until it is fully faded in, Boss 1 only turns to face the player.
                        SmoothTurnTowardsPlayer(0.02f + (0.05f * aware),
                                                0.02f + (0.03f * aware));                       // accel
                    }
                    break;
                case EnemyType.ET_B1_FLOATER:
                    MoveTowardsPlayer(0.2f * aware
                                      * game.d_move_speed[game.difficulty]);
                    AddRotation(speed / 45f);
                    break;

                // ==  BOSS STAGE 2  ==
                case EnemyType.ET_BOSS2:
                    if (dying)
                    {
                        Destroy(false);
                    }
                    else
                    {
                        // Boss 2 always turns toward the player. Its stage machine runs wait (0),
                        // fire hose while watching for a close player (1), fade out (2), fade in
                        // at a new spot (3), then back to 0.
                        SmoothTurnTowardsPlayer((0.1f + (0.1f * aware))
                                                    * game.d_move_speed[game.difficulty],
                                                    0.3f + (0.04f * aware));
                        behavior_timer -= RGame.FRAMETIME_ACTUAL;
                        switch (stage)
                        {
                            case 0:
                                if (behavior_timer < 0f)
                                {
                                    stage = 1;
                                    behavior_timer = Random.Range(1.3f, 1.7f);
                                }
                                break;
                            case 1:
                                // Stage 1 ends only after its timer has run out and a player is
                                // within 350; until then MaybeFire keeps releasing B2 projectiles.
                                if (behavior_timer < 0f && MaybeWarp(350f))
                                {
                                    stage = 2;
                                    // refire_delay 5 lets the stage-2 sun flare in MaybeFire go
                                    // off a few frames into the fade-out. warping stops Update's
                                    // fade-in from working against the fade.
                                    refire_delay = 5;
                                    warping = true;
                                }
                                break;
                            case 2:                                                                                         // WARP OUT
                                // Alpha drops by 0.1 per frame, so starting from 1 it takes about
                                // ten frames to fall under 0.1.
                                alpha -= 0.1f;
                                if (alpha < 0.1f)
                                {
                                    stage = 3;
                                    game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position,
                                                       2 + UnityManager.iparticle * 2,
                                                       0.2f, 0.3f,
                                                       0.03f, 0.06f,
                                                       2.5f, 3.0f,
                                                       color, color2,
                                                       0.9f, 1.4f);
                                    game.pm_back.CreateParticles((int)AtlasIndex0.CROSSBEAM1, position,
                                                       1,
                                                       direction, 0f, -3f, 0f, 0f, 0.05f,
                                                       1f * Vector2.one,
                                                       -0.015f * Vector2.one,
                                                       color,
                                                       0.1f);
                                    game.pm_back.CreateParticles((int)AtlasIndex0.CROSSBEAM1, position,
                                                       1,
                                                       direction, 0f, -3f, 0f, Mathf.PI, -0.05f,
                                                       1.2f * Vector2.one,
                                                       -0.015f * Vector2.one,
                                                       color2,
                                                       0.1f);

                                    // spawn escorts
                                    for (int i = Mathf.Min(3, game.difficulty), j = 0; j < i; j++)
                                    {
                                        // There are up to min(3, difficulty) escort attempts, and
                                        // each one goes ahead only while the manager's enemy_count
                                        // tally is below twice that number.
                                        if (game.enemy_manager.enemy_count < (i * 2))
                                        {
                                            Vector2 p = game.RandomUnitVector()
                                                        * Random.Range(50f, 100f);
                                            int new_enemy = game.enemy_manager.CreateEnemy(position + p,
                                                                            EnemyType.ET_COWARD2);
                                            // CreateEnemy returns -1 when no enemy was made.
                                            // Otherwise the new Coward2 is turned into a heavier,
                                            // tougher escort with swapped colors and no score.
                                            if (new_enemy > -1)
                                            {
                                                game.enemy_manager.enemy[new_enemy].score_value = 0;
                                                game.enemy_manager.enemy[new_enemy].color = game.C_red2;
                                                game.enemy_manager.enemy[new_enemy].color2 = game.C_red1;
                                                game.enemy_manager.enemy[new_enemy].hp = 60f * game.d_tough_hp[game.difficulty];
                                                game.enemy_manager.enemy[new_enemy].enemy_count = 2;
                                                // Create added the default count of 1 to the tally.
                                                game.enemy_manager.enemy_count += 1;
                                                // size and scale are enlarged after Create, so
                                                // size_sq keeps the unscaled Coward2 value.
                                                game.enemy_manager.enemy[new_enemy].size = game.enemy_manager.enemy[new_enemy].size * 1.2f;
                                                game.enemy_manager.enemy[new_enemy].scale = game.enemy_manager.enemy[new_enemy].scale * 1.2f;
                                                game.enemy_manager.enemy[new_enemy].mass = game.enemy_manager.enemy[new_enemy].mass * 3f;
                                                game.enemy_manager.enemy[new_enemy].randomizer = game.enemy_manager.enemy[new_enemy].randomizer * 0.75f;
                                                game.enemy_manager.enemy[new_enemy].friction.x = 0.06f;
                                                game.enemy_manager.enemy[new_enemy].friction.y = 0.02f;
                                                game.enemy_manager.enemy[new_enemy].bounce = 0.85f;
                                                game.enemy_manager.enemy[new_enemy].avoidance = 0.55f;
                                            }
                                        }
                                    }
                                    // WarpLocation picks a spot about 500 or more from the nearest
                                    // player, lowering that distance on retries. The arrival
                                    // effects are then drawn at the new position.
                                    position = WarpLocation(500f);
                                    game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position,
                                                       2 + UnityManager.iparticle * 2,
                                                       1.5f, 1.8f,
                                                       -0.12f/2f, -0.08f/2f,
                                                       -2.2f, -1.5f,
                                                       color, color2,
                                                       0f, 0f);
                                    game.pm_back.CreateParticles((int)AtlasIndex0.CROSSBEAM1, position,
                                                       1,
                                                       direction, 0f, -3f, 0f, 0f, 0.05f,
                                                       1f * Vector2.one,
                                                       -0.01f * Vector2.one,
                                                       color,
                                                       0.1f);
                                    game.pm_back.CreateParticles((int)AtlasIndex0.CROSSBEAM1, position,
                                                       1,
                                                       direction, 0f, -3f, 0f, Mathf.PI, -0.05f,
                                                       1.2f * Vector2.one,
                                                       -0.01f * Vector2.one,
                                                       color2,
                                                       0.1f);
                                }
                                break;
                            case 3:                                                                                             // WARP IN
                                // The warp-in raises alpha by 0.1 per frame. At 1 it clears
                                // warping and returns to stage 0 with a 1 to 1.25 s wait.
                                alpha += 0.1f;
                                if (alpha >= 1f)
                                {
                                    warping = false;
                                    alpha = 1f;
                                    stage = 0;
                                    behavior_timer = Random.Range(1.0f, 1.25f);
                                }
                                break;
                        }
                    }
                    break;

                // ==  BOSS 2 projectile  ==
                case EnemyType.ET_B2_PROJ:
                    // The B2 projectile pushes along direction every frame. On frames when
                    // iparticle > 1 or frame_counter_2 is 1, it also leaves a trail 30 units
                    // behind itself.
                    AddMotion(direction * 1f
                              * game.d_move_speed[game.difficulty]);
                    Vector2 v = Vector2.zero;
                    Vector2 t = Vector2.zero;
                    v.x = 0.15f;
                    v.y = 0.4f;
                    t.x = -0.005f;
                    if ((UnityManager.iparticle > 1) || (game.frame_counter_2 == 1))
                    {
                        game.pm_back.CreateParticles((int)AtlasIndex0.WEAPON_FIRE2A, position - (direction * 30f), 1, direction, 0f, 3.5f, 0f, game.VectorToAngle(direction) + Mathf.PI, 0f, v, t, color, 1f);
                    }
                    break;

                // ==  BOSS STAGE 3  ==
                case EnemyType.ET_B3_HORDE:
                    // Same pattern as the Horde case, with slightly different weights and a 450
                    // outer pull.
                    behavior_timer += RGame.FRAMETIME_ACTUAL;
                    MoveCircular(0.25f * aware
                                 * game.d_move_speed[game.difficulty], 0.09f);
                    AddRotation(0.18f);
                    MoveRangePlayer(0f, 0f,
                                        behavior_timer * 0.04f * aware *
                                        game.d_move_speed[game.difficulty], 50f,
                                        false);
                    MoveRangePlayer(0f, 0f, 0.15f * aware, 450f, false);
                    break;
                case EnemyType.ET_B3_SAT:
                    // Satellite: it faces the player and keeps away from the Boss 3 slot within
                    // 350. With fewer than 5 enemies left it backs off from the player within 250;
                    // otherwise it approaches.
                    SmoothTurnTowardsPlayer(0.25f * aware
                                            * game.d_move_speed[game.difficulty],
                                            0.07f * aware);
                    AvoidPosition(game.enemy_manager.enemy[target].position, 1f,
                                  350f);
                    if (game.enemy_manager.num_enemies < 5)
                    {
                        AvoidPosition(game.ClosestPlayerPosition(position),
                                      0.15f, 250f);
                    }
                    else
                    {
                        MoveTowardsPlayer(0.1f * aware
                                          * game.d_move_speed[game.difficulty]);
                    }
                    MoveCircular(0.09f * aware
                                 * game.d_move_speed[game.difficulty], 0.05f);
                    break;
                case EnemyType.ET_BOSS3:
                    if (dying)
                    {
                        Destroy(false);
                    }
                    else if (alpha > 0.995f)
                    {
                        // Boss 3 counts behavior_timer up every frame and grows behavior_timer2 by
                        // 0.0005 per frame until it reaches d_boss3_spin; going from 0.2 to 0.5
                        // takes 600 frames.
                        behavior_timer += RGame.FRAMETIME_ACTUAL;
                        if (behavior_timer2 < game.d_boss3_spin[game.difficulty])
                        {
                            behavior_timer2 += 0.0005f;
                        }

                        // Cycle: ring fire for 4 s (stage 0), one frame spawning two satellites at
                        // x = ±200 when fewer than 5 enemies exist (stage 1), then stage 2 until
                        // the timer passes 4 again. Leaving stage 0 sets refire_delay to 60.
                        if (stage == 0)
                        {
                            if (behavior_timer > 4f)
                            {
                                stage = 1;
                                refire_delay = 60;
                                behavior_timer = 0f;
                            }
                        }
                        else if (stage == 1)
                        {
                            // spawn satellites!
                            stage = 2;
                            if (game.enemy_manager.num_enemies < 5)
                            {
                                game.enemy_manager.CreateEnemy(Vector2.right * -200,
                                                EnemyType.ET_B3_SAT);
                                game.enemy_manager.CreateEnemy(Vector2.right * 200,
                                                EnemyType.ET_B3_SAT);
                                game.audio.PlayCuePos((int)SoundEffect.enemy_spawn1, position, 0.5f, 0.4f);
                            }
                        }
                        else if (behavior_timer > 4f)
                        {
                            // reset!
                            stage = 0;
                            behavior_timer = 0f;
                        }

                        // Boss 3 is pulled toward the origin at a fixed 0.3 and orbits with
                        // strength behavior_timer2, spinning faster as that value grows.
                        MoveTowardsPos(0.3f, Vector2.zero);
                        MoveCircular(behavior_timer2, 0.05f);
                        AddRotation(-0.1f * behavior_timer2);
                    }
                    break;
            }
        }
        /// <summary>
        /// Sets stage on every slot whose type is et, alive or not.
        /// </summary>
        public void ChangeStages(EnemyType et, int s)
        {
            for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
            {
                if (game.enemy_manager.enemy[i].type == et)
                {
                    game.enemy_manager.enemy[i].stage = s;
                }
            }
        }

        ///<summary>
        ///Make the enemy face the closest player to this instance.
        ///<para>
        ///</para>
        ///</summary>
        public void FaceClosestPlayer()
        {
            // Create calls this once at the end, so a new enemy starts oriented relative to the
            // closest player.
            FacePosition(game.ClosestPlayerPosition(position));
        }

        ///<summary>
        ///Make the enemy face the given position vector.
        ///<para></para>
        ///<param name="pos">Position vector to face.</param>
        ///</summary>
        public void FacePosition(Vector2 pos)
        {
            // Uses the angle of the vector from pos to this enemy, the same convention
            // SmoothTurnTowardsPlayer uses for its goal.
            rotation = game.VectorToAngle(position - pos);
        }

        ///<summary>
        ///Move the enemy away from a target position, if within a given distance.
        ///<para></para>
        ///<param name="pos">Target position to move away from.</param>
        ///<param name="strength">Strength / intensity of the movement itself.</param>
        ///<param name="dist">How close we need to be before this behavior kicks in.</param>
        ///</summary>
        public void AvoidPosition(Vector2 pos, float strength, float dist)
        {
            // The push away falls off linearly from full strength at distance 0 to nothing at
            // dist; strength 1, dist 350 and d 175 give 0.5. An exact overlap (d ≤ 0.01) is
            // skipped, so there is no division by zero.
            Vector2 myp = pos - position;
            float d = myp.magnitude;
            if (d > 0.01f && d < dist)
            {
                // normalize
                myp = myp / d;
                AddMotion(myp * -strength * ((dist - d) / dist));
            }
        }

        ///<summary>
        ///Move the enemy towards a target position.
        ///<para></para>
        ///<param name="strength">Strength / intensity.</param>
        ///<param name="pos">Position to move towards.</param>
        ///</summary>
        public void MoveTowardsPos(float strength, Vector2 pos)
        {
            // A constant-strength pull whatever the distance; skipped once within 0.01.
            Vector2 myp = pos - position;
            float d = myp.magnitude;
            if (d > 0.01f)
            {
                // normalize
                myp /= d;
                AddMotion(myp * strength);
            }
        }

        ///<summary>
        ///Stay close to the target enemy.
        ///<para></para>
        ///<param name="far_strength ">Strength to approach the target with.</param>
        ///<param name="far_dist">Distance beyond which the enemy moves towards the target.</param>
        ///<param name="face">Whether to have the enemy look at the target.</param>
        ///</summary>
        public void StayCloseEnemy(float far_strength, float far_dist, bool face)
        {
            // Pulls toward the target slot only beyond far_dist. With face set, the enemy faces
            // along −myp, which is normalized only when d > 0.01.
            Vector2 myp = game.enemy_manager.enemy[target].position - position;
            float d = myp.magnitude;
            if (d > 0.01f)
            {
                // normalize
                myp /= d;

                if (d > far_dist)
                {
                    AddMotion(myp * far_strength);
                }
            }
            if (face)
            {
                rotation = game.VectorToAngle(-myp);
            }
        }

        ///<summary>
        ///This function finds the location it should warp to, recursively until it finds a suitable location.
        ///<para></para>
        ///<param name="dist">Distance constraint for warping.</param>
        ///</summary>
        public Vector2 WarpLocation(float dist)
        {
            // pick a random spot inside the arena
            Vector2 pos = Vector2.zero;
            // The candidate point is inset 150 from the sides and 100 from the top and bottom.
            pos.y = Random.Range(game.ARENA_TOP + 100f, game.ARENA_BOTTOM - 100f);
            pos.x = Random.Range(game.ARENA_LEFT + 150f, game.ARENA_RIGHT - 150f);
            Vector2 my_pos = pos - game.ClosestPlayerPosition(pos);

            float d = my_pos.magnitude;
            // Each retry lowers the required distance by 2.5% (500, 487.5, 475.3 …), so the
            // recursion ends once a random point meets the shrinking limit.
            if (d < dist)
            {
                // try again!
                return WarpLocation(dist * 0.975f); // and decrease a smidge
            }
            return pos;
        }

        ///<summary>
        ///Whether to warp away from nearest player depending on distance.
        ///<para>
        /// </para>
        ///<param>dist - Distance below which this enemy will warp away.</param>
        /// </summary>
        public bool MaybeWarp(float dist)
        {
            // True when the closest player is nearer than dist; Boss 2 uses it to decide when to
            // start warping.
            Vector2 my_pos = position - game.ClosestPlayerPosition(position);

            float d = my_pos.magnitude;
            if (d < dist)
            {
                return true;
            }
            return false;
        }

        ///<summary>
        ///If a player is in front of this enemy, and is a certain distance away, move away from them.
        ///<para></para>
        ///<param name="strength">Strength of the movement effect.</param>
        ///<param name="dist">Distance from the player to prompt the avoidance effect.</param>
        ///<param name="tolerance">Maximum closeness we can get to the player before this effect disappears.</param>
        ///</summary>
        public bool AvoidPlayerFront(float strength, float dist, float tolerance)
        {
            // close to closest player?
            Player p = game.ClosestPlayer(position);

            // my position:  where player will be plus strafe
            Vector2 my_pos = p.position + (game.AngleToVector(p.rotation) * dist) - position;

            // The test point lies dist along AngleToVector(p.rotation) from the player. Within
            // tolerance of that point the enemy gets a constant push away, and the return value
            // reports whether that happened.
            float d = my_pos.magnitude;
            if (d > 0.01f && d < tolerance)
            {
                // normalize
                my_pos /= d;
                AddMotion(my_pos * -strength);
                return true;
            }
            return false;
        }

        ///<summary>
        ///Move towards a player some distance away from them, and/or charge at them if too close.
        ///<para></para>
        ///<param name="strength">Strength when moving away.</param>
        ///<param name="dist">Distance from the player to move away from.</param>
        ///<param name="close_dist">Minimum distance allowed to the player before speeding away.</param>
        ///<param name="close_mod">Additional speed when close...?</param>
        ///<param name="charge_strength">Speed at which to charge the player.</param>
        ///</summary>
        public void MoveTowardsPlayerRearMaybeCharge(float strength, float dist, float close_dist, float close_mod, float charge_strength)
        {
            // get closest player
            Player p = game.ClosestPlayer(position);

            // my position:  where player will be plus strafe
            Vector2 my_pos = p.position + (game.AngleToVector(p.rotation) * -dist) - position;

            // The target point lies dist behind the player, along the negative of its rotation
            // vector.
            float d = my_pos.magnitude;
            // The charge countdown runs close_mod times faster within close_dist of the rear
            // point, and a player slower than 5 adds (5 − speed) × 2 more. A still player drains
            // it 11 times the base rate from afar and 20 times when the enemy is close.
            if (d < close_dist)
            {
                behavior_timer -= RGame.FRAMETIME_ACTUAL * close_mod;
            }
            else
            {
                behavior_timer -= RGame.FRAMETIME_ACTUAL;
            }

            if (p.speed < 5f)
            {
                behavior_timer -= RGame.FRAMETIME_ACTUAL * (5f - p.speed) * 2f;
            }
            // While the timer is negative, the enemy thrusts along its own facing at
            // charge_strength every frame instead of steering toward the rear point.
            if (behavior_timer < 0f)
            {
                AddMotion(charge_strength * game.AngleToVector(rotation));
            }
                        
            // move to position
            else if (d > 0.01f)
            {
                // normalize
                my_pos = my_pos / d;
                AddMotion(my_pos * strength);
            }
        }

        ///<summary>
        ///Move towards a player some distance away from them, including particularly *slowly* if the player is *already* slow.
        ///<para></para>
        ///<param name="strength">Strength when moving away.</param>
        ///<param name="dist">Distance from the player to move away from.</param>
        ///</summary>
        public void MoveTowardsSlowPlayerRear(float strength, float dist)
        {
            // Besides steering toward the point dist behind the player, a player slower than 4
            // makes behavior_timer grow faster, which the Creeper uses as its pull strength. A
            // still player adds 2 × d_move_speed × FRAMETIME_ACTUAL per frame.
            Player p = game.ClosestPlayer(position);
            Vector2 my_pos = p.position + (game.AngleToVector(p.rotation) * -dist) - position;

            if (p.speed < 4f)
            {
                behavior_timer += RGame.FRAMETIME_ACTUAL * (4f - p.speed) * game.d_move_speed[game.difficulty] * 0.5f;
            }
            
            // Unity's Normalize leaves a vector that is too short to normalize at zero, so sitting
            // right on the point adds no push.
            my_pos.Normalize();
            AddMotion(my_pos * strength);
        }

        ///<summary>
        ///Speed towards player from off to the side.
        ///<para></para>
        ///<param name="strength"></param>
        ///<param name="dist"></param>
        ///</summary>
        public void MoveTowardsPlayerSide(float strength, float dist)
        {
            // locate closest player
            Player p = game.ClosestPlayer(position);

            // points to either side of the player
            Vector2 my_pos = p.position + (game.AngleToVector(p.rotation + (Mathf.PI * 0.5f)) * dist) - position;
            // Two candidate points, dist to either side of the player, at ±π/2 from its rotation.
            Vector2 my_pos2 = p.position + (game.AngleToVector(p.rotation - (Mathf.PI * 0.5f)) * dist) - position;

            // decide which one is farther
            if (my_pos.sqrMagnitude > my_pos2.sqrMagnitude)
            {
                // Heads for the nearer point: when the first is farther it uses the second,
                // otherwise the first, which also wins ties.
                my_pos2.Normalize();
                AddMotion(my_pos2 * strength);
            }
            else
            {
                my_pos.Normalize();
                AddMotion(my_pos * strength);
            }
        }

        ///<summary>
        ///Move towards an approaching player from its rear at a given distance.
        ///<para></para>
        ///<param name="strength">Strength at which to move.</param>
        ///<param name="dist">Target to move to.</param>
        ///</summary>
        public void MoveTowardsPlayerRear(float strength, float dist)
        {
            // target the player closest to actual position, but go to an imaginary location some distance behind them.
            Player p = game.ClosestPlayer(position);
            // A constant pull toward the point dist behind the closest player.
            Vector2 my_pos = p.position + (game.AngleToVector(p.rotation) * -dist) - position;

            // normalize
            my_pos.Normalize();
            AddMotion(my_pos * strength);
        }

        ///<summary>
        ///Move in a circle around a given point.
        ///<para></para>
        ///<param name="speed">Speed vector.</param>
        ///<param name="rot">Axis of rotation.</param>
        ///</summary>
        public void MoveCircular(float speed, float rot)
        {
            // randomizer is the orbit angle: it is advanced by rot and kept within (−2π, 2π) by %,
            // and the push follows that angle. With rot 0.05 per frame the pushes complete a
            // circle in about 126 frames.
            randomizer = (randomizer + rot) % (2f * Mathf.PI);
            Vector2 v = game.AngleToVector(randomizer);
            AddMotion(v * speed);
        }

        ///<summary>
        ///Move in a series of linear directions around the arena.
        ///<para></para>
        ///<param name="speed">Speed vector</param>
        ///<param name="min_time">Min timer</param>
        ///<param name="max_time">Max timer</param>
        ///</summary>
        public void MoveDirectionRandom(float speed, float min_time, float max_time)
        {
            // Waypoints are inset 100 from the arena edges and replaced whenever the timer runs
            // out.
            behavior_timer -= RGame.FRAMETIME_ACTUAL;
            if (behavior_timer < 0f)
            {
                move_target.x = Random.Range(game.ARENA_LEFT + 100f, game.ARENA_RIGHT - 100f);
                move_target.y = Random.Range(game.ARENA_TOP + 100f, game.ARENA_BOTTOM - 100f);
                behavior_timer = Random.Range(min_time, max_time);
            }

            // move to point
            Vector2 my_pos = move_target - position;
            float d = my_pos.magnitude;
            if (d > 0.01f)
            {
                // normalize
                my_pos = my_pos / d;
                AddMotion(my_pos * speed);
            }

            // pick a new target sooner when close to the current one
            if (d < 50f)
            {
                // Within 50 of the waypoint, the timer drains faster by (50 − d) frame-times; at
                // 10 units that is 40 extra, so a new waypoint follows soon after arrival.
                behavior_timer -= (50f - d) * RGame.FRAMETIME_ACTUAL;
            }
        }

        ///<summary>
        ///Move in a set of linear directions around the arena, with some additional strafing behavior up and down occasionally.
        ///<para></para>
        ///<param name="speed">Speed vector</param>
        ///<param name="min_time">Min timer</param>
        ///<param name="max_time">Max timer</param>
        ///</summary>
        public void MoveDirectionRandomSplit(float speed, float min_time, float max_time)
        {
            behavior_timer -= RGame.FRAMETIME_ACTUAL;
            if (behavior_timer < 0f)
            {
                // Each expiry flips random_move. If it was true and fewer than a third of the
                // slots are in use, a child spider is spawned here first.
                if (random_move)
                {
                    if (game.enemy_manager.num_enemies < (EnemyManager.MAX_ENEMIES / 3))
                    {
                        // i'm actually "pregnant"!
                        int new_enemy = game.enemy_manager.CreateEnemy(position, EnemyType.ET_SPIDER);
                        if (new_enemy > -1)
                        {
                            // Children score 0, use swapped colors and 5 dots, and get a flat 8 HP
                            // that is not scaled by difficulty.
                            game.enemy_manager.enemy[new_enemy].score_value = 0;
                            game.enemy_manager.enemy[new_enemy].color = game.C_red2;
                            game.enemy_manager.enemy[new_enemy].color2 = game.C_red1;
                            game.enemy_manager.enemy[new_enemy].explosion_dots = 5;
                            game.enemy_manager.enemy[new_enemy].hp = 8f;
                            game.audio.PlayCuePos((int)SoundEffect.enemy_spawn1, position, 0.5f, 0.4f);
                        }
                    }
                    random_move = false;
                }
                else
                {
                    random_move = true;
                }

                // move left/right
                float ang = game.VectorToAngle(direction);
                // The new waypoint lies 300 units out at a quarter turn from the angle of
                // direction.
                move_target = game.AngleToVector(ang + (0.5f * Mathf.PI)) * 300f
                + position;
                behavior_timer = Random.Range(min_time, max_time);
            }

            if (!random_move)
            {
                // The approach strength creeps up by 0.001 per frame while random_move is false;
                // after 200 such frames, a fully aware spider pulls at 0.2 × d_move_speed.
                randomizer += 0.001f;
            }

            // move to point
            Vector2 my_pos = move_target - position;
            float d = my_pos.magnitude;
            if (d > 0.01f)
            {
                // normalize
                my_pos = my_pos / d;
                AddMotion(my_pos * speed);
            }
        }

        ///<summary>
        ///Slowly adjust size of this object
        ///<para></para>
        ///<param name="r">Ratio to increase or decrease size by.</param>
        ///<param name="s">Target size (in pixels).</param>
        ///</summary>
        public void AdjustSize(float r, float s)
        {
            // Sets both scale axes to r and size to s × r, so 0.6667 and 66 give 44; size_sq is
            // not recomputed.
            scale.y = scale.x = r;
            size = s * r;
        }

        ///<summary>
        /// Change the "random_move" direction on timers.
        /// <para></para>
        /// <param name="s">Speed that causes a direction switch.</param>
        /// <param name="min_t">Min timer</param>
        /// <param name="max_t">Max timer</param>
        /// </summary>
        public void MaybeChangeDirection(float s, float min_t, float max_t)
        {
            // The timer runs only while speed is below s, so a coward that is still moving fast
            // keeps its current side.
            if (speed < s)
            {
                behavior_timer -= RGame.FRAMETIME_ACTUAL;
                if (behavior_timer < 0f)
                {
                    // change direction sometimes!
                    random_move = !random_move;
                    behavior_timer = Random.Range(min_t, max_t);
                    randomizer = Random.Range(0.3f, 0.4f);
                }
            }
        }

        ///<summary>
        ///Rotate and turn towards the player, with acceleration and deacceleration of the turn rate itself.
        ///<para></para>
        ///<param name="cap"></param>
        ///<param name="accel"></param>
        ///</summary>
        public void SmoothTurnTowardsPlayer(float cap, float accel)
        {
            float goal, rot2;
            Vector2 my_pos;

            // normal facing version
            my_pos = position - game.ClosestPlayerPosition(position);
            // The goal is the angle of the enemy's offset from the closest player. AngleDiff ×
            // accel gives a turn that shrinks as the gap closes, clamped to ±cap: a diff of 1 rad
            // with accel 0.07 and cap 0.25 turns 0.07.
            goal = game.VectorToAngle(my_pos);

            // cap rotation speed
            rot2 = game.AngleDiff(goal, rotation);
            rot2 = accel * rot2;

            // caps
            if (rot2 < -cap)
            {
                rot2 = -cap;
            }
            else if (rot2 > cap)
            {
                rot2 = cap;
            }

            // turn
            rotation = (rotation - rot2) % (2f * Mathf.PI);
        }

        ///<summary>
        ///Move towards a target player unless already in range.
        ///<para></para>
        ///<param name="strength">The strength/intensity of this movement behavior.</param>
        ///<param name="dist">The minimum distance to seek to the player.</param>
        ///</summary>
        public void MoveForwardRange(float strength, float dist)
        {
            Vector2 v = game.ClosestPlayerPosition(position) - position;
            float d = v.magnitude;
            // Thrust goes along the enemy's own rotation vector rather than toward the player, so
            // the callers pair it with SmoothTurnTowardsPlayer. It stops once the player is within
            // dist.
            if (d > dist)
            {
                v = game.AngleToVector(rotation);
                AddMotion(v * strength);
            }
        }

        ///<summary>
        ///Move left or right, plus some noise-based randomness.
        ///<para></para>
        ///<param name="left">Whether to move left (otherwise, right).</param>
        ///<param name="strength">The strength/intensity of this movement behavior.</param>
        ///<param name="randomness">The amount of noise-based randomness to add to this movement behavior.</param>
        ///</summary>
        public void MoveSideways(bool left, float strength, float randomness)
        {
            // Offsets the facing by a quarter turn plus noise taken between randomness and
            // −randomness; true adds the offset and false subtracts it.
            float dir = rotation;
            if (left)
            {
                dir += (0.5f * Mathf.PI) + Random.Range(randomness, -randomness);                           // RANDOM NOISE
            }
            else
            {
                dir -= (0.5f * Mathf.PI) + Random.Range(randomness, -randomness);                           // RANDOM NOISE
            }

            Vector2 v = game.AngleToVector(dir);
            AddMotion(v * strength);
        }

        ///<summary>
        ///Add to the rotation target.
        ///<para></para>
        ///<param name="rot">Amount to modify current rotation by; Positive is clockwise, negative is counter-clockwise.</param>
        ///</summary>
        public void AddRotation(float rot)
        {
            // In C#, % keeps the sign of the sum, so rotation stays within (−2π, 2π) rather than
            // [0, 2π).
            rotation = (rotation + rot) % (2f * Mathf.PI);
        }

        ///<summary>
        ///Move some distance away from a player, but at different rates depending upon closeness.
        ///<para></para>
        ///<param name="strength"></param>
        ///<param name="dist"></param>
        ///<param name="far_strength"></param>
        ///<param name="far_dist"></param>
        ///<param name="face_player"></param>
        ///</summary>
        public void MoveRangePlayer(float strength, float dist, float far_strength, float far_dist, bool face_player)
        {
            Vector2 my_pos = game.ClosestPlayerPosition(position) - position;
            float d = my_pos.magnitude;
            // Band behaviour: inside dist, push away with strength; beyond far_dist, pull with
            // far_strength; in between, nothing. Passing dist 0 turns off the push away.
            if (d > 0.01f)
            {
                // normalize
                my_pos /= d;

                // stay at a distance
                if (d < dist)
                {
                    AddMotion(my_pos * -strength);
                }
                else if (d > far_dist)
                {
                    AddMotion(my_pos * far_strength);
                }
            }

            if (face_player)
            {
                float mod = Mathf.Min(0.75f, Mathf.Max(1.5f, max_speed / 10f));
                SmoothTurnTowardsPlayer(0.35f * mod, 0.15f * mod);
            }
        }

        /// <summary>
        /// Move towards the direction of a player.
        /// </summary>
        /// <param name="strength"></param>
        public void MoveTowardsPlayer(float strength)
        {
            // A constant-strength pull toward the closest player. On top of the player it is zero,
            // because Normalize leaves a too-short vector at zero.
            Vector2 v = game.ClosestPlayerPosition(position) - position;
            v.Normalize();
            AddMotion(v * strength);
        }

        /// <summary>
        /// Fire at a player, if close enough and the firing cooldown is over.
        /// </summary>
        public void MaybeFire()
        {
            // fire at a player thing!
            if (refire_delay > 0)
            {
                // refire_delay counts down by one per call for every type, including those with no
                // case below.
                refire_delay--;
            }

            // hmm
            Vector2 v = Vector2.zero;
            Vector2 v2 = Vector2.zero;
            float dist;

            switch (type)
            {
                // ==  NON-BOSS  ==
                case EnemyType.ET_COWARD:
                    // The Coward's shot spreads ±0.2 rad around its facing. The fire_sounds
                    // counter allows a firing cue only while it is below 1.
                    if (refire_delay == 0)
                    {
                        // set off a laser at the main player
                        game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.2f, 0.2f), ProjectileType.PT_ENEMY_COWARD);
                        if (game.enemy_manager.fire_sounds < 1)
                        {
                            game.audio.PlayCuePos((int)SoundEffect.enemy_fire1, position, 1f, 0f);
                            game.enemy_manager.fire_sounds += 1;
                        }
                        // The next shot comes 55 to 90 calls later, scaled by d_refire_rate and
                        // truncated to an int.
                        refire_delay = (int)(Random.Range(55f, 90f) * game.d_refire_rate[game.difficulty]);
                    }
                    break;
                case EnemyType.ET_COWARD2:
                    if (refire_delay == 0)
                    {
                        // set off a laser at the main player
                        game.projectile_manager.CreateProjectile(position, rotation + Random.Range(-0.1f, 0.1f), ProjectileType.PT_ENEMY_COWARD2);
                        if (game.enemy_manager.fire_sounds < 1)
                        {
                            game.audio.PlayCuePos((int)SoundEffect.enemy_fire1, position, 1f, 0.4f);

                            game.enemy_manager.fire_sounds += 1;
                        }
                        refire_delay = (int)(Random.Range(40f, 70.0f) * game.d_refire_rate[game.difficulty]);
                    }
                    break;
                case EnemyType.ET_TANK:
                    if (refire_delay == 0)
                    {
                        // only get off a shot if the closest player is close
                        v = game.ClosestPlayerPosition(position) - position;
                        dist = v.magnitude;

                        // Out of range, refire_delay stays at 0, so the tank shoots on the first
                        // frame a player comes within 350.
                        if (dist < 350f)
                        {
                            // set off a laser at the main player
                            game.projectile_manager.CreateProjectile(position, rotation, ProjectileType.PT_ENEMY_TANK);
                            if (game.enemy_manager.fire_sounds < 1)
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_fire2, position, 1f, 0.4f);
                                game.enemy_manager.fire_sounds += 1;
                            }
                            refire_delay = (int)(Random.Range(25f, 30f) * game.d_refire_rate[game.difficulty]);
                        }
                    }
                    break;
                case EnemyType.ET_TANK2:
                    if (refire_delay == 0)
                    {
                        // only get off a shot if the closest player is close
                        v = game.ClosestPlayerPosition(position) - position;
                        dist = v.magnitude;

                        // Tank2 fires a pair at ±0.3 rad from its facing, and only within 450.
                        if (dist < 450f)
                        {
                            // set off a laser at the main player
                            game.projectile_manager.CreateProjectile(position, rotation + 0.3f, ProjectileType.PT_ENEMY_TANK2);
                            game.projectile_manager.CreateProjectile(position, rotation - 0.3f, ProjectileType.PT_ENEMY_TANK2);

                            if (game.enemy_manager.fire_sounds < 1)
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_fire2, position, 1f, 0f);

                                game.enemy_manager.fire_sounds += 1;
                            }
                            refire_delay = (int)(Random.Range(24f, 28f) * game.d_refire_rate[game.difficulty]);
                        }
                    }
                    break;
                case EnemyType.ET_HULK:
                    // v2 is the facing vector turned a quarter turn, (x, y) → (y, −x). The two
                    // shots start 10 units to either side and are angled ∓0.02 rad.
                    v = game.AngleToVector(rotation);
                    v2.x = v.y;
                    v2.y = -v.x;
                    if (refire_delay == 0)
                    {
                        // flak shot!
                        game.projectile_manager.CreateProjectile(position + (v2 * 10f), rotation - 0.02f, ProjectileType.PT_ENEMY_HULK);
                        game.projectile_manager.CreateProjectile(position - (v2 * 10f), rotation + 0.02f, ProjectileType.PT_ENEMY_HULK);

                        if (game.enemy_manager.fire_sounds < 1)
                        {
                            game.audio.PlayCuePos((int)SoundEffect.enemy_fire4, position, 1f, 0.2f);
                            game.enemy_manager.fire_sounds += 1;
                        }
                        refire_delay = (int)(Random.Range(25f, 35f) * game.d_refire_rate[game.difficulty]);
                    }
                    // Separately from the shots, the timer forces a longer 45 to 65 delay every
                    // 1.6 to 2 s, which breaks the fire into bursts.
                    behavior_timer -= RGame.FRAMETIME_ACTUAL;
                    if (behavior_timer < 0f)
                    {
                        // pause
                        behavior_timer = Random.Range(1.6f, 2.0f);
                        refire_delay = (int)(Random.Range(45f, 65f) * game.d_refire_rate[game.difficulty]);
                    }
                    break;
                case EnemyType.ET_HULK2:
                    v = game.AngleToVector(rotation);
                    v2.x = v.y;
                    v2.y = -v.x;
                    if (refire_delay == 0)
                    {
                        // flak shot!
                        game.projectile_manager.CreateProjectile(position + v2 * 15f, rotation - 0.1f, ProjectileType.PT_ENEMY_HULK2);
                        game.projectile_manager.CreateProjectile(position, rotation, ProjectileType.PT_ENEMY_HULK2);
                        game.projectile_manager.CreateProjectile(position - v2 * 15f, rotation + 0.1f, ProjectileType.PT_ENEMY_HULK2);
                        if (game.enemy_manager.fire_sounds < 1)
                        {
                            game.audio.PlayCuePos((int)SoundEffect.enemy_fire4, position, 1f, -0.1f);
                            game.enemy_manager.fire_sounds += 1;
                        }
                        refire_delay = (int)(Random.Range(25f, 30f) * game.d_refire_rate[game.difficulty]);
                    }
                    behavior_timer -= RGame.FRAMETIME_ACTUAL;
                    if (behavior_timer < 0f)
                    {
                        // pause
                        behavior_timer = Random.Range(1.7f, 2.2f);
                        refire_delay = (int)(Random.Range(45f, 60f) * game.d_refire_rate[game.difficulty]);
                    }
                    break;
                case EnemyType.ET_BLASTER:
                    // Burst machine: while behavior_timer is positive, burst_size is held at 0;
                    // when the timer runs out, a 10-shot burst starts with no delay.
                    behavior_timer -= RGame.FRAMETIME_ACTUAL;
                    if (behavior_timer > 0f)
                    {
                        burst_size = 0;
                    }
                    else if (burst_size == 0)
                    {

                        burst_size = 10;
                        refire_delay = 0;
                    }

                    if (burst_size > 0)
                    {
                        // The angle offset is ((5 − burst_size) × 6 + 3) degrees, converted to
                        // radians. Burst 10 gives −27° and burst 1 gives 27°, sweeping in 6°
                        // steps, with one shot every 8 × d_refire_rate calls.
                        if (refire_delay == 0)
                        {
                            // small
                            float r = (((5 - burst_size) * 6f) + 3f) * (2f * Mathf.PI) / 360f;
                            game.projectile_manager.CreateProjectile(position, rotation + r, ProjectileType.PT_ENEMY_BLASTER);
                            if (game.enemy_manager.fire_sounds < 1)
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_fire3, position, 1f, 0f);
                                game.enemy_manager.fire_sounds += 1;
                            }
                            refire_delay = (int)(8f * game.d_refire_rate[game.difficulty]);
                            burst_size--;
                        }
                        // After the last shot a new 1.5 to 2.5 s pause begins, and the positive
                        // timer then holds burst_size at 0.
                        if (burst_size == 0)
                        {
                            // reinit
                            behavior_timer = Random.Range(1.5f, 2.5f);
                        }
                    }
                    break;
                case EnemyType.ET_BLASTER2:
                    behavior_timer -= RGame.FRAMETIME_ACTUAL;
                    if (behavior_timer > 0f)
                    {
                        burst_size = 0;
                    }
                    else if (burst_size == 0)
                    {
                        burst_size = 8;
                        refire_delay = 0;
                    }

                    if (burst_size > 0)
                    {
                        // A mirrored pair at ±(burst_size × 5 + 2.5)°: 42.5° for the first of 8
                        // shots, narrowing to 7.5° for the last.
                        if (refire_delay == 0)
                        {
                            // small
                            float r2 = ((burst_size * 5f) + 2.5f) * (2f * Mathf.PI) / 360f;
                            game.projectile_manager.CreateProjectile(position, rotation + r2, ProjectileType.PT_ENEMY_BLASTER2);
                            game.projectile_manager.CreateProjectile(position, rotation - r2, ProjectileType.PT_ENEMY_BLASTER2);
                            if (game.enemy_manager.fire_sounds < 1)
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_fire5, position, 1f, 0f);
                                game.enemy_manager.fire_sounds += 1;
                            }
                            refire_delay = (int)(10f * game.d_refire_rate[game.difficulty]);
                            burst_size--;
                        }
                        if (burst_size == 0)
                        {
                            // reinit
                            behavior_timer = Random.Range(2f, 2.75f);
                        }
                    }
                    break;
                // ==  BOSS  ==
                case EnemyType.ET_BOSS1:
                    // Charge phase: every 25 to 30 scaled calls, two B1 floaters (only while under
                    // half the slots are in use) and two shots 15 units to either side.
                    if (!dying && alpha > 0.995f)
                    {
                        if (behavior_timer > 0f)
                        {
                            if (refire_delay == 0)
                            {
                                // mini ships!
                                v = game.AngleToVector(rotation);
                                v2.x = v.y;
                                v2.y = -v.x;
                                if (game.enemy_manager.num_enemies < (EnemyManager.MAX_ENEMIES / 2))
                                {
                                    game.enemy_manager.CreateEnemy(position + movement + (v2 * 15f), EnemyType.ET_B1_FLOATER);
                                    game.enemy_manager.CreateEnemy(position + movement - (v2 * 15f), EnemyType.ET_B1_FLOATER);
                                }
                                game.projectile_manager.CreateProjectile(position + v2 * 15f, rotation, ProjectileType.PT_ENEMY_BOSS1);
                                game.projectile_manager.CreateProjectile(position - v2 * 15f, rotation, ProjectileType.PT_ENEMY_BOSS1);
                                game.audio.PlayCuePos((int)SoundEffect.enemy_fire3and4, position, 1f, 0f);
                                refire_delay = (int)(Random.Range(25f, 30f) * game.d_refire_rate[game.difficulty]);
                            }
                        }
                        else if (refire_delay == 0)
                        {
                            // lasers!
                            v = game.AngleToVector(rotation);
                            v2.x = v.y;
                            v2.y = -v.x;
                            game.projectile_manager.CreateProjectile(position + (v2 * 15f), rotation, ProjectileType.PT_ENEMY_BOSS1);
                            game.projectile_manager.CreateProjectile(position - (v2 * 15f), rotation, ProjectileType.PT_ENEMY_BOSS1);

                            // Spin phase: a pair of lasers every 2 calls. burst_size toggles
                            // between 0 and 1, so the cue plays on every other volley, still
                            // subject to fire_sounds.
                            burst_size = (burst_size + 1) % 2;
                            if (burst_size == 0 && game.enemy_manager.fire_sounds < 1)
                            {
                                game.audio.PlayCuePos((int)SoundEffect.enemy_fire4, position, 0.8f, 0.3f);
                                game.enemy_manager.fire_sounds += 1;
                            }
                            refire_delay = 2;
                        }
                    }
                    break;

                // ==  BOSS STAGE 2  ==
                case EnemyType.ET_BOSS2:
                    // forward garden hose
                    if (!dying && alpha > 0.995f && refire_delay == 0 && stage == 1)
                    {
                        // The fire hose runs only in stage 1. Each B2 projectile spawns 10 units
                        // ahead, takes the boss's rotation and gets a starting push of 6 along it,
                        // and the next comes 12 × d_refire_rate calls later.
                        v = game.AngleToVector(rotation);

                        // spawn it but give it same direction as ME
                        int new_enemy = game.enemy_manager.CreateEnemy(position + (v * 10f), EnemyType.ET_B2_PROJ);
                        if (new_enemy > -1)
                        {
                            game.enemy_manager.enemy[new_enemy].rotation = rotation;
                            game.enemy_manager.enemy[new_enemy].AddMotion(game.AngleToVector(rotation) * 6f);
                            game.audio.PlayCuePos((int)SoundEffect.enemy_fire5, position, 1f, -0.1f);
                        }

                        // fire rate delay
                        refire_delay = (int)(12f * game.d_refire_rate[game.difficulty]);
                    }

                    // sun flare
                    if (refire_delay == 0 && stage == 2 && !dying)
                    {
                        // Sun flare: 30 shots spread evenly around the full circle, 12° apart,
                        // followed by refire_delay 10.
                        for (int i = 0; i < 30; i++)
                        {
                            game.projectile_manager.CreateProjectile(position, i * (2f * Mathf.PI) / 30f,
                                            ProjectileType.PT_ENEMY_BOSS2);
                        }
                        game.audio.PlayCuePos((int)SoundEffect.enemy_spawn2, position, 1f, 0f);
                        game.audio.PlayCuePos((int)SoundEffect.enemy_fire2, position, 1f, 0f);
                        refire_delay = 10;
                    }
                    break;

                // ==  BOSS 3  ==
                case EnemyType.ET_BOSS3:
                    // In stage 0, a ring of 36 shots about 0.1745 rad apart, covering the full
                    // circle, fired every 40 × d_refire_rate calls.
                    if (!dying && alpha > 0.995f && refire_delay == 0 && stage == 0)
                    {
                        for (int i = 0; i < 36; i++)
                        {
                            game.projectile_manager.CreateProjectile(position, i * 0.17453292f,
                                            ProjectileType.PT_ENEMY_BOSS3);
                        }
                        game.audio.PlayCuePos((int)SoundEffect.enemy_fire3, position, 1f, 0.15f);
                        game.audio.PlayCuePos((int)SoundEffect.enemy_fire3, position, 1f, -0.1f);
                        refire_delay = (int)(40f * game.d_refire_rate[game.difficulty]);
                    }
                    break;

                // ==  IN-BOSS STAGE 3  ==
                case EnemyType.ET_B3_SAT:
                    if (refire_delay == 0)
                    {
                        // The satellite fires a pair at ±0.15 rad from its facing every 40 ×
                        // d_refire_rate calls.
                        game.projectile_manager.CreateProjectile(position, rotation + 0.15f, ProjectileType.PT_ENEMY_B3_SAT);
                        game.projectile_manager.CreateProjectile(position, rotation - 0.15f, ProjectileType.PT_ENEMY_B3_SAT);
                        if (game.enemy_manager.fire_sounds < 1)
                        {
                            game.audio.PlayCuePos((int)SoundEffect.enemy_fire2and1, position, 1f, 0f);
                            game.enemy_manager.fire_sounds += 1;
                        }
                        refire_delay = (int)(40f * game.d_refire_rate[game.difficulty]);
                    }
                    break;
            }
        }

        ///<summary>
        /// Apply damage to this enemy instance and apply it a hitstun and push trajectory. If hp is zero, destroy the enemy. 
        ///<para></para>
        ///<param name="dmg">Amount of hp of damage to apply to the enemy.</param>
        ///<param name="push_dir">Directional vector to push the enemy's trajectory.</param>
        ///<param name="push_strength">Speed to push in direction given.</param>
        ///<param name="stun">Hitstun to apply in awareness.</param>
        ///<param name="c">Color to flash red.</param>
        ///</summary>
        public void ApplyDamage(float dmg, Vector2 push_dir, float push_strength, float stun, Color c)
        {
            // drain hp if there is damage occurring here
            if (dmg > 0f)
            {
                // Damage that is not positive leaves hp alone, while knockback, stun and flash
                // still apply. Knockback is push_strength divided by the difficulty-scaled mass,
                // so strength 100 on a Floater is 100 / (10 × d_enemy_mass).
                hp -= dmg;
            }

            // add knockback
            AddMotion(push_dir * (push_strength / mass));

            // remove some awareness (yay hitstun)
            aware = Mathf.Max(0f, aware - stun);

            // that sweet flash
            flash = Mathf.Min(flash + (dmg / 20), 0.85f);

            // check to see if we are dead
            if (hp < 0f)
            {
                // hp has to go below 0; exactly 0 survives. A boss that is not yet dying starts
                // its sequence through Destroy, while a dying boss only has its death timer cut:
                // 400 damage removes 0.1 s.
                if (!boss || !dying)
                {
                    Destroy(false);
                }
                else
                {
                    // dying boss doesn't blow up right away
                    death_timer -= dmg * 0.00025f;
                }
            }
            // Streakers are more aggressive when hurt.
            else if ((type == EnemyType.ET_STREAKER) || (type == EnemyType.ET_STREAKER2))
            {
                // Each point of damage takes one off the streaker's charge countdown, so a
                // 10-damage hit brings its charge 10 timer units closer.
                behavior_timer -= dmg * 1f;
            }
        }

        /// <summary>
        /// Gently apply repulsion force between enemies...and only when they are "close" to each other.
        /// </summary>
        public void PushEnemies()
        {
            // loop through sorted enemies
            // Each pair is handled once, by the higher-numbered enemy. The loop covers only the
            // first num_enemies entries of sorter.
            for (int i = 0; i < game.enemy_manager.num_enemies; i++)
            {
                // only push the enemies running *after* this one
                if (enemy_num > game.enemy_manager.sorter[i])
                {
                    // check the distance to other enemy
                    Vector2 v = game.enemy_manager.enemy[game.enemy_manager.sorter[i]].position - position;

                    // Two enemies overlap when the squared distance is below the sum of their
                    // squared sizes; sizes 20 and 30 give a threshold of √1300 ≈ 36 units.
                    if (v.sqrMagnitude < size_sq + game.enemy_manager.enemy[game.enemy_manager.sorter[i]].size_sq)
                    {
                        PushEnemy(game.enemy_manager.sorter[i], v);
                    }
                }
            }
        }

        ///<summary>
        /// Push an enemy away at a distance or speed <c>v</c> by their difference in mass, in a given direction.
        /// <para></para>
        /// <param name="i">Enemy entity number.</param>
        /// <param name="v">Directional and distance data.</param>
        ///</summary>
        public void PushEnemy(int i, Vector2 v)
        {
            // normalize vector
            v.Normalize();

            // override local force based on mass difference
            float me_mod = game.enemy_manager.enemy[i].mass / mass;
            // Mass ratios decide who moves: me_mod is the other's mass over this one's and
            // them_mod is its inverse, each capped at 5. A 10-mass floater against a 40-mass tank
            // gets 4 × its avoidance, while the tank gets 0.25 × its own.
            float them_mod = 1f / me_mod;
            me_mod = Mathf.Min(me_mod, 5f);
            them_mod = Mathf.Min(them_mod, 5f);

            // add all the motion of collision
            AddMotion(v * (-avoidance * me_mod));
            // Each side is pushed by its own avoidance, so a B2 projectile (avoidance 0) is never
            // moved by this but still pushes the other enemy.
            game.enemy_manager.enemy[i].AddMotion(v * (game.enemy_manager.enemy[i].avoidance * them_mod));
        }

        /// <summary>
        /// Collide with any player or their remote objects, by damaging or destroying them and moving away based on collision proximity.
        /// </summary>
        public void CollideWithPlayers()
        {
            // loop through players and see if I am too close to any of them
            for (int i = 0; i < PlayerManager.MAX_PLAYERS; i++)
            {
                // make sure the player is alive first
                if (game.player_manager.player[i].alive)
                {
                    // measure distance to player
                    Vector2 v = game.player_manager.player[i].position - position;

                    // Uses the same sum-of-squares overlap test as PushEnemies, with the player's
                    // size squared.
                    if (v.sqrMagnitude < size_sq + (game.player_manager.player[i].size * game.player_manager.player[i].size))
                    {
                        // Dying bosses, and enemies still at alpha 0.95 or below, hurt no one on
                        // contact.
                        if (!boss || (boss && !dying))
                        {
                            if (alpha > 0.95f)
                            {
                                game.player_manager.player[i].ApplyDamage();
                            }
                        }

                        // non-bosses die on contact
                        if (!boss)
                        {
                            // Every non-boss that touches a live player is destroyed through the
                            // normal path, with score and drops, whether or not it dealt damage;
                            // bosses stay.
                            Destroy(false);
                        }
                    }
                }
            }
        }
    }
}
