/*
 * Runs enemy waves. A wave or challenge setup fills slots of a fixed SpawnPattern array through
 * AddSpawnPattern and records how many it used in num_spawns. Update then advances one shared
 * clock, group_time_elapsed, and passes it to each active pattern until all of them report done.
 * SpawnNextWave picks the setup from game.challenge or game.wave_num; when called mid-run it
 * carries each slot's next_spawn index into the rebuilt setup and jumps the clock to the soonest
 * pending spawn. Alongside this, CornerCamp spawns tough creepers near a slow player who lingers
 * in an arena corner, and the arena size methods blend an old size toward a goal size and write
 * the result into the game's bounds and camera.
 */
using UnityEngine;

namespace Ralvelia
{
	/// <summary>
	/// Holds the spawn state for one RGame. All enemy, player, item, audio, camera and arena access
	/// goes through the game reference passed to the constructor.
	/// </summary>
	public class SpawnManager
	{
		/// <summary>
		/// Sets the slot count of spawn_pattern and old_spawn. Nothing checks a setup against it.
		/// The largest setup here, SetupChallenge05, fills 45 slots, and SetupWave25 fills up to
		/// 32.
		/// </summary>
		public const int MAX_SPAWN_PATTERNS = 50;

		/// <summary>
		/// Starting value of corner_timer. Both refill paths in CornerCamp cap the timer at 5, so
		/// this full 10 applies only until the first frame spent outside a corner or the first
		/// corner spawn.
		/// </summary>
		public const float CORNER_TIME = 10.0f;
		/// <summary>
		/// Depth of the corner zone measured in from each arena edge. It is also the upper bound of
		/// the random distance at which corner creepers are placed around the player.
		/// </summary>
		public const float CORNER_SIZE = 250;

		/// <summary>
		/// Pattern slots. Update and AdjustWaveTimes read only indices below num_spawns, but every
		/// wave load re-initializes all 50 slots.
		/// </summary>
		public SpawnPattern[] spawn_pattern;
		
		public int current_spawn;
		/// <summary>
		/// Number of slots filled by the most recent Setup method. It is set from the final q, so
		/// it is also the index of the first unused slot.
		/// </summary>
		public int num_spawns;

		public bool count_reached;
		/// <summary>
		/// Set once spawning has stopped and no enemies remain. InitialSetup clears it again.
		/// </summary>
		public bool finished;
		
		/// <summary>
		/// True while patterns are still releasing enemies. Update clears it when every active
		/// pattern reports done, and Stop clears it directly.
		/// </summary>
		public bool spawn_active;
		
		/// <summary>
		/// Shared clock handed to every pattern's Update. It advances by frame time scaled by the
		/// difficulty spawn speed, and AdjustWaveTimes can jump it forward.
		/// </summary>
		public float group_time_elapsed;
		/// <summary>
		/// Extra clock multiplier used while the arena has no enemies. It starts at 2 and grows by
		/// 0.1 each empty frame until an enemy exists again.
		/// </summary>
		public float group_time_accelerator;
	
		/// <summary>
		/// Counts down only while a slow, living player is in a corner. When it reaches zero, a
		/// group of creepers spawns.
		/// </summary>
		public float corner_timer = CORNER_TIME;
		/// <summary>
		/// Number of corner triggers so far, capped at 5. Each trigger places corner_count + 1
		/// creepers, using the value before the increment. InitialSetup trims it to at most 1.
		/// </summary>
		public int corner_count; 

		public RGame game;

		/// <summary>
		/// Scratch buffer that SpawnNextWave uses to carry each slot's next_spawn index across a
		/// wave reload.
		/// </summary>
		private int[] old_spawn = new int[MAX_SPAWN_PATTERNS];

		/// <summary>
		/// Start point of the arena blend. Both the old and goal sets begin at the size
		/// SetNewArenaSize requests for waves 1 to 3: 1200 by 700, corner 100, scale 1.2.
		/// </summary>
		private float old_width = 1200;
		private float old_height = 700;
		private float old_corner = 100;
		private float old_scale = 1.2f;
		/// <summary>
		/// Target of the arena blend. SetGoalArenaSize moves the current goal into the old fields
		/// before replacing it.
		/// </summary>
		private float goal_width = 1200;
		private float goal_height = 700;
		private float goal_corner = 100;
		private float goal_scale = 1.2f;
		

		
		
		
		
		/// <summary>
		/// Allocates the slot array and calls Initialize on each element in place. The accelerator
		/// starts at 2, the same value Update resets it to whenever enemies exist. All three flags
		/// start false, so nothing spawns until SpawnNextWave runs.
		/// </summary>
		public SpawnManager(RGame g)
		{
			spawn_pattern = new SpawnPattern[MAX_SPAWN_PATTERNS];
			game = g;
			
			for (int i = 0; i < MAX_SPAWN_PATTERNS; i++)
			{
				spawn_pattern[i].Initialize(game);
			}
			
			group_time_elapsed = 0;
			group_time_accelerator = 2;
			
			count_reached = false;
			finished = false;
			spawn_active = false;

		}
		
		
		
		
		/// <summary>
		/// Called once per frame. While spawning is active, it advances the shared clock, lets each
		/// active pattern spawn against it and ends spawning once all report done. After that, it
		/// only waits for the arena to empty before setting finished.
		/// </summary>
		public void Update()
		{
			if (spawn_active)
			{
				int done = 0;
				
				// An empty arena speeds up the clock so the next spawn arrives sooner. Example at
				// spawn speed 1: ten empty frames add FRAMETIME_ACTUAL times 2, 2.1, and so on up
				// to 2.9. That totals 24.5 frames' worth of time, against 10 when enemies are
				// present.
				if (game.enemy_manager.enemy_count == 0)
				{
					group_time_elapsed += RGame.FRAMETIME_ACTUAL * group_time_accelerator * game.d_spawn_speed[game.difficulty];
					group_time_accelerator += 0.1f;
				}
				else
				{
					// Any live enemy drops the clock back to plain speed and resets the
					// accelerator. The speed-up therefore builds only over an unbroken run of
					// empty frames.
					group_time_elapsed += RGame.FRAMETIME_ACTUAL * game.d_spawn_speed[game.difficulty];
					group_time_accelerator = 2;
				}
			
				// Only the first num_spawns slots take part. Each pattern's Update returns an int,
				// and the values are summed here.
				for (int i =0; i < num_spawns; i++)
				{
					done += spawn_pattern[i].Update(group_time_elapsed);
				}
				
				// Spawning ends only when the sum equals num_spawns, which holds if each pattern
				// returns 1 once finished and 0 before that. With num_spawns 0, this is true on
				// the first frame.
				if (done == num_spawns)
					spawn_active = false;
				
				// Corner checks run only while spawning is active. Once the last pattern is done,
				// a player can stay in a corner without triggering spawns.
				CornerCamp();
			
			}
			else
			if (game.enemy_manager.enemy_count == 0)
				finished = true;
		}


		
		/// <summary>
		/// Timer logic for corner camping. It does nothing on any wave number that is a multiple of
		/// 8. Under the normal wave mapping those are waves 8, 16 and 24, which load the
		/// single-boss setups SetupWave10, 20 and 30.
		/// </summary>
		public void CornerCamp()
		{
			if (game.wave_num % 8 == 0)
				return;
			
			if (PlayerInCorner())
			{
				// The drain is scaled by the difficulty spawn speed and clamped at 0 so that the
				// equality test below can fire.
				corner_timer = Mathf.Max (0, corner_timer - RGame.FRAMETIME_ACTUAL * game.d_spawn_speed[game.difficulty]);
				if (corner_timer == 0)
				{
					// The cue plays every time the timer runs out, even if SpawnCornerEnemies then
					// places nothing because player 0 is dead.
					game.audio.PlayCue ((int)SoundEffect.enemy_spawn1, 0.5f, 0.2f);
					// The group size uses corner_count before it is raised. The first trigger
					// places 1 creeper, the next 2, and so on up to 6 once corner_count has
					// reached 5.
					SpawnCornerEnemies();

					corner_count = Mathf.Min (5, corner_count + 1);
					// With CORNER_TIME at 10, the inner value is 10 minus half of corner_count,
					// which is at least 7.5 for counts 0 to 5. The reload is therefore always 5,
					// and later triggers come every 5 units of scaled time.
					corner_timer = Mathf.Min (5, CORNER_TIME - corner_count * 0.5f);
				}
			}
			else
			{
				// Away from corners, the timer refills at unscaled frame time up to the same cap
				// of 5. Because the cap applies here too, a timer still at its starting 10 drops
				// to 5 on the first such frame.
				corner_timer = Mathf.Min (Mathf.Min (5, CORNER_TIME - corner_count * 0.5f), corner_timer + RGame.FRAMETIME_ACTUAL);
			}
		}

		/// <summary>
		/// True if any living player moving slower than 5 is inside a corner zone. Faster players
		/// passing through a corner do not count.
		/// </summary>
		public bool PlayerInCorner()
		{
			for (int i = 0; i < game.player_manager.num_players; i++)
			{
				if (game.player_manager.player[i].alive && game.player_manager.player[i].speed < 5 &&
				    InCorner(game.player_manager.player[i]))
					return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// A corner zone is where a band within CORNER_SIZE of the left or right edge overlaps a
		/// band within CORNER_SIZE of the top or bottom edge. Example: in a 1200 by 700 arena, x
		/// below -350 or above 350 combined with y below -100 or above 100. Both comparisons are
		/// strict, so a point exactly on a band edge is outside.
		/// </summary>
		public bool InCorner(Player p)
		{
			if (p.position.x < game.ARENA_LEFT + CORNER_SIZE || p.position.x > game.ARENA_RIGHT - CORNER_SIZE)
			    if (p.position.y < game.ARENA_TOP + CORNER_SIZE || p.position.y > game.ARENA_BOTTOM - CORNER_SIZE)
				return true;
			
			return false;
		}
		
		/// <summary>
		/// Creepers are placed around player 0 only, whichever player satisfied PlayerInCorner. If
		/// player 0 is dead nothing spawns, but CornerCamp still resets the timer and raises
		/// corner_count.
		/// </summary>
		public void SpawnCornerEnemies()
		{
			if (game.player_manager.player[0].alive)
				SpawnCornerEnemiesAroundPosition(game.player_manager.player[0].position);
		}
		
		/// <summary>
		/// Tries up to 32 candidate points around pos. It places a creeper at each one that passes
		/// InPlaySpace with a margin of 30, and stops after corner_count + 1 placements or as soon
		/// as the enemy manager cannot create one.
		/// </summary>
		public void SpawnCornerEnemiesAroundPosition(Vector2 pos)
		{
			float step = RGlobal.DEGREES_15;
			// The base direction is the angle of pos itself, taken as a vector from the world
			// origin. SetArenaSize places the arena's centre at that origin.
			float a = game.VectorToAngle(pos);
			int count = 0;
		
			Vector2 spawn_pos = Vector2.zero;
		
			// Candidates fan out alternately on both sides of that angle, in steps of
			// RGlobal.DEGREES_15. Integer division in (j + 1) / 2 gives offsets of 0, -1, +1, -2,
			// +2 and so on, ending at -16 steps for j = 31. Each candidate lies a random 150 to
			// CORNER_SIZE units from pos.
			for (int j =0; j < 32; j++)
			{
				if (j % 2 == 0)
					spawn_pos = pos + game.AngleToVector(a + (j + 1) / 2 * step) * Random.Range (150, CORNER_SIZE);
				else
					spawn_pos = pos + game.AngleToVector(a - (j + 1) / 2 * step) * Random.Range (150, CORNER_SIZE);
					
				// Rejected candidates still use up one of the 32 tries, so fewer than corner_count
				// + 1 creepers may appear when little play space is near pos.
				if (game.InPlaySpace (spawn_pos, 30))
				{
					// count rises before CreateEnemy is known to succeed. A failed create returns
					// at once, though, so count only matters as the stopping bound.
					count++;
					
					// A return of -1 means no enemy was made. The assignments below rely on e
					// being a valid index into enemy.
					int e = game.enemy_manager.CreateEnemy(spawn_pos, EnemyType.ET_CREEPER);
					if (e > -1)
					{
						// Corner creepers give no score and use the red palette. They get 300 hp
						// times the difficulty toughness factor, and a behavior_timer starting at
						// a random value between 5 and CORNER_TIME.
						game.enemy_manager.enemy[e].score_value = 0;
						game.enemy_manager.enemy[e].color = game.C_red2;
						game.enemy_manager.enemy[e].color2 = game.C_red1;
						game.enemy_manager.enemy[e].hp = 300 * game.d_tough_hp[game.difficulty];
						game.enemy_manager.enemy[e].behavior_timer = Random.Range(5, CORNER_TIME);
					}
					else
						return;
					
					// Checked after each placement. Example: with corner_count 2, the third
					// in-space candidate ends the search.
					if (count >= corner_count + 1)
						return;
				}
			}
				
		}






		/// <summary>
		/// Halts pattern updates and corner checks. Update then sets finished as soon as no enemies
		/// remain. Pattern state, the clock and corner_count are left unchanged.
		/// </summary>
		public void Stop()
		{
			current_spawn = 0;
			spawn_active = false;
		}

		/// <summary>
		/// Start-of-run reset used by SpawnNextWave(true). It clears the clock and flags, turns
		/// spawning on and re-initializes every slot before the setup fills them. corner_timer is
		/// not reset here.
		/// </summary>
		public void InitialSetup()
		{
			current_spawn = 0;
			finished = false;
			spawn_active = true;
			group_time_elapsed = 0;
			// Keeps at most one earlier trigger's worth of escalation, so the first corner spawn
			// after this places at most 2 creepers.
			corner_count = Mathf.Min(corner_count, 1);
			
			// Every slot is reset, not just those below num_spawns, because num_spawns still holds
			// the previous setup's count at this point.
			for (int i = 0; i < MAX_SPAWN_PATTERNS; i++)
			{
				spawn_pattern[i].Initialize(game);
			}
		
		}
		
		/// <summary>
		/// Re-initializes all slots without touching the clock, flags or num_spawns. SpawnNextWave
		/// uses this to rebuild a setup mid-run.
		/// </summary>
		public void ResetCurrentWave()
		{
			for (int i = 0; i < MAX_SPAWN_PATTERNS; i++)
			{
				spawn_pattern[i].Initialize(game);
			}
		}
		
		/// <summary>
		/// Moves the shared clock just past the earliest pending spawn among unfinished active
		/// patterns. This makes the next enemy due at once, whatever the clock read before the
		/// reload.
		/// </summary>
		public void AdjustWaveTimes()
		{
			// Stays 9999 when num_spawns is 0 or every active pattern is finished. In that case
			// the clock is pushed to a little over 10000.
			float soonest = 9999;
			
			// Find soonest spawn
			for (int i = 0; i < num_spawns; i++)
			{
				// The finished test runs first, so spawn_time is indexed by next_spawn only for
				// unfinished patterns. Their next_spawn must be a valid index.
				if (!spawn_pattern[i].finished && spawn_pattern[i].spawn_time[spawn_pattern[i].next_spawn] < soonest)
					soonest = spawn_pattern[i].spawn_time[spawn_pattern[i].next_spawn];
			}
			
			// Adds a random 1 to 2, divided by the spawn speed. Example: soonest 41 at spawn speed
			// 1 gives a clock between 42 and 43; at speed 2, between 41.5 and 42.
			group_time_elapsed = soonest + Random.Range (1f,2f) / game.d_spawn_speed[game.difficulty];
		}

		/// <summary>
		/// Loads the setup for the current wave or challenge. With initial false this is a reload:
		/// the slots are rebuilt from the setup, each slot keeps the next_spawn it had, and the
		/// clock is then jumped to the soonest pending spawn.
		/// </summary>
		public void SpawnNextWave(bool initial)
		{
			if (initial)
				InitialSetup();
			else
			{
				// Save Next Spawns
				for (int i = 0; i < MAX_SPAWN_PATTERNS; i++)
				{
					// Saves all 50 slots, not only num_spawns, because the restore below also
					// walks every slot.
					old_spawn[i] = spawn_pattern[i].next_spawn;
				}
				
				ResetCurrentWave();
			}


			// A challenge value of -1 selects normal waves by wave_num. Any other value selects a
			// challenge setup.
			if (game.challenge == -1)
			{
				// The wave number does not match the Setup method number. Example: wave 4 loads
				// SetupWave05, wave 7 loads SetupWave09 and wave 24 loads SetupWave30. Numbers
				// outside 1 to 24 hit default, which leaves num_spawns at its previous value over
				// freshly initialized slots.
				switch(game.wave_num)
				{
				case 1: SetupWave01(); break;
				case 2: SetupWave02(); break;
				case 3: SetupWave03(); break;
				case 4: SetupWave05(); break;
				case 5: SetupWave06(); break;
				case 6: SetupWave07(); break;
				case 7: SetupWave09(); break;
				case 8: SetupWave10(); break;
				case 9: SetupWave11(); break;
				case 10: SetupWave12(); break;
				case 11: SetupWave13(); break;
				case 12: SetupWave15(); break;
				case 13: SetupWave16(); break;
				case 14: SetupWave17(); break;
				case 15: SetupWave19(); break;
				case 16: SetupWave20(); break;
				case 17: SetupWave21(); break;
				case 18: SetupWave22(); break;
				case 19: SetupWave23(); break;
				case 20: SetupWave25(); break;
				case 21: SetupWave26(); break;
				case 22: SetupWave27(); break;
				case 23: SetupWave29(); break;
				case 24: SetupWave30(); break;
				default: break;
				}
			}
			else
			{
				// Challenges 0 to 5 load SetupChallenge01 to 06. Any other value also falls to
				// default with num_spawns unchanged.
				switch (game.challenge)
				{
				case 0: SetupChallenge01(); break;
				case 1: SetupChallenge02(); break;
				case 2: SetupChallenge03(); break;
				case 3: SetupChallenge04(); break;
				case 4: SetupChallenge05(); break;
				case 5: SetupChallenge06(); break;
				default: break;
				}
			}


			// The restore goes by slot index, so it lines up only when the setup adds the same
			// patterns in the same order as before. The boulder slots that depend on
			// FindLowestUpgrade shift every later index when that result changes between loads.
			if (!initial)
			{
				// Restore previous spawn points
				for (int i = 0; i < MAX_SPAWN_PATTERNS; i++)
				{
					spawn_pattern[i].next_spawn = old_spawn[i];
					// A slot whose carried index has reached last_spawn is marked finished so that
					// AdjustWaveTimes skips it.
					if (spawn_pattern[i].next_spawn >= spawn_pattern[i].last_spawn)
						spawn_pattern[i].finished = true;
				}
				
				// Must run after the restore, because it reads the restored next_spawn and
				// finished values.
				AdjustWaveTimes();
			}

		}


		/// <summary>
		/// Starts a new blend. The previous goal becomes the start point, not the size currently
		/// shown, so a call made before a blend completes makes UpdateArenaSize start from the
		/// earlier goal at smooth 0.
		/// </summary>
		public void SetGoalArenaSize(float w, float h, float c, float s)
		{
			old_width = goal_width;
			old_height = goal_height;
			old_corner = goal_corner;
			old_scale = goal_scale;
			goal_width = w;
			goal_height = h;
			goal_corner = c;
			goal_scale = s;
		}

		/// <summary>
		/// Picks the goal for the current challenge or wave; the corner is 100 in every case.
		/// Normal waves share one size per group of three, and waves 4, 8, 12, 16, 20 and 24 each
		/// get their own size with a lower scale than the group before them. Any value not listed
		/// leaves the goal unchanged.
		/// </summary>
		public void SetNewArenaSize()
		{
			if (game.challenge >= 0)
			{
				switch (game.challenge)
				{
				case 0: SetGoalArenaSize (1150, 750, 100, 1.19f); break;
				case 1: SetGoalArenaSize (1200, 800, 100, 1.17f); break;
				case 2: SetGoalArenaSize (1300, 750, 100, 1.15f); break;
				case 3: SetGoalArenaSize (1350, 800, 100, 1.14f); break;
				case 4: SetGoalArenaSize (1250, 900, 100, 1.14f); break;
				case 5: SetGoalArenaSize (1400, 800, 100, 1.13f); break;
				}
			}
			else
			{
				switch (game.wave_num)
				{
				case 1:
				case 2:
				case 3: SetGoalArenaSize (1200, 700, 100, 1.2f); break;
				case 4: SetGoalArenaSize (1300, 650, 100, 1.15f); break;
				case 5:	
				case 6:
				case 7: SetGoalArenaSize (1200, 800, 100, 1.2f); break;
				case 8: SetGoalArenaSize (1150, 850, 100, 1.15f); break;
				case 9:	
				case 10:
				case 11: SetGoalArenaSize (1250, 750, 100, 1.17f); break;
				case 12: SetGoalArenaSize (1400, 700, 100, 1.13f); break;
				case 13:	
				case 14:
				case 15: SetGoalArenaSize (1300, 750, 100, 1.17f); break;
				case 16: SetGoalArenaSize (1250, 850, 100, 1.13f); break;
				case 17:	
				case 18:
				case 19: SetGoalArenaSize (1400, 800, 100, 1.14f); break;
				case 20: SetGoalArenaSize (1500, 750, 100, 1.11f); break;
				case 21:	
				case 22:
				case 23: SetGoalArenaSize (1450, 850, 100, 1.14f); break;
				case 24: SetGoalArenaSize (1350, 950, 100, 1.11f); break;
				}
			}
		}








		/// <summary>
		/// Blends each of the four values between old and goal with Mathfx.Hermite, using smooth as
		/// the blend parameter, and applies the result through SetArenaSize.
		/// </summary>
		public void UpdateArenaSize(float smooth)
		{
			SetArenaSize(Mathfx.Hermite (old_width, goal_width, smooth),
			             Mathfx.Hermite (old_height, goal_height, smooth),
			             Mathfx.Hermite (old_corner, goal_corner, smooth),
			             Mathfx.Hermite (old_scale, goal_scale, smooth));
		}

		/// <summary>
		/// Writes the arena into the game centred on the origin, with top as the negative y bound.
		/// Example: w 1200 and h 700 give left -600, right 600, top -350 and bottom 350. When s is
		/// omitted, the camera scale is set to 1.
		/// </summary>
		public void SetArenaSize(float w, float h, float c, float s = 1)
		{
			game.ARENA_WIDTH = w;
			game.ARENA_HEIGHT = h;
			game.ARENA_CORNER = c;
			// ARENA_CORNER2 is kept at twice the corner value, so any write to ARENA_CORNER must
			// go through here to stay consistent.
			game.ARENA_CORNER2 = c * 2;
			
			game.ARENA_LEFT = -w * 0.5f;
			game.ARENA_RIGHT = w * 0.5f;
			game.ARENA_TOP = -h * 0.5f;
			game.ARENA_BOTTOM = h * 0.5f;
			
			game.camera.scale = s;
			
			// tl and br are the minimum and maximum corners of the arena. The camera also gets a
			// fixed buffer of 180 by 120 beyond them.
			Vector2 tl = Vector2.right * game.ARENA_LEFT + Vector2.up * game.ARENA_TOP;
			Vector2 br = Vector2.right * game.ARENA_RIGHT + Vector2.up * game.ARENA_BOTTOM;
			Vector2 buffer = Vector2.right * 180 + Vector2.up * 120;
			
			game.camera.SetWorldAndEdge(tl, br, buffer);
		}





		/// <summary>
		/// Fills slot n and returns the next free slot, so setups chain q = AddSpawnPattern(q, ...)
		/// and finish with num_spawns = q. Nothing checks n against MAX_SPAWN_PATTERNS. The other
		/// arguments pass straight to SpawnPattern.Create.
		/// </summary>
		public int AddSpawnPattern(int n, EnemyType et, int c_add, int c_mult,
		                           SpawnPatternTypes spt, float start_offset, float speed, float variation)
		{
			spawn_pattern[n].Create(et, c_add, c_mult, spt, start_offset, speed, variation);
			return n + 1;
		}

		/// <summary>
		/// Challenge offsets use a much larger scale than normal waves. Here groups start near 0,
		/// 40, 80, 116, 156, 200 and 244, and a single boulder sits at 114. Slots need not be in
		/// time order, since every active slot is updated each frame and AdjustWaveTimes scans all
		/// of them. The speed rises from 1 to 1.1 partway through.
		/// </summary>
		public void SetupChallenge01()
		{
			int q = 0;
			
			// * Moderate first wave
			
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 2, 2, SpawnPatternTypes.SP_TOP_BOTTOM1, 0, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 0, 1, SpawnPatternTypes.SP_CORNER2, 1, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 2, SpawnPatternTypes.SP_TOP_BOTTOM1, 40, 1, 0.5f);	
		
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_CORNER2, 41, 1f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 0, 2, SpawnPatternTypes.SP_LEFT_RIGHT1, 42, 1, 0.5f);		
		
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 80, 0.9f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 81, 0.9f, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_CORNER2, 82, 0.9f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 83, 0.9f, 0.5f);
			
			// DROPDOWN
			q = AddSpawnPattern (q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 114, 1, 0);
			
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 116, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 1, 3, SpawnPatternTypes.SP_TOP_BOTTOM2, 117, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 1, 1, SpawnPatternTypes.SP_CORNER2, 118, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 119, 1.1f, 0.5f);

			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 159, 1.1f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 156, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 160, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_CORNER2, 157, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 0, 1, SpawnPatternTypes.SP_CORNER1, 158, 1.1f, 0.5f);		
		
			
			
			// DROPDOWN
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 2, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 200, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER2, 2, 2, SpawnPatternTypes.SP_LEFT_RIGHT1, 201, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 2, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 202, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_CORNER2, 203, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 1, 1, SpawnPatternTypes.SP_CORNER2, 204, 1.1f, 0.5f);		
		
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 244, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 245, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 246, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 247, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 0, 1, SpawnPatternTypes.SP_CORNER2, 250, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 249, 1.1f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 248, 1.1f, 0.5f);		

			// Closes with 31 filled slots.
			num_spawns = q;
		}


		/// <summary>
		/// A tank-and-coward challenge. Groups start near 0, 40, 80, 120, 160, 200 and 248, with a
		/// boulder at 119 between the third and fourth. The speed is 1 until offset 200, then 1.2.
		/// It fills 26 slots.
		/// </summary>
		public void SetupChallenge02()
		{
			int q = 0;
			
			// * Moderate first wave
			
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 1, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_CORNER1, 0, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_CORNER1, 41, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 1, 1, SpawnPatternTypes.SP_RANDOM2, 40, 1, 0.5f);		
			
			q = AddSpawnPattern (q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 42, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_CORNER3, 43, 1, 0.5f);		
			
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 1, 1, SpawnPatternTypes.SP_CORNER1, 80, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 81, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_HULK, 1, 1, SpawnPatternTypes.SP_CORNER2, 82, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 119, 1, 0);		

			q = AddSpawnPattern (q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 120, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_CORNER2, 121, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 1, 1, SpawnPatternTypes.SP_CORNER1, 122, 1, 0.5f);		
			
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 1, 1, SpawnPatternTypes.SP_RANDOM2, 160, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 161, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 162, 1, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 163, 1, 0.5f);		
			
			
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 200, 1.2f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_COWARD2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 201, 1.2f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_CORNER2, 202, 1.2f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 203, 1.2f, 0.5f);		
			
			
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 2, 1, SpawnPatternTypes.SP_RANDOM1, 248, 1.2f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 249, 1.2f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 250, 1.2f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 251, 1.2f, 0.5f);		
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 252, 1.2f, 0.5f);		

			num_spawns = q;
		}


		/// <summary>
		/// Groups start near 0, 40, 80, 120, 160, 200 and 240, with a boulder at 119. Two creeper
		/// and floater slots at 162 and 163 use variation 0.25 instead of 0.5. It fills 35 slots.
		/// </summary>
		public void SetupChallenge03()
		{
			int q = 0;
			
			// * Moderate first wave
			
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 2, 2, SpawnPatternTypes.SP_LEFT_RIGHT3, 0, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 1, 1, 0.5f);
			

			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 2, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 40, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_CORNER2, 41, 1, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 42, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_CORNER3, 43, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 1, 1, SpawnPatternTypes.SP_RANDOM1, 44, 1, 0.5f);

			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 80, 1, 0.5f);
		
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_CORNER1, 83, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 81, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 2, 1, SpawnPatternTypes.SP_RANDOM2, 82, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 84, 1.1f, 0.5f);
			
			
			
			
			
			
			
			
			q = AddSpawnPattern (q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 119, 1, 0);
			
			// After
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 0, 2, SpawnPatternTypes.SP_CORNER1, 120, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 121, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 2, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 123, 1, 0.5f);
		
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 1, 1, SpawnPatternTypes.SP_CORNER3, 122, 1, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 124, 1, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 125, 1.1f, 0.5f);
			
			
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 160, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER2, 1, 1, SpawnPatternTypes.SP_CORNER3, 161, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 162, 1, 0.25f);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 163, 1, 0.25f);
			
			
			
			
			
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_CORNER2, 201, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 200, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 202, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 203, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_RANDOM2, 204, 1, 0.5f);
				
			
			
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 240, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 241, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER2, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 242, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 243, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 244, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_CORNER2, 245, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 246, 1.1f, 0.5f);
				
			num_spawns = q;
		}


		/// <summary>
		/// Offsets are spaced in steps of 32 instead of 40, and every enemy pattern runs at speed
		/// 0.8. The boulder at 127 keeps speed 1 and sits just before the group at 128. It fills 23
		/// slots.
		/// </summary>
		public void SetupChallenge04()
		{
			int q = 0;
			
			// * Moderate first wave
			
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 0, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 1, 0.8f, 0.5f);

			q = AddSpawnPattern (q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 32, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 0, 1, SpawnPatternTypes.SP_RANDOM2, 33, 0.8f, 0.5f);
					
			q = AddSpawnPattern (q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 64, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 65, 0.8f, 0.5f);
			
			
			q = AddSpawnPattern (q, EnemyType.ET_HULK2, 1, 1, SpawnPatternTypes.SP_CORNER2, 96, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 1, 2, SpawnPatternTypes.SP_TOP_BOTTOM3, 97, 0.8f, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 127, 1, 0);
			
			q = AddSpawnPattern (q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_CORNER1, 128, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER2, 0, 1, SpawnPatternTypes.SP_RANDOM1, 129, 0.8f, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_CORNER2, 160, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 161, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 162, 0.8f, 0.5f);
		
			q = AddSpawnPattern (q, EnemyType.ET_HULK2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 192, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_RANDOM1, 193, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 2, 2, SpawnPatternTypes.SP_RANDOM2, 194, 0.8f, 0.5f);
		
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER2, 0, 1, SpawnPatternTypes.SP_CORNER2, 224, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 0, 2, SpawnPatternTypes.SP_RANDOM1, 225, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_CORNER3, 226, 0.8f, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER2, 0, 1, SpawnPatternTypes.SP_CORNER2, 256, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 257, 0.8f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_CORNER3, 258, 0.8f, 0.5f);


			num_spawns = q;
		}
		
		
		/// <summary>
		/// Every enemy pattern uses speed 1.5 and variation 1, the highest values in any setup
		/// here. Groups start near 0, 60, 120, 180 and 240, with a boulder at 119. With 45 filled
		/// slots, this is the fullest setup and sets the working limit against MAX_SPAWN_PATTERNS.
		/// </summary>
		public void SetupChallenge05()
		{
			int q = 0;
			
			// * Moderate first wave
			
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 0, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 1, 1, SpawnPatternTypes.SP_CORNER2, 1, 1.5f, 1f);
			
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_CORNER3, 2, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 3, 1.5f, 1f);
			
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 4, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 0, 1, SpawnPatternTypes.SP_RANDOM1, 5, 1.5f, 1f);
			
			
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_RANDOM1, 61, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 63, 1.5f, 1f);
			
			q = AddSpawnPattern (q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 64, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER2, 0, 1, SpawnPatternTypes.SP_CORNER2, 65, 1.5f, 1f);

			q = AddSpawnPattern (q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 60, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 62, 1.5f, 1f);
			
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 0, 2, SpawnPatternTypes.SP_TOP_BOTTOM1, 66, 1.5f, 1f);


		
			q = AddSpawnPattern (q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 119, 1, 0);

			
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 121, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 122, 1.5f, 1f);
			
			q = AddSpawnPattern (q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 123, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 1, 1, SpawnPatternTypes.SP_CORNER3, 124, 1.5f, 1f);

			q = AddSpawnPattern (q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_CORNER2, 125, 1.5f, 1f);
			
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 120, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 126, 1.5f, 1f);

			q = AddSpawnPattern (q, EnemyType.ET_TANK, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 127, 1.5f, 1f);

			
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 181, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 182, 1.5f, 1f);
		
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 183, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_CORNER3, 184, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 0, 1, SpawnPatternTypes.SP_CORNER2, 185, 1.5f, 1f);

			q = AddSpawnPattern (q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 180, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 186, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 187, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 188, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 1, 1, SpawnPatternTypes.SP_RANDOM1, 189, 1.5f, 1f);



			q = AddSpawnPattern (q, EnemyType.ET_FLOATER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 240, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 241, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 242, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 243, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 244, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_CORNER2, 245, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 0, 1, SpawnPatternTypes.SP_CORNER2, 246, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_RANDOM1, 247, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 248, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 249, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_HORDE, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 250, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 251, 1.5f, 1f);
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_RANDOM1, 252, 1.5f, 1f);

			num_spawns = q;
		}

		/// <summary>
		/// Places three SP_CENTER bosses at offsets 40, 120 and 200. A boulder arrives at 75 and at
		/// 155, each shortly before the second and third boss, with small escort groups around
		/// them. It fills 14 slots.
		/// </summary>
		public void SetupChallenge06()
		{
			int q = 0;
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 0, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 1, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_CORNER3, 2, 1, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_BOSS1, 0, 1, SpawnPatternTypes.SP_CENTER, 40, 1, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 75, 1, 0);
			q = AddSpawnPattern (q, EnemyType.ET_FLOATER2, 0, 1, SpawnPatternTypes.SP_CORNER3, 80, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_HULK2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 81, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_RANDOM2, 82, 1, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_BOSS2, 0, 1, SpawnPatternTypes.SP_CENTER, 120, 1, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 155, 1, 0);
			q = AddSpawnPattern (q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_CORNER1, 160, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_TANK2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 161, 1, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_STREAKER, 1, 1, SpawnPatternTypes.SP_CORNER2, 162, 1, 0.5f);
			
			q = AddSpawnPattern (q, EnemyType.ET_BOSS3, 0, 1, SpawnPatternTypes.SP_CENTER, 200, 1, 0.5f);
			
			
			num_spawns = q;
		}

		
		
		
		/// <summary>
		/// Loaded for wave 1. Normal-wave offsets are small, from 1 to about 5, compared with the
		/// challenge scale.
		/// </summary>
		public void SetupWave01()
		{
			int q = 0;
			
			// Boulder slots are added first, and only when the lowest upgrade level is below 2.
			// The remaining patterns therefore start at slot 0 or 1 depending on that result.
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 26, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 3, 1.35f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 1, 1.35f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_WANDERER, 1, 1, SpawnPatternTypes.SP_CORNER2, 2, 1.35f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 2. When added, the two boulders sit at offsets 0 and 24, and four coward
		/// patterns share two random spawn types at offsets 1 to 4.
		/// </summary>
		public void SetupWave02()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 24, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_TANK, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 2.5f, 1.25f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_RANDOM2, 1, 1.25f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_RANDOM2, 3, 1.25f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_RANDOM1, 2, 1.25f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_RANDOM1, 4, 1.25f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 3. It mixes horde and spider patterns along the left and right types at
		/// speed 1.2, plus a wanderer pattern with c_mult 2. Boulders at 0 and 22 are added only
		/// below upgrade level 2.
		/// </summary>
		public void SetupWave03()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 22, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 2.5f, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 1.5f, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 3, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 1, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_WANDERER, 0, 2, SpawnPatternTypes.SP_LEFT_RIGHT2, 2, 1.2f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Adds up to two boulders at 0 and 23, then a wanderer, a creeper and a coward at speed
		/// 1.2. SpawnNextWave's wave mapping sends wave 4 to SetupWave05 instead.
		/// </summary>
		public void SetupWave04()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 23, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 2.5f, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 3, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 1, 1.2f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 4, whose arena is the wider 1300 by 650. It adds fifteen single-floater
		/// SP_RANDOM_SPECIAL slots, staggered by 0.2 from offset 1 to 3.8, all with variation 0.
		/// </summary>
		public void SetupWave05()
		{
			int q = 0;
			EnemyType et;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 23, 1, 0);
			}

			et = EnemyType.ET_FLOATER;
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.2f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.4f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.6f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.8f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.2f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.4f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.6f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.8f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.2f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.4f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.6f, 1, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.8f, 1, 0);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 5. Two hulk patterns at offsets 2 and 4 share SP_TOP_BOTTOM2, with
		/// coward patterns at 1 and 5. Boulders at 0 and 25 are added only below upgrade level 2.
		/// </summary>
		public void SetupWave06()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 25, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 2, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 4, 1.3f, 0.5f);
			
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_CORNER1, 5, 1.3f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 6. Three horde patterns on SP_RANDOM2 are staggered at offsets 1, 2 and
		/// 3 alongside a fourth at 4, with a streaker and a floater. All run at speed 1.1.
		/// </summary>
		public void SetupWave07()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 22, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 4, 1.1f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 0, 1, SpawnPatternTypes.SP_RANDOM2, 3, 1.1f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 0, 1, SpawnPatternTypes.SP_RANDOM2, 2, 1.1f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 0, 1, SpawnPatternTypes.SP_RANDOM2, 1, 1.1f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_STREAKER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 2, 1.1f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 3, 1.1f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Up to two boulders at 0 and 25, then spider and creeper patterns at speed 1.3; the
		/// creeper pattern uses c_mult 2. The wave mapping goes from SetupWave07 straight to
		/// SetupWave09 for wave 7.
		/// </summary>
		public void SetupWave08()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 25, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_SPIDER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 2, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_CREEPER, 1, 2, SpawnPatternTypes.SP_CORNER2, 3.5f, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_CORNER1, 5, 1.3f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 7. After the optional boulders, there are only two patterns: tanks with
		/// c_add 2 at offset 1 and blasters at offset 3.
		/// </summary>
		public void SetupWave09()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 25, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_TANK, 2, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 1, 1.25f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_BLASTER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 3, 1.25f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 8, which CornerCamp skips as a multiple of 8. It holds one optional
		/// boulder at 0 and a single SP_CENTER boss at offset 3.
		/// </summary>
		public void SetupWave10()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_BOSS1, 0, 1, SpawnPatternTypes.SP_CENTER, 3, 1, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 9, the first wave with the 1250 by 750 arena. It has two coward2
		/// patterns, at offsets 3 and 1, around a wanderer at 2, all at speed 1.3.
		/// </summary>
		public void SetupWave11()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 25, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_COWARD2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 3, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_WANDERER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 2, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD2, 2, 1, SpawnPatternTypes.SP_CORNER1, 1, 1.3f, 0.5f);

			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 10. It has spider and creeper patterns at speed 1.3 and offsets from 1
		/// to 4, two of them on SP_RANDOM2 at 1.5 and 3.5.
		/// </summary>
		public void SetupWave12()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 25, 1, 0);
			}
			
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 2.5f, 1.3f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 1, 1.3f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_CREEPER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 4, 1.3f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 1, 1, SpawnPatternTypes.SP_RANDOM2, 1.5f, 1.3f, 0.5f);
			q = AddSpawnPattern (q, EnemyType.ET_SPIDER, 1, 1, SpawnPatternTypes.SP_RANDOM2, 3.5f, 1.3f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 11. Tank2, blaster and coward patterns run at speed 1.2, with boulders
		/// at 0 and 23 below upgrade level 2.
		/// </summary>
		public void SetupWave13()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 23, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_CORNER2, 4, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 2.5f, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 1, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 4, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 1, 1.2f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Up to two boulders, then horde and coward patterns at speed 1.3, three of them with
		/// c_mult 2. The mapping sends wave 12 to SetupWave15 instead.
		/// </summary>
		public void SetupWave14()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 25, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 2, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 0, 2, SpawnPatternTypes.SP_LEFT_RIGHT1, 5, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_RANDOM1, 3, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD2, 0, 2, SpawnPatternTypes.SP_LEFT_RIGHT1, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 1, 2, SpawnPatternTypes.SP_LEFT_RIGHT2, 4, 1.3f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 12, whose arena is 1400 by 700. Like SetupWave05 but with floater2:
		/// eighteen SP_RANDOM_SPECIAL slots from offset 1 to 4.4 in steps of 0.2, at speed 1.2 and
		/// variation 0. From this wave on, at most one boulder is added.
		/// </summary>
		public void SetupWave15()
		{
			int q = 0;
			EnemyType et;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			et = EnemyType.ET_FLOATER2;
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.2f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.4f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.6f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.8f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.2f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.4f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.6f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.8f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.2f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.4f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.6f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.8f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4.2f, 1.2f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4.4f, 1.2f, 0);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 13. Three horde patterns on SP_TOP_BOTTOM2 at offsets 2, 3 and 4 come
		/// with coward2 patterns and a streaker2 pattern, all at speed 1.2.
		/// </summary>
		public void SetupWave16()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 2, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 3, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 4, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 1, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD2, 1, 1, SpawnPatternTypes.SP_RANDOM2, 5, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_STREAKER2, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 4, 1.2f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 14. It uses two passes of the same four enemy kinds, wanderer, floater,
		/// floater2 and creeper, with reordered offsets and alternate top and bottom types, all at
		/// speed 1.3.
		/// </summary>
		public void SetupWave17()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_RANDOM2, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 2, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 3, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_CORNER2, 4, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_RANDOM2, 3, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 4, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_CREEPER, 0, 1, SpawnPatternTypes.SP_CORNER2, 2, 1.3f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// One optional boulder, then hulk, coward2 and wanderer patterns at speed 1.3. The mapping
		/// sends wave 15 to SetupWave19 instead.
		/// </summary>
		public void SetupWave18()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 4, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD2, 0, 1, SpawnPatternTypes.SP_CORNER1, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD2, 1, 2, SpawnPatternTypes.SP_RANDOM1, 5, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_WANDERER, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 3, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 2, 1.3f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 15. It has three patterns: streakers at 1, a hulk2 with c_add 1 at 3 and
		/// a hulk at 2, all at speed 1.3.
		/// </summary>
		public void SetupWave19()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_STREAKER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HULK2, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 3, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_CORNER1, 2, 1.3f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 16, a CornerCamp-exempt multiple of 8. It holds an optional boulder and
		/// one SP_CENTER boss at offset 3.
		/// </summary>
		public void SetupWave20()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_BOSS2, 0, 1, SpawnPatternTypes.SP_CENTER, 3, 1, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 17. Eight coward patterns are spread over offsets 1 to 4.5 on two left
		/// and right types, with four spider patterns and a streaker2, all at speed 1.3. It fills
		/// up to 14 slots.
		/// </summary>
		public void SetupWave21()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 2, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 3, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 4, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 1.5f, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 2.5f, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 3.5f, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 4.5f, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 2, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 3, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_SPIDER, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 4, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_STREAKER2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 1, 1.3f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 18. Four patterns at offsets 1 to 4 each use c_add 1: blaster2, horde,
		/// floater2 and floater, at speed 1.2.
		/// </summary>
		public void SetupWave22()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_BLASTER2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 4, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 3, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER2, 1, 1, SpawnPatternTypes.SP_CORNER1, 2, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_RANDOM2, 1, 1.2f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 19. One pattern each of hulk2, blaster, tank2 and creeper at offsets 4
		/// down to 1, at speed 1.2.
		/// </summary>
		public void SetupWave23()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_HULK2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 4, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_BLASTER, 0, 1, SpawnPatternTypes.SP_CORNER2, 3, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT3, 2, 1.2f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_CREEPER, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT2, 1, 1.2f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// One optional boulder, then five patterns at speed 1.3, four of them at offset 1; three
		/// use c_mult 2. The mapping sends wave 20 to SetupWave25 instead.
		/// </summary>
		public void SetupWave24()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_BLASTER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 3, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_COWARD2, 0, 2, SpawnPatternTypes.SP_CORNER1, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER, 1, 2, SpawnPatternTypes.SP_CORNER3, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HULK, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_SPIDER, 1, 2, SpawnPatternTypes.SP_RANDOM1, 1, 1.3f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 20, whose arena is the widest, 1500 by 750. It adds two identical blocks
		/// of fourteen horde SP_RANDOM_SPECIAL slots, so each offset from 1 to 4.9 in steps of 0.3
		/// gets two slots, plus three creepers at 1, 2.5 and 4. With the boulder, it fills up to 32
		/// slots.
		/// </summary>
		public void SetupWave25()
		{
			int q = 0;
			EnemyType et;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			// Swarm alpha
			et = EnemyType.ET_HORDE;
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.3f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.6f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.9f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.2f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.5f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.8f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.1f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.4f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.7f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4.3f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4.6f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4.9f, 1.4f, 0);
			
			et = EnemyType.ET_HORDE;
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.3f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.6f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1.9f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.2f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.5f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.8f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.1f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.4f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 3.7f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4.3f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4.6f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4.9f, 1.4f, 0);
			
			et = EnemyType.ET_CREEPER;
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 1, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 2.5f, 1.4f, 0);
			q = AddSpawnPattern (q, et, 0, 1, SpawnPatternTypes.SP_RANDOM_SPECIAL, 4, 1.4f, 0);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 21. Six patterns at speed 1.3 reach offset 6, the latest offset among
		/// the normal waves. The tank pattern uses c_add 2 and c_mult 2.
		/// </summary>
		public void SetupWave26()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_COWARD2, 1, 1, SpawnPatternTypes.SP_CORNER1, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_WANDERER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 3, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_TANK, 2, 2, SpawnPatternTypes.SP_TOP_BOTTOM1, 5, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_CORNER2, 4, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HULK, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 2, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_WANDERER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 6, 1.3f, 0.5f);

			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 22. Tank2, streaker2, floater and streaker patterns run at speed 1.3
		/// between offsets 1 and 3.
		/// </summary>
		public void SetupWave27()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_RANDOM1, 1, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_STREAKER2, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 3, 1.3f, 0.5f);
			
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_RANDOM2, 2, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 1.5f, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_STREAKER, 1, 1, SpawnPatternTypes.SP_RANDOM1, 1.5f, 1.3f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_STREAKER, 1, 1, SpawnPatternTypes.SP_CORNER1, 2.5f, 1.3f, 0.5f);
			
			num_spawns = q;
		}
		
		/// <summary>
		/// An optional boulder, then six patterns at speed 1.4, the fastest normal-wave speed, with
		/// offsets from 1 to 5. The mapping sends wave 23 to SetupWave29 instead.
		/// </summary>
		public void SetupWave28()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			// Homing deep
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER2, 1, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 1, 1.4f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_CREEPER, 1, 1, SpawnPatternTypes.SP_CORNER1, 2, 1.4f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_SPIDER, 2, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 3, 1.4f, 0.5f);
		
			// Streaker deep
			q = AddSpawnPattern(q, EnemyType.ET_STREAKER2, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 4, 1.4f, 0.5f);
			
			// Horde cluster
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_TOP_BOTTOM3, 5, 1.4f, 0.5f);
			
			q = AddSpawnPattern(q, EnemyType.ET_TANK2, 0, 1, SpawnPatternTypes.SP_LEFT_RIGHT1, 1.5f, 1.4f, 0.5f);

			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 23. Five patterns on random spawn types are staggered from 1.5 to 4,
		/// plus hulk2 and blaster2 patterns on the top and bottom types, all at speed 1.4.
		/// </summary>
		public void SetupWave29()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_COWARD2, 1, 1, SpawnPatternTypes.SP_RANDOM1, 2, 1.4f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_FLOATER2, 1, 1, SpawnPatternTypes.SP_RANDOM1, 1.5f, 1.4f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HORDE, 1, 1, SpawnPatternTypes.SP_RANDOM2, 2.5f, 1.4f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_STREAKER, 0, 1, SpawnPatternTypes.SP_RANDOM2, 3.5f, 1.4f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_TANK, 0, 1, SpawnPatternTypes.SP_RANDOM1, 4, 1.4f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_HULK2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM1, 1, 1.4f, 0.5f);
			q = AddSpawnPattern(q, EnemyType.ET_BLASTER2, 0, 1, SpawnPatternTypes.SP_TOP_BOTTOM2, 3, 1.4f, 0.5f);

			num_spawns = q;
		}
		
		/// <summary>
		/// Loaded for wave 24, the last mapped wave and a CornerCamp-exempt multiple of 8. It holds
		/// an optional boulder and a single SP_CENTER boss at offset 3.
		/// </summary>
		public void SetupWave30()
		{
			int q = 0;
			
			if (game.item_manager.FindLowestUpgrade() < 2)
			{
				q = AddSpawnPattern(q, EnemyType.ET_BOULDER, 0, 1, SpawnPatternTypes.SP_RANDOM_ONCE, 0, 1, 0);
			}
			
			q = AddSpawnPattern(q, EnemyType.ET_BOSS3, 0, 1, SpawnPatternTypes.SP_CENTER, 3, 1, 0.5f);
			
			num_spawns = q;
		}
	}
}
