/*
 * Defines one pooled projectile for both the player and enemy teams. Create turns a heading angle
 * and a ProjectileType into speed, size, colours, damage and timers, then caches movement and the
 * squared radius. Each frame Update picks the motion, homing, border and timer steps for that
 * type, and CollideWithThings tests it against the opposing team. Destroy is where a projectile
 * ends: it spawns the type's impact particles (plus an explosion for the impulse shot), clears
 * alive and lowers the projectile_manager counts once. The shared game object supplies the
 * particle managers, random colours, difficulty tables and frame counters.
 */
using System;
using UnityEngine;

namespace Ralvelia
{
	public class Projectile : EntityBase
	{
		/// <summary>
		/// Index given by the spawner; its parity decides which of two alternating frames refreshes
		/// this projectile's homing target.
		/// </summary>
		public int			proj_num;
		public float		alpha;
		/// <summary>
		/// The colour pair is blended per shot in Create and passed again to the particle calls in
		/// Destroy and on lancer hits, so sparks match the shot.
		/// </summary>
		public Color		color, color2;
		public Vector2		scale, scale2;
		public float		rotation2;
		public float		size_sq;												// for collision detection
		/// <summary>
		/// trail_scale and trail_growth are set only for hunter and swarm shots and fed to their
		/// trail particles in Update.
		/// </summary>
		public Vector2		trail_scale, trail_growth;								// for special particles
		public bool			alternating;											// for special projectile behavior

		public float		damage;													// damage delt to enemies
		public float		push;													// enemy recoil speed when hit
		public float		stun;													// enemy stun time when hit
		/// <summary>
		/// Also serves as plain lifetime: lancer 0.5 s, reflex 1.35 s and swarm 8 s shots end
		/// through MaybeExplode even though only the impulse shot makes an explosion.
		/// </summary>
		public float		timer;													// counts down to explosion
		/// <summary>
		/// Only the impulse case sets it (100) and only its Destroy branch reads it, as the
		/// CreateExplosion radius.
		/// </summary>
		public float		range;													// explosion range
		public ProjectileType type;
		/// <summary>
		/// Selects which side CollideWithThings tests against and whether Destroy also lowers the
		/// enemy projectile count.
		/// </summary>
		public TeamType		team;													// player or enemy team
		public int			texture_index;

		private float		old_rotation;											// for bouncing
		/// <summary>
		/// Cached between refreshes so homing still steers on frames where no new search runs; it
		/// starts at zero, which adds no steering until the first search.
		/// </summary>
		private Vector2		target_dir = Vector2.zero;								// calculated for homing

		/// <summary>
		/// The constructor only stores the game reference; every gameplay field is filled per use
		/// by Create.
		/// </summary>
		public Projectile(RGame g)
		{
			game = g;
		}

		public void Destroy()
		{
			// The alive guard keeps the counts correct when several checks call Destroy in one
			// frame, such as a border hit followed by MaybeExplode; only the first call spawns
			// particles and decrements.
			if (alive)
			{
				switch (type)
				{
					case ProjectileType.PT_PLAYER_LANCER:	
					// Particle counts grow with the particle detail setting: here iparticle 0
					// gives 4 sparks and iparticle 2 gives 4 + 2*3 = 10.
					game.pm_front.CreateParticles((int)AtlasIndex0.CIRCLE1, position, 4 + UnityManager.iparticle * 3, 4.5f, 5f, 0.1f, 0.04f, 1.4f, -0.0015f, color, color2);
					break;
					case ProjectileType.PT_PLAYER_REFLEX:	
					game.pm_front.CreateParticles((int)AtlasIndex0.CIRCLE1, position, 5 + UnityManager.iparticle * 4, 3.5f, 5f, 0.1f, 0.02f, 1.2f, -0.0017f, color, color2);
					break;
					case ProjectileType.PT_PLAYER_IMPULSE:
					// Impulse shots end with a ring burst, a dense spark cloud and a real
					// explosion of radius range, so area damage happens whether the timer runs
					// out, a wall is hit or an enemy is struck.
					game.pm_front.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position,            2 + UnityManager.iparticle, 0.02f, 0.05f, 0.03f, 0.05f, 4.5f, 5.5f, color, color2, 1.7f, 2.3f);
					game.pm_front.CreateParticles((int)AtlasIndex0.CIRCLE1, position, 15 + UnityManager.iparticle * 5, 6.5f, 8f,  0.11f, 0.08f, 0.1f, -0.006f, color, color2);
					game.CreateExplosion(position, range, 60.0f, 400.0f, 3.0f, color);
					break;
					case ProjectileType.PT_PLAYER_SPREAD:	
					game.pm_front.CreateParticles((int)AtlasIndex0.CIRCLE1, position, 3 + UnityManager.iparticle * 2, 1.5f, 4f, 0.07f, 0.02f, 1.0f, -0.001f, color, color2);
					break;
					case ProjectileType.PT_PLAYER_VULCAN:
					game.pm_front.CreateParticles((int)AtlasIndex0.CIRCLE1, position, 5 + UnityManager.iparticle * 4, 5.5f, 6f, 0.1f, 0.04f, 1.6f, -0.002f, color, color2);
					break;
					case ProjectileType.PT_PLAYER_HUNTER:	
					game.pm_front.CreateParticles((int)AtlasIndex0.CIRCLE1, position, 4 + UnityManager.iparticle * 3, 2.5f, 5f, 0.07f, 0.02f, 1.0f, -0.001f, color, color2);
					break;
					case ProjectileType.PT_PLAYER_SWARM:
					game.pm_front.CreateParticles((int)AtlasIndex0.CIRCLE1, position, 3 + UnityManager.iparticle *2, 2.5f, 4f, 0.07f, 0.02f, 1.0f, -0.001f, color, color2);
					break;
					
					case ProjectileType.PT_ENEMY_BLASTER:	
					case ProjectileType.PT_ENEMY_BLASTER2:	
					case ProjectileType.PT_ENEMY_B3_SAT:		
					{
						// When the game reports slow frame times, enemy shots emit one ring
						// instead of two to lower particle load.
						int n = game.slow_frametime ? 1 : 2;
						game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position, n, 0.02f, 0.05f, 0.01f, 0.02f, 4.5f, 5.5f, color, color2, 1.7f, 2.0f);
					}
					break;
					case ProjectileType.PT_ENEMY_BOSS1:	
					case ProjectileType.PT_ENEMY_BOSS2:
					case ProjectileType.PT_ENEMY_BOSS3:		
					{
						int n = game.slow_frametime ? 1 : 2;
						game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position, n, 0.02f, 0.05f, 0.011f, 0.017f, 6.5f, 7.5f, color, color2, 2.7f, 3.0f);
					}
					break;
					case ProjectileType.PT_ENEMY_COWARD:	
					case ProjectileType.PT_ENEMY_COWARD2:
					{
						int n = game.slow_frametime ? 1 : 2;
						game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position, n, 0.02f, 0.04f, 0.012f, 0.015f, 5.5f, 7.5f, color, color2, 2.7f, 3.0f);
					}
					break;
					case ProjectileType.PT_ENEMY_HULK:	
					case ProjectileType.PT_ENEMY_HULK2:
					{
						int n = game.slow_frametime ? 1 : 2;
						game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position, n, 0.02f, 0.05f, 0.01f, 0.02f, 4.5f, 5.5f, color, color2, 1.7f, 2.0f);
					}
					break;
					case ProjectileType.PT_ENEMY_TANK:	
					case ProjectileType.PT_ENEMY_TANK2:
					{
						int n = game.slow_frametime ? 1 : 2;
						game.pm_back.CreateParticles((int)AtlasIndex0.RING_GRADIENT2, position, n, 0.03f, 0.06f, 0.01f, 0.02f, 4.5f, 5.5f, color, color2, 1.7f, 2.0f);
					}
					break;
				}

				// Clearing alive is what frees this slot; the manager counts are then decremented
				// to match, the enemy count only for enemy-team shots.
				alive = false;
				game.projectile_manager.num_projectiles--;
				if (team == TeamType.TT_ENEMY) game.projectile_manager.num_enemy_projectiles--;
			}
		}

		/// <summary>
		/// Fields that a case does not assign keep whatever a previous use of this slot left in
		/// them, so a new type must set every field its Update path reads (timer, friction,
		/// min_speed/max_speed, bounce, trail values).
		/// </summary>
		public void Create(Vector2 pos, float rot, int p_num, ProjectileType pt)
		{
			position = pos;
			// direction comes from the rot argument for every type, even when the sprite rotation
			// below is set to something else.
			direction = game.AngleToVector(rot);
			proj_num = p_num;
			type = pt;

			alive = true;

			// Every case counts toward stats_shots_fired; player cases pick random blue blends,
			// enemy cases use a fixed red blend and scale speed by the difficulty table.
			switch (type)
			{
				case ProjectileType.PT_PLAYER_SPREAD:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE3A;
					game.stats_shots_fired++;
					speed = 18.0f;
					rotation = rotation2 = rot;
					size = 15.0f;
					scale.x = 0.15f; scale.y = 0.35f;
					// A coin flip swaps which layer gets the wide blue-to-white blend, so
					// consecutive shots vary in which colour is brighter.
					if (game.RandomBool())
					{
						color  = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
						color2 = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
					}
					else
					{
						color  = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
						color2 = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
					}
					scale2.x = 0.08f; scale2.y = 0.32f;
					damage = 9.5f;
					push   = 3.0f;
					stun   = 0.05f;
					team   = TeamType.TT_PLAYER;
				}
				break;

				case ProjectileType.PT_PLAYER_HUNTER:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE2A;
					game.stats_shots_fired++;
					speed = 15.0f;
					// Rotation starts at zero because Update recomputes it from movement every
					// frame for homing shots.
					rotation = rotation2 = 0f;
					size = 9.0f;
					// Lower detail (iparticle 0) draws a bigger body, making up for trail
					// particles that Update does not emit at that setting.
					scale.x = UnityManager.iparticle <= 0 ? 0.16f : 0.11f; 
					scale.y = UnityManager.iparticle <= 0 ? 0.24f : 0.14f;
					if (game.RandomBool())
					{
						color  = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
						color2 = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
					}
					else
					{
						color  = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
						color2 = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
					}
					scale2.x = UnityManager.iparticle <= 0 ? 0.10f : 0.06f; 
					scale2.y = UnityManager.iparticle <= 0 ? 0.16f : 0.09f;
					friction = Vector3.zero;
					damage = 7.5f;
					push   = 9.0f;
					stun   = 0.22f;
					max_speed = 17.0f;
					min_speed = 11.0f;
					trail_scale = new Vector2(0.08f, 0.25f);
					trail_growth = new Vector2(-0.008f, 0.0f);
					team   = TeamType.TT_PLAYER;
				}
				break;

				case ProjectileType.PT_PLAYER_IMPULSE:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE4B;
					game.stats_shots_fired++;
					// speed and max_speed both start at 18.5 while min_speed is 1, so with
					// friction the shot can slow sharply before its 0.55 s timer ends.
					speed = max_speed = 18.5f;
					min_speed = 1.0f;
					rotation = rot;
					size = 30.0f;
					scale.x = 0.22f; scale.y = 0.30f;
					if (game.RandomBool())
					{
						color  = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
						color2 = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
					}
					else
					{
						color  = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
						color2 = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
					}
					scale2.x = 0.155f; scale2.y = 0.225f;
					// The second layer faces the opposite way, half a turn off the first.
					rotation2 = rot + (float)Math.PI;
					damage = 30.0f;
					push   = 50.0f;
					stun   = 1.0f;
					friction.x = 0.04f; friction.y = 0.02f; friction.z = 0.0f;
					timer = 0.55f;
					range = 100.0f;
					team   = TeamType.TT_PLAYER;
				}
				break;

				case ProjectileType.PT_PLAYER_LANCER:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE5B;
					game.stats_shots_fired++;
					speed = 20.0f;
					rotation = rotation2 = rot;
					size = 23.0f;
					scale.x = 0.22f; scale.y = 0.33f;
					if (game.RandomBool())
					{
						color  = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
						color2 = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
					}
					else
					{
						color  = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
						color2 = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
					}
					scale2.x = 0.15f; scale2.y = 0.28f;
					damage = 5.5f;
					push   = 4.0f;
					stun   = 0.05f;
					timer  = 0.5f;
					team   = TeamType.TT_PLAYER;
				}
				break;

				case ProjectileType.PT_PLAYER_VULCAN:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE1A;
					game.stats_shots_fired++;
					speed = 28.0f;
					rotation = rotation2 = rot;
					size = 25.0f;
					scale.x = 0.125f; scale.y = 0.6f;
					if (game.RandomBool())
					{
						color  = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
						color2 = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
					}
					else
					{
						color  = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
						color2 = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
					}
					scale2.x = 0.06f; scale2.y = 0.58f;
					damage = 23.5f;
					push   = 20.0f;
					stun   = 0.25f;
					team   = TeamType.TT_PLAYER;
				}
				break;

				case ProjectileType.PT_PLAYER_REFLEX:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE6A;
					game.stats_shots_fired++;
					speed = 16.0f;
					rotation = rotation2 = rot;
					size = 20.0f;
					scale.x = 0.15f; scale.y = 0.25f;
					if (game.RandomBool())
					{
						color  = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
						color2 = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
					}
					else
					{
						color  = Color.Lerp(game.C_blue1, game.C_blue2, UnityEngine.Random.Range(0.0f, 0.5f));
						color2 = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 1.0f));
					}
					scale2.x = 0.1f; scale2.y = 0.15f;
					damage = 9.0f;
					push   = 1.5f;
					stun   = 0.02f;
					timer  = 1.35f;
					bounce = 0.975f;
					team   = TeamType.TT_PLAYER;
				}
				break;

				case ProjectileType.PT_PLAYER_SWARM:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE5B;
					game.stats_shots_fired++;
					// Swarm shots get a random speed and a random sprite angle, but they still
					// travel along rot at first; Update then turns the sprite to follow movement.
					speed = UnityEngine.Random.Range(9.0f, 11.0f);
					rotation = rotation2 = UnityEngine.Random.Range(0.0f, (float)Math.PI * 2.0f);
					size = 9.0f;
					scale.x = UnityManager.iparticle <= 1 ? 0.15f : 0.12f; 
					scale.y = UnityManager.iparticle <= 1 ? 0.21f : 0.15f;
					if (game.RandomBool())
					{
						color  = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.5f, 1.0f));
						color2 = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 0.5f));
					}
					else
					{
						color  = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.0f, 0.5f));
						color2 = Color.Lerp(game.C_blue1, game.C_white, UnityEngine.Random.Range(0.5f, 1.0f));
					}
					scale2.x = UnityManager.iparticle <= 1 ? 0.13f : 0.11f; 
					scale2.y = UnityManager.iparticle <= 1 ? 0.12f : 0.09f;
					damage = 11.0f;
					push   = 15.0f;
					stun   = 0.4f;
					max_speed = 13.0f;
					min_speed = 8.0f;
					friction.x = 0.05f; friction.y = 0.01f; friction.z = 0.001f;
					trail_scale = new Vector2(0.1f, 0.3f);
					trail_growth = new Vector2(-0.012f, 0.0f);
					alternating = false;
					timer = 8.0f;
					team   = TeamType.TT_PLAYER;
				}
				break;

				case ProjectileType.PT_ENEMY_COWARD:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE9;
					game.stats_shots_fired++;
					// Difficulty scaling: for a table value of 1.2 this shot moves at 6 * 1.2 =
					// 7.2.
					speed = 6.0f * game.d_proj_speed[game.difficulty];
					rotation = rotation2 = rot;
					size = 7.0f;
					scale.x = 0.3f; scale.y = 0.4f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.2f; scale2.y = 0.35f;
					damage = 20.0f;
					push = 5.0f;
					stun = 0.1f;
					team = TeamType.TT_ENEMY;
				}
				break;

				case ProjectileType.PT_ENEMY_COWARD2:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE9;
					game.stats_shots_fired++;
					speed = 8.5f * game.d_proj_speed[game.difficulty];
					rotation = rotation2 = rot;
					size = 6.0f;
					scale.x = 0.28f; scale.y = 0.42f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.18f; scale2.y = 0.4f;
					damage = 20.0f;
					push = 5.0f;
					stun = 0.1f;
					team = TeamType.TT_ENEMY;
				}
				break;

				case ProjectileType.PT_ENEMY_TANK:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE10;
					game.stats_shots_fired++;
					speed = 8.0f * game.d_proj_speed[game.difficulty];
					// Tank shots start at zero rotation and spin in Update, so the firing angle
					// only affects direction.
					rotation = rotation2 = 0.0f;
					size = 15.0f;
					scale.x = 0.25f; scale.y = 0.25f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.20f; scale2.y = 0.40f;
					damage = 20.0f;
					push = 30.0f;
					stun = 0.2f;
					team = TeamType.TT_ENEMY;
				}
				break;

				case ProjectileType.PT_ENEMY_TANK2:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE10;
					game.stats_shots_fired++;
					speed = 9.0f * game.d_proj_speed[game.difficulty];
					rotation = rotation2 = 0.0f;
					size = 18.0f;
					scale.x = 0.3f; scale.y = 0.3f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.25f; scale2.y = 0.45f;
					damage = 30.0f;
					push = 40.0f;
					stun = 0.2f;
					team = TeamType.TT_ENEMY;
				}
				break;

				case ProjectileType.PT_ENEMY_HULK:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE5B;
					rotation = rotation2 = rot;
					game.stats_shots_fired++;
					speed = 9.0f * game.d_proj_speed[game.difficulty];
					size = 8.0f;
					scale.x =0.1f; scale.y = 0.3f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.13f; scale2.y = 0.3f;
					damage = 25.0f;
					push = 15.0f;
					stun = 0.15f;
					team = TeamType.TT_ENEMY;
				}
				break;

				case ProjectileType.PT_ENEMY_HULK2:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE5B;
					rotation = rotation2 = rot;
					game.stats_shots_fired++;
					speed = 11.0f * game.d_proj_speed[game.difficulty];
					size = 9.0f;
					scale.x =0.12f; scale.y = 0.3f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.16f; scale2.y = 0.3f;
					damage = 30.0f;
					push = 25.0f;
					stun = 0.15f;
					team = TeamType.TT_ENEMY;
				}
				break;

				case ProjectileType.PT_ENEMY_BLASTER:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE2A;
					game.stats_shots_fired++;
					speed = 11.0f * game.d_proj_speed[game.difficulty];
					rotation = rotation2 = rot;
					size = 7.0f;
					scale.x = 0.13f; scale.y = 0.25f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.17f; scale2.y = 0.25f;
					damage = 10.0f;
					push = 10.0f;
					stun = 0.2f;
					// max_speed tracks the scaled launch speed while min_speed stays fixed, giving
					// the homing motion a band to keep the speed inside.
					max_speed = 11.0f * game.d_proj_speed[game.difficulty];
					min_speed = 9.0f;
					team = TeamType.TT_ENEMY;
				}
				break;

				case ProjectileType.PT_ENEMY_BLASTER2:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE2A;
					game.stats_shots_fired++;
					speed = 12.0f * game.d_proj_speed[game.difficulty];
					rotation = rotation2 = rot;
					size = 7.0f;
					scale.x = 0.16f; scale.y = 0.27f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.2f; scale2.y = 0.27f;
					damage = 15.0f;
					push = 10.0f;
					stun = 0.2f;
					max_speed = 12.0f * game.d_proj_speed[game.difficulty];
					min_speed = 10.0f;
					team = TeamType.TT_ENEMY;
				}
				break;
				case ProjectileType.PT_ENEMY_BOSS1:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE5B;
					game.stats_shots_fired++;
					speed = 12.0f * game.d_proj_speed[game.difficulty];
					rotation = rotation2 = rot;
					size = 7.0f;
					scale.x = 0.15f; scale.y = 0.25f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.11f; scale2.y = 0.20f;
					damage = 20.0f;
					push = 10.0f;
					stun = 0.1f;
					team = TeamType.TT_ENEMY;
				}
				break;

				case ProjectileType.PT_ENEMY_BOSS2:
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE9;
					game.stats_shots_fired++;
					speed = 9.5f * game.d_proj_speed[game.difficulty];
					rotation = rotation2 = rot;
					size = 8.0f;
					scale.x = 0.32f; scale.y = 0.44f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.22f; scale2.y = 0.42f;
					damage = 20.0f;
					push = 5.0f;
					stun = 0.1f;
					team = TeamType.TT_ENEMY;
				}
				break;

				case ProjectileType.PT_ENEMY_BOSS3:
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE2A;
					game.stats_shots_fired++;
					speed = 14.0f * game.d_proj_speed[game.difficulty];
					rotation = rotation2 = rot;
					size = 7.0f;
					scale.x = 0.16f; scale.y = 0.27f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.2f; scale2.y = 0.27f;
					damage = 15.0f;
					push = 10.0f;
					stun = 0.2f;
					team = TeamType.TT_ENEMY;
				}
				break;

				case ProjectileType.PT_ENEMY_B3_SAT:	
				{
					texture_index = (int)AtlasIndex0.WEAPON_FIRE1A;
					game.stats_shots_fired++;
					speed = 15.0f * game.d_proj_speed[game.difficulty];
					rotation = rotation2 = rot;
					size = 5.0f;
					scale.x = 0.09f; scale.y = 0.25f;
					color = Color.Lerp(game.C_red1, game.C_red2, 0.5f);
					color2 = game.C_red2;
					scale2.x = 0.12f; scale2.y = 0.28f;
					damage = 15.0f;
					push = 10.0f;
					stun = 0.2f;
					team = TeamType.TT_ENEMY;
				}
				break;
			}

			// Movement is derived only after the switch because each case sets speed; a type with
			// no case gets whatever speed the slot held before.
			movement = speed * direction;

			// Cached so collision tests can compare squared distances without a square root.
			size_sq = size * size;
		}

		public void Update()
		{
			// Per-type order matters: steering is added before motion integration so it affects
			// this frame, and border checks run after moving, on the new position.
			switch (type)
			{
				case ProjectileType.PT_PLAYER_SPREAD:	
				UpdateMotionSimple();
				CollideWithBordersDie();
				break;

				case ProjectileType.PT_PLAYER_HUNTER:	
				// Searches for the enemy nearest a point 60 units ahead of the shot, which favours
				// targets in front over ones alongside.
				SeekEnemyTarget(1.1f, 60f);
				UpdateMotionComplex();
				CollideWithBordersDie();
				// The sprite angle is taken from the actual velocity plus half a turn, so the
				// drawing follows the homing curve.
				rotation = rotation2 = game.VectorToAngle(movement) + (float)Math.PI;
				// Trail emission by detail level: above 1 every frame, at exactly 1 only when
				// frame_counter_2 is 1, at 0 never.
				if (UnityManager.iparticle>1 || (UnityManager.iparticle==1 && game.frame_counter_2==1))
				{
					game.pm_front.CreateParticles((int)AtlasIndex0.WEAPON_FIRE2A, position - direction * 15.0f, 1, direction, 0.0f, 4.0f, 0.0f, game.VectorToAngle(direction) + (float)Math.PI, 0.0f, trail_scale, trail_growth, color, 1.0f);
				}
				break;

				case ProjectileType.PT_PLAYER_IMPULSE:	
				UpdateMotionComplex();
				CollideWithBordersDie();
				MaybeExplode();
				break;

				case ProjectileType.PT_PLAYER_LANCER:	
				UpdateMotionSimple();
				CollideWithBordersDie();		
				MaybeExplode();	
				break;

				case ProjectileType.PT_PLAYER_VULCAN:	
				UpdateMotionSimple();
				CollideWithBordersDie();
				break;

				case ProjectileType.PT_PLAYER_REFLEX:	
				UpdateMotionSimple();
				CollideWithBordersBounce();
				MaybeExplode();
				break;

				case ProjectileType.PT_PLAYER_SWARM:	
				// Without a target, a small push angled 0.8 rad off the current heading is added
				// each frame; because rotation then follows movement, the shot curls in loops
				// until an enemy is found.
				if (!SeekEnemyTarget(0.5f, 0.0f)) 
				{
					AddMotion(game.AngleToVector(rotation + 0.8f) * 0.2f);
				}
				UpdateMotionComplex();
				CollideWithBordersDie();
				rotation = rotation2 = game.VectorToAngle(movement) + (float)Math.PI;
				MaybeExplode();
				// Swarm trails appear only at iparticle 2 (on frame_counter_3 == 1) or above 2 (on
				// frame_counter_2 == 1), and never at lower settings.
				if ((UnityManager.iparticle==2 && game.frame_counter_3==1) || (UnityManager.iparticle>2 && game.frame_counter_2==1))
				{
					game.pm_front.CreateParticles((int)AtlasIndex0.WEAPON_FIRE2A, position - direction * 25.0f, 1, direction, 0.0f, 6.0f, 0.0f, game.VectorToAngle(direction) + (float)Math.PI, 0.0f, trail_scale, trail_growth, color, 1.0f);
				}
				break;

				case ProjectileType.PT_ENEMY_COWARD:	
				case ProjectileType.PT_ENEMY_COWARD2:	
				UpdateMotionSimple();
				CollideWithBordersDie();
				break;

				case ProjectileType.PT_ENEMY_HULK:	
				case ProjectileType.PT_ENEMY_HULK2:	
				UpdateMotionSimple();
				CollideWithBordersDie();
				break;

				case ProjectileType.PT_ENEMY_TANK:	
				UpdateMotionSimple();
				CollideWithBordersDie();
				// Spins 0.3 rad per frame and wraps at a full turn, so 6.1 + 0.3 = 6.4 becomes
				// about 0.117.
				rotation = rotation2 = (rotation + 0.3f) % ((float)Math.PI * 2.0f);
				break;

				case ProjectileType.PT_ENEMY_TANK2:	
				UpdateMotionSimple();
				CollideWithBordersDie();
				rotation = rotation2 = (rotation + 0.35f) % ((float)Math.PI * 2.0f);
				break;

				case ProjectileType.PT_ENEMY_BLASTER:	
				SeekPlayerTarget(0.2f * game.d_proj_speed[game.difficulty]);
				// Here the angle is read after SeekPlayerTarget has added this frame's steering
				// but before UpdateMotionComplex runs.
				rotation = rotation2 = game.VectorToAngle(movement) + (float)Math.PI;
				UpdateMotionComplex();
				CollideWithBordersDie();
				break;

				case ProjectileType.PT_ENEMY_BLASTER2:	
				SeekPlayerTarget(0.25f * game.d_proj_speed[game.difficulty]);
				rotation = rotation2 = game.VectorToAngle(movement) + (float)Math.PI;
				UpdateMotionComplex();		
				CollideWithBordersDie();
				break;

				case ProjectileType.PT_ENEMY_BOSS1:
				UpdateMotionSimple();
				CollideWithBordersDie();
				break;

				case ProjectileType.PT_ENEMY_BOSS2:                                            
				UpdateMotionSimple();
				CollideWithBordersDie();
				break;

				case ProjectileType.PT_ENEMY_BOSS3:
				UpdateMotionSimple();
				CollideWithBordersDie();
				break;

				case ProjectileType.PT_ENEMY_B3_SAT:
				UpdateMotionSimple();
				CollideWithBordersDie();
				break;
			}
		}

		public void MaybeExplode()
		{																				// called every frame while alive
			// Subtracts the real frame time, so a 0.5 s lancer timer lasts about 30 frames at 60
			// fps regardless of frame rate.
			timer -= RGame.FRAMETIME_ACTUAL;
			if (timer<0)
			{
				Destroy();
			}
		}


		public bool SeekEnemyTarget(float strength, float offset)
		{																				// every other frame finds a new target for player homing projectiles
			// Load spreading: shots with even and odd proj_num search on different frames, and the
			// cached target_dir is reused in between.
			if (proj_num%2==game.frame_counter_2)
			{			
				target_dir = game.enemy_manager.FindClosestEnemyVec(position + direction*offset);
			}
			// The stored vector is added scaled by strength each frame, so homing is a steady pull
			// on movement and not an instant turn.
			AddMotion(target_dir*strength);
			// A zero vector from the search means no target; swarm shots use this result to switch
			// to their curling fallback.
			return (target_dir !=Vector2.zero);
		}

		public void SeekPlayerTarget(float strength)
		{																				// every other frame finds a new target for enemy homing projectiles
			if (proj_num%2==game.frame_counter_2)
			{			
				// Aims at the player nearest a point 60 units ahead of the shot, then normalizes,
				// so the pull strength depends only on the difficulty-scaled strength argument.
				target_dir = game.ClosestPlayerPosition(position + direction*60f) - position;
				target_dir.Normalize();
			}
			AddMotion(target_dir*strength);
		}

		public void CollideWithThings()
		{
			Vector2 col_vec = Vector2.zero;
			// Enemy shots test only against players; player shots test against enemies first and
			// only then against enemy projectiles.
			switch (team)
			{
				case TeamType.TT_ENEMY:										// projectile is an enemy projectile and collides with the players
				for (int i=0; i<PlayerManager.MAX_PLAYERS; i++)
				{
					if (game.player_manager.player[i].alive)
					{
						col_vec = (game.player_manager.player[i].position - position);
						// Overlap test compares squared distance with the sum of squared sizes:
						// sizes 7 and 20 give 49 + 400 = 449, so hits register within about 21.2
						// units.
						if (col_vec.sqrMagnitude < (size*size + game.player_manager.player[i].size*game.player_manager.player[i].size))
						{
							// A zero-damage enemy shot is still destroyed on contact but does not
							// hurt the player.
							if (damage>0) game.player_manager.player[i].ApplyDamage();
							Destroy();
						}					
					}
				}
				break;

				case TeamType.TT_PLAYER:										// projectile is a player projectile and collides with the enemies
				// Enemies are visited through the sorter index array up to num_enemies, so the
				// order follows the manager's sorting and not the raw array order.
				for (int i=0; i<game.enemy_manager.num_enemies; i++)
				{
					if (game.enemy_manager.enemy[game.enemy_manager.sorter[i]].alive)
					{
						col_vec = (game.enemy_manager.enemy[game.enemy_manager.sorter[i]].position - position);
						if (col_vec.sqrMagnitude < (size_sq + game.enemy_manager.enemy[game.enemy_manager.sorter[i]].size_sq))
						{
							// Damage goes through two multipliers: the cheat flag (x2.5) and, with
							// more than one player, the difficulty's co-op factor.
							float temp_damage = damage * (game.cheat_damage ? 2.5f : 1.0f);
							float temp_stun = stun;
							if (game.player_manager.num_players>1) temp_damage *= game.d_coop_dmg[game.difficulty];
							// Lancer shots pierce: they survive the hit and leave small sparks,
							// but against a boss both damage and stun drop to 35%, so 5.5 damage
							// becomes 1.925.
							if (type != ProjectileType.PT_PLAYER_LANCER)
							{
								Destroy();
							}
							else
							{
								game.pm_front.CreateParticles((int)AtlasIndex0.CIRCLE1, position, 2 + UnityManager.iparticle, 4.5f, 5f, 0.09f, 0.04f, 1.4f, -0.0015f, color, color2);
								if (game.enemy_manager.enemy[game.enemy_manager.sorter[i]].boss)
								{
									temp_damage *= 0.35f;
									temp_stun *= 0.35f;
								}
							}
							// Hit sounds play only while the manager's hit_sounds counter is below
							// 1, so many hits in one frame produce a single cue.
							if (game.enemy_manager.hit_sounds<1)
							{
								game.audio.PlayCue((int)SoundEffect.enemy_hit2, UnityEngine.Random.Range(0.5f, 0.8f), UnityEngine.Random.Range(-0.1f, 0.2f));
								game.enemy_manager.hit_sounds++;
							}
							// Push and stun are multiplied by 5 at the point of impact, so the
							// per-type values in Create are in fifths of what the enemy receives.
							game.enemy_manager.enemy[game.enemy_manager.sorter[i]].ApplyDamage(temp_damage, direction, push*5f, temp_stun*5f, color);
							// Returning here means a shot damages at most one enemy per frame and
							// skips the enemy-projectile check on that frame.
							return;
						}					
					}
				}

				for (int i=0; i<game.projectile_manager.num_enemy_projectiles; i++)		// now see if it collides with any enemy projectiles
				{
					if (game.projectile_manager.projectile[game.projectile_manager.enemy_sorter[i]].alive)
					{
						col_vec = (game.projectile_manager.projectile[game.projectile_manager.enemy_sorter[i]].position - position);
						if (col_vec.sqrMagnitude < (size_sq + game.projectile_manager.projectile[game.projectile_manager.enemy_sorter[i]].size_sq))
						{
							// Impulse and lancer shots (and the pulse type) cancel enemy
							// projectiles without being used up; all other player shots are
							// destroyed along with the projectile they hit.
							if (type != ProjectileType.PT_PLAYER_PULSE && type != ProjectileType.PT_PLAYER_IMPULSE  && type != ProjectileType.PT_PLAYER_LANCER)
							{
								Destroy();
							}
							game.projectile_manager.projectile[game.projectile_manager.enemy_sorter[i]].Destroy();
						}					
					}
				}
				break;
			}
		}

		public void CollideWithBordersBounce()
		{
			bool collided = false;

			// The border test is the base class's zero-size check, so a bounce happens once the
			// shot's centre reaches the wall.
			if (CollideWithBordersZeroSize())
			{
				collided = true;
			}
			if (collided)
			{
					float dir_angle =  game.VectorToAngle(-direction ) + (float)Math.PI;	// angle pointing towards our old position
					float col_angle = game.VectorToAngle(collide_normal) + (float)Math.PI;	// angle of collision normal

					float col_diff = game.AngleDiff(dir_angle, col_angle);					// difference between the angles
					// Mirror reflection: the new heading is the incoming heading turned by twice
					// its difference from the wall normal.
					rotation = dir_angle + 2.0f*col_diff;									// rotation equals 2x the difference
					old_rotation = rotation;
					rotation2 = rotation;
					direction = game.AngleToVector(rotation);
					// Position is stepped back by the last frame's movement, then moved forward
					// along the new heading at unchanged speed, so the shot neither sticks in the
					// wall nor loses the frame's travel.
					position.x -= movement.x * RGame.FRAMETIME_RATIO;						// put us back onto the surface of the colliding wall
					position.y -= movement.y * RGame.FRAMETIME_RATIO;
					movement.x = speed*direction.x;											// update movement vector 
					movement.y = speed*direction.y;
					position.x += movement.x * RGame.FRAMETIME_RATIO;						// continue update
					position.y += movement.y * RGame.FRAMETIME_RATIO;
			}
		}

		public void CollideWithBordersDie()
		{
			// Non-bouncing shots end on any border contact, which also triggers their impact
			// particles through Destroy.
			if (CollideWithBordersZeroSize()) Destroy();
		}
	}
}
