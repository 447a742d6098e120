/*
 * Keeps a fixed pool of Enemy objects that are reused through their alive flag. CreateEnemy fills
 * the slot at next_enemy and then searches for the lowest dead slot for the next call. SortEnemies
 * packs the indices of alive slots into sorter. The nearest-enemy and swirl methods walk the first
 * num_enemies entries of sorter, so they see the current set only after SortEnemies has run.
 * Update advances, separates and collides each alive enemy, then clears the per-frame sound
 * counters.
 */
using UnityEngine;

namespace Ralvelia
{
	public class EnemyManager
	{
		/// <summary>
		/// This is a static field rather than a const; the pool and sorter are sized from it when
		/// the constructor runs.
		/// </summary>
		public static int 	MAX_ENEMIES = 150;
		public int num_enemies;
		public int next_enemy;
		
		public int enemy_count;
		
		/// <summary>
		/// These are reset to zero at the end of every Update.
		/// </summary>
		public int destroy_sounds = 0;
		public int hit_sounds = 0;
		public int fire_sounds = 0;
		
		public Enemy[] enemy;
		/// <summary>
		/// The leading entries hold alive slot indices in slot order. Entries past those keep stale
		/// values from earlier sorts.
		/// </summary>
		public int[] sorter;
		public RGame game;
		
		public EnemyManager(RGame g)
		{
			game = g;
			enemy = new Enemy[MAX_ENEMIES];
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				enemy[i] = new Enemy(game);
			}
			
			sorter = new int[MAX_ENEMIES];
		}
		
		public void SortEnemies()
		{
			int idx = 0;
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				if (enemy[i].alive)
				{
					sorter[idx] = i;
					idx++;
				}
			}
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				enemy[i].alive = false;
			}
			
			enemy_count = 0;
			num_enemies = 0;
		}
		
		public int CreateEnemy(Vector2 p, EnemyType et)
		{
			// One slot is always kept spare, so at most 149 enemies are counted. When full, the
			// method returns -1 without creating anything.
			if (num_enemies < (MAX_ENEMIES - 1))
			{
				enemy[next_enemy].Create(p, next_enemy, et);
				num_enemies++;
				
				// Returns the slot just used, before next_enemy moves to a free slot.
				int old = next_enemy;
				FindNextEnemy();
				return old;
			}
			return -1;
		}
		
		public void FindNextEnemy()
		{
			if (num_enemies < MAX_ENEMIES)
			{
				for (int i = 0; i < MAX_ENEMIES; i++)
				{
					if (!enemy[i].alive)
					{
						next_enemy = i;
						return;
					}
				}
			}
			else
			{
				next_enemy = -1;
			}
		}
		
		public void KillAll()
		{
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				if (enemy[i].alive)
				{
					enemy[i].Destroy(true);
				}
			}
		}
		
		public void Update()
		{
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				if (enemy[i].alive)
				{
					enemy[i].Update();
					enemy[i].PushEnemies();					
					enemy[i].CollideWithPlayers();
				}	
			}
			destroy_sounds = 0;
			hit_sounds = 0;
			fire_sounds = 0;
		}
		
		
		public Vector2 FindClosestEnemyVec2(Vector2 pos)
		{
			Vector2 closest = Vector2.zero;
			Vector2 current = Vector2.zero;
			// The search starts from a squared distance of 1,000,000, so enemies 1000 units away
			// or more are ignored. If none is found, the zero vector is returned. The result is
			// normalized only below 900,000, which is about 949 units.
			float closest_mag = 1000000.0f;
			
			for (int i = 0; i < num_enemies; i++)
			{
				// Points from the enemy toward pos and skips dying enemies. FindClosestEnemyVec
				// points toward the enemy and includes dying ones.
				current = pos - enemy[sorter[i]].position;
				float cur_mag = current.sqrMagnitude;
				if (cur_mag < closest_mag && !enemy[sorter[i]].dying)
				{
					closest_mag = cur_mag;
					closest = current;
				}
			}
			
			if (closest_mag < 900000.0f) {
				closest.Normalize();
			}
			
			return closest;
		}
		
		public Vector2 FindClosestEnemyVec(Vector2 pos)
		{
			Vector2 closest = Vector2.zero;
			Vector2 current = Vector2.zero;
			float closest_mag = 1000000.0f;
			
			for (int i = 0; i < num_enemies; i++)
			{
				current = enemy[sorter[i]].position - pos;
				float cur_mag = current.sqrMagnitude;
				if (cur_mag < closest_mag)
				{
					closest_mag = cur_mag;
					closest = current;
				}
			}
			if (closest_mag < 900000.0f) {
				closest.Normalize();
			}
			
			return closest;
		}
		
		public void SwirlEnemies(Vector2 pos, float size, float spin, float pull)
		{
			Vector2 outward = Vector2.zero;
			Vector2 normal = Vector2.zero;
			for (int i = 0; i < num_enemies; i++)
			{
				outward = enemy[sorter[i]].position - pos;
				float cur_mag = outward.magnitude;
				if (cur_mag < size)
				{
					// The floor of 0.001 prevents division by zero for an enemy sitting exactly at
					// pos.
					outward /= Mathf.Max(0.001f,cur_mag);
					normal.x = outward.y;
					normal.y = -outward.x;
					// Strength falls linearly from 1 at the center to 0 at size and is damped for
					// heavy enemies. For example, with size 100, distance 25 and mass 100,
					// strength is 0.75 × 0.5 = 0.375.
					float strength = (size-cur_mag)/size*Mathf.Min(1.0f,50.0f/enemy[sorter[i]].mass);
					// Positive pull moves enemies toward pos. spin pushes along the perpendicular,
					// which is the outward direction rotated by a quarter turn.
					enemy[sorter[i]].AddMotion(outward*(-pull*strength));
					enemy[sorter[i]].AddMotion(normal*(-spin*strength));
				}
			}
		}
		
		public float GetBossHealth()
		{
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				if (enemy[i].alive && enemy[i].boss)
				{
					// Uses the first alive boss in slot order. If there is no boss, the method
					// returns 0.
					return (enemy[i].hp/enemy[i].max_hp);
				}
			}
			return 0;
		}
		public float GetBossDeathTimer()
		{
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
				if (enemy[i].alive && enemy[i].boss && enemy[i].dying)
				{
					// Reports the first dying boss's death_timer divided by 10.
					return (enemy[i].death_timer/10.0f);
				}
			}
			return 0;
		}
		
		public void StopBossDying()
		{
			if (game.wave_num%8 == 0 || game.challenge == 5)
			{
				for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
				{
					if (enemy[i].dying && enemy[i].boss)
					{
					}
				}
			}
		}
		
		public void PauseBossDying()
		{
			if (game.wave_num%8 == 0 || game.challenge == 5)
			{
				for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
				{
					if (enemy[i].dying && enemy[i].boss)
					{
					}
				}
			}
		}
		
		public void ResumeBossDying()
		{
			if (game.wave_num%8 == 0 || game.challenge == 5)
			{
				for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
				{
					if (enemy[i].dying && enemy[i].boss)
					{
					}
				}
			}
		}
	}
}
