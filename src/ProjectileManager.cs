/*
 * Keeps a pool of 500 Projectile objects that are built once and reused. CreateProjectile fills
 * the slot held in next_projectile, and FindNextProjectile then scans for the next dead one.
 * Update runs and collides every live projectile each frame. SortProjectiles gathers the indices
 * of live projectiles into sorter, and of live enemy ones into enemy_sorter.
 */
using UnityEngine;


namespace Ralvelia {
	public class ProjectileManager
	{
	    public int num_projectiles;
	    public int next_projectile;
	    public Projectile[] projectile;
	    public static int MAX_PROJECTILES = 500;
	    public int num_enemy_projectiles;
	    /// <summary>
	    /// Both index arrays are sized to the pool so they can list every slot; only the first
	    /// num_enemy_projectiles entries of enemy_sorter come from the latest sort.
	    /// </summary>
	    public int[] enemy_sorter;
	    public int[] sorter;
		
		public RGame game;

	    public ProjectileManager(RGame g)
		{
			game = g;
	        projectile = new Projectile[MAX_PROJECTILES];
	        for (int i=0; i < MAX_PROJECTILES; i++) {
				projectile[i] = new Projectile(game);	
	        }
	        enemy_sorter = new int[ProjectileManager.MAX_PROJECTILES];
	        sorter = new int[ProjectileManager.MAX_PROJECTILES];
	    }
	    
	    /// <summary>
	    /// Indices go in ascending slot order; entries past the filled count keep stale values from
	    /// earlier sorts.
	    /// </summary>
	    public void SortProjectiles()
		{
	        int sort_index = 0;
	        int num_enemy_bullets = 0;
	        for (int i=0; i < MAX_PROJECTILES; i++) 
			{
	            if (projectile[i].alive) 
				{
	                sorter[sort_index] = i;
	                sort_index ++;
	                if (projectile[i].team == TeamType.TT_ENEMY) 
					{
	                    enemy_sorter[num_enemy_bullets] = i;
	                    num_enemy_bullets ++;
	                }
	            }
	        }
	        num_enemy_projectiles = num_enemy_bullets;
	    }
	    
	    public void DestroyAll()
		{
	        for (int i=0; i < MAX_PROJECTILES; i++) 
				projectile[i].alive = false;
	        
			num_projectiles = 0;
	    }
	    
	    public void DestroyAllEnemy() {
	        for (int i=0; i < MAX_PROJECTILES; i++) {
	            // Enemy projectiles stay alive; only their damage becomes 0.
	            if (projectile[i].team == TeamType.TT_ENEMY && projectile[i].alive) {
					projectile[i].damage = 0;
				}
	        }
	    }

	    /// <summary>
	    /// Returns the pool index used, or -1 when the pool is full. One slot is held back, as in
	    /// EnemyManager, so FindNextProjectile always finds a free slot after a create.
	    /// </summary>
	    public int CreateProjectile(Vector2 pos, float rot, ProjectileType pt) {
	        if (num_projectiles < MAX_PROJECTILES - 1) {
	            projectile[next_projectile].Create(pos, rot, next_projectile, pt);
	            num_projectiles ++;
	            // The team is read after Create has run on the slot, so the enemy count follows
	            // the projectile just made.
	            if (projectile[next_projectile].team == TeamType.TT_ENEMY) {
	                num_enemy_projectiles ++;
	            }
	            int ret_val = next_projectile;
	            FindNextProjectile();
	            return ret_val;
	        }
	        return -1;
	    }

	    public void FindNextProjectile() {
	        if (num_projectiles < MAX_PROJECTILES) {
	            // Picks the lowest-index dead slot; if the scan finds none, next_projectile keeps
	            // its old value.
	            for (int i=0; i < MAX_PROJECTILES; i++) {
	                if (projectile[i].alive == false) {
	                    next_projectile = i;
	                    return;
	                }
	            }
	        } else {
	            next_projectile = -1;
	        }
	    }

	    // Called when updating
	    public void Update() {
	        // Start by updating each projectile
	        for (int i=0; i < MAX_PROJECTILES; i++) {
	            // Update any that are alive
	            if (projectile[i].alive) {
	                projectile[i].Update();
	                // Each projectile collides right after its own update, before later slots are
	                // updated.
	                projectile[i].CollideWithThings();
	            }
	        }
	    }
	}
}
