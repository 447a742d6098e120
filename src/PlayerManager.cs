/*
 * Holds a fixed pair of Player objects and drives them as a group. num_players decides how many of
 * them are created, updated, counted and given upgrades, while the constructor, DestroyAll and
 * ResetPlayers always touch both slots. The placement code puts a lone player at the given point,
 * or puts two players 45 units left and right of it on x. Each frame Update runs the live players
 * and then pushes overlapping players apart. The Load methods write preset levels into
 * weapon_upgrade and then refresh each player's colour and weapon count.
 */
using UnityEngine;

namespace Ralvelia {
	public class PlayerManager
	{
	    /// <summary>
	    /// Both entries are built in the constructor and reused for the whole game, so death is
	    /// only the alive flag and an entry is never replaced.
	    /// </summary>
	    public Player[] player;

	    public static int MAX_PLAYERS = 2;
	    /// <summary>
	    /// Number of active slots from the front of player; 1 means only player[0] is updated,
	    /// checked by Killed and given loadouts.
	    /// </summary>
	    public int num_players = 1; 

		public RGame game;

	    public PlayerManager(RGame g) 
		{
	    	game = g;
	        player = new Player[MAX_PLAYERS];
			
	        for (int i=0; i < MAX_PLAYERS; i++) 
			{
				player[i] = new Player(game);	
	        }
	    }
	    
	    public void DestroyAll() 
		{
	        for (int i=0; i < MAX_PLAYERS; i++) 
				player[i].alive = false;
	        
			// Falls back to one player, so a following CreatePlayers or RespawnPlayers places a
			// single ship at the given point.
			num_players = 1;
	    }
		
		public void CreatePlayers(Vector2 p)
		{
			Vector2 offset = Vector2.zero;
			// With two players and p at (100, 0), player 0 goes to (55, 0) and player 1 goes to
			// (145, 0).
			offset.x = 45.0f;
	        
			if(num_players == 1)
	        {
				player[0].Create(p,0);
	        }
	        else
	        {
				player[0].Create(p-offset,0);
				player[1].Create(p+offset,1);
	        }
			
			game.ResetStarBonus();
	    }	
	
		public void SpawnPlayerTwo()
		{				
    		Vector2 offset = Vector2.zero;
			offset.x = 45.0f;
			
			// The offset is used as an absolute point, so player two appears at (45, 0) wherever
			// player one is.
			player[1].Create(offset,1);	
			SetPlayerTwoUpgrades();
		}	
			
		public void SetPlayerTwoUpgrades()
		{
			// Copying must come first because the armor line below reads the copied armor_upgrade;
			// an armor_upgrade of 2 gives armor 5.
			CopyPlayerUpgrades();
			
			player[1].armor = player[1].armor_upgrade+3;
			
			player[1].SelectFirstWeapon();
						
			player[1].UpdatePlayerColor();		
		}
		
		public void CopyPlayerUpgrades()
		{		
			// All six weapon slots and the three stat upgrades are copied, but the selected weapon
			// is not; SetPlayerTwoUpgrades sets that through SelectFirstWeapon.
			player[1].weapon_upgrade[0] = player[0].weapon_upgrade[0];
			player[1].weapon_upgrade[2] = player[0].weapon_upgrade[2];
			player[1].weapon_upgrade[4] = player[0].weapon_upgrade[4];
			player[1].weapon_upgrade[3] = player[0].weapon_upgrade[3];
			player[1].weapon_upgrade[5] = player[0].weapon_upgrade[5];
        	player[1].weapon_upgrade[1] = player[0].weapon_upgrade[1];
		
			player[1].armor_upgrade = player[0].armor_upgrade;
			player[1].charge_upgrade = player[0].charge_upgrade;
			player[1].speed_upgrade = player[0].speed_upgrade;
		}
	
	    public void RespawnPlayers(Vector2 p)
		{
			Vector2 offset = Vector2.zero;
			offset.x = 45.0f;
	        
			if(num_players == 1)
	        {
				player[0].Respawn(p,0);
	        }
	        else
	        {
				player[0].Respawn(p-offset,0);
				player[1].Respawn(p+offset,1);
	        }

			game.ResetStarBonus();
	    }

	    public void Update() 
		{
	        // Only the first num_players slots are updated, so in one-player mode player[1] stays
	        // idle even if alive.
	        for (int i=0; i < num_players; i++)
			{
	            if (player[i].alive)
				{
					player[i].Update();
				}
			}
			PlayersCollide();
	    }
		
		public bool NoUpgrades()
		{
			bool has_upgrades = false;
			// Slot 0 is skipped, so the result is true when slots 1 to 5 all hold -1 or less, as
			// ResetPlayers leaves them.
			for(int i=0;i<6;i++)
			{
				if(player[0].weapon_upgrade[i] > -1 && i != 0)
				has_upgrades = true;
			}
			return !has_upgrades;
			
		}
	
		public bool Killed()
		{
			int kills = 0;
			for(int i=0;i<num_players;i++)
			{
	            if (!player[i].alive)
				kills++;
			}
			// True only when every active player is dead; with two players, one survivor keeps
			// this false.
			if(kills == num_players)
				return true;
			
			return false;		
		}

	    public void Destroy()
		{
	        for (int i=0; i < num_players; i++)
				if (player[i].alive)
					player[i].Destroy();
		}

	    public void SpewStars() 
		{
	        for (int i=0; i < num_players; i++)
				if (player[i].alive) 
					player[i].SpewStars();
	    }
		
		public void ReduceControls(float reduction)
		{			
			for(int i=0;i<num_players;i++)
			{
				if(player[i].alive)
				{
					player[i].refire_delay = 10;
					// A reduction of 0.25 gives a speed_reduction of 0.75, and the same reduction
					// is stored on the game as audio_done.
					player[i].speed_reduction = 1.0f - reduction;
				}
			}
			game.audio_done = reduction;
		}
		
		
		public void LoadChallengeWeapons(int c)
		{			
			for(int i=0;i<num_players;i++)
			{
				// Slots that a case does not name keep their earlier values. An unmatched c
				// changes nothing here but still refreshes colour and weapon count below.
				// CT_INTERCEPT and CT_TURBO keep the current weapon.
				switch(c)
				{
					case (int)ChallengeType.CT_FAST:
						player[i].weapon_upgrade[0] = -1;
						player[i].weapon_upgrade[2] = 2;
						player[i].weapon_upgrade[1] = 2;
						player[i].weapon = WeaponType.WT_HUNTER;
						player[i].UpgradeSpeed();
						player[i].UpgradeSpeed();
						player[i].UpgradeCharge();
						player[i].UpgradeCharge();
						break;
						
					case (int)ChallengeType.CT_POW:
						player[i].weapon_upgrade[3] = 2;
						player[i].weapon_upgrade[0] = 2;
						player[i].weapon = WeaponType.WT_VULCAN;
						player[i].UpgradeArmor();
						player[i].UpgradeArmor();
						player[i].UpgradeCharge();
						player[i].UpgradeCharge();
						break;
						
					case (int)ChallengeType.CT_HOT:
						player[i].weapon_upgrade[0] = -1;
						player[i].weapon_upgrade[5] = 2;
						player[i].weapon_upgrade[4] = 2;
						player[i].weapon = WeaponType.WT_IMPULSE;
						player[i].UpgradeSpeed();
						player[i].UpgradeArmor();
						player[i].UpgradeCharge();
						player[i].UpgradeCharge();
						break;
						
					case (int)ChallengeType.CT_RECEPTION:
						player[i].weapon_upgrade[0] = -1;
						player[i].weapon_upgrade[2] = 2;
						player[i].weapon_upgrade[4] = 2;
						player[i].weapon_upgrade[3] = 2;
						player[i].weapon = WeaponType.WT_LANCER;
						player[i].UpgradeArmor();
						player[i].UpgradeArmor();
						player[i].UpgradeSpeed();
						player[i].UpgradeSpeed();
						player[i].UpgradeCharge();
						player[i].UpgradeCharge();
						break;
						
					case (int)ChallengeType.CT_INTERCEPT:
						player[i].weapon_upgrade[0] = 2;
						player[i].weapon_upgrade[5] = 2;
						player[i].weapon_upgrade[1] = 2;
						player[i].UpgradeSpeed();
						player[i].UpgradeSpeed();
						player[i].UpgradeArmor();
						player[i].UpgradeArmor();
						player[i].UpgradeCharge();
						player[i].UpgradeCharge();
						break;
						
					case (int)ChallengeType.CT_TURBO:
						player[i].weapon_upgrade[0] = 2;
						player[i].weapon_upgrade[2] = 2;
						player[i].weapon_upgrade[4] = 2;
						player[i].weapon_upgrade[3] = 2;
						player[i].weapon_upgrade[5] = 2;
						player[i].weapon_upgrade[1] = 2;

						player[i].UpgradeSpeed();
						player[i].UpgradeSpeed();
						player[i].UpgradeArmor();
						player[i].UpgradeArmor();
						player[i].UpgradeCharge();
						player[i].UpgradeCharge();
						break;
						
					default:
						break;
				}
				player[i].UpdatePlayerColor();
				player[i].UpdateWeaponCount();
			}
		}
		
		public void LoadTurboWeapons()
		{			
			// Gives every active player the same loadout as the CT_TURBO case of
			// LoadChallengeWeapons.
			for(int i=0;i<num_players;i++)
			{						
				player[i].weapon_upgrade[0] = 2;
				player[i].weapon_upgrade[2] = 2;
				player[i].weapon_upgrade[4] = 2;
				player[i].weapon_upgrade[3] = 2;
				player[i].weapon_upgrade[5] = 2;
				player[i].weapon_upgrade[1] = 2;
				
				player[i].UpgradeSpeed();
				player[i].UpgradeSpeed();
				player[i].UpgradeArmor();
				player[i].UpgradeArmor();
				player[i].UpgradeCharge();
				player[i].UpgradeCharge();
				player[i].UpdatePlayerColor();
				player[i].UpdateWeaponCount();
			}
		}
		
		
		public void LoadWave11Weapons()
		{			
			for(int i=0;i<num_players;i++)
			{
				
				// Sets every weapon slot to level 0 with no stat upgrades; LoadWave21Weapons uses
				// level 1 plus one upgrade of each stat.
				player[i].weapon_upgrade[0] = 0;
				player[i].weapon_upgrade[2] = 0;
				player[i].weapon_upgrade[4] = 0;
				player[i].weapon_upgrade[3] = 0;
				player[i].weapon_upgrade[5] = 0;
				player[i].weapon_upgrade[1] = 0;
				player[i].UpdatePlayerColor();
				player[i].UpdateWeaponCount();
			}
		}
		
		public void LoadWave21Weapons()
		{			
			for(int i=0;i<num_players;i++)
			{
				player[i].weapon_upgrade[0] = 1;
				player[i].weapon_upgrade[2] = 1;
				player[i].weapon_upgrade[4] = 1;
				player[i].weapon_upgrade[3] = 1;
				player[i].weapon_upgrade[5] = 1;
				player[i].weapon_upgrade[1] = 1;
				
				player[i].UpgradeSpeed();
				player[i].UpgradeArmor();
				player[i].UpgradeCharge();
				player[i].UpdatePlayerColor();
				player[i].UpdateWeaponCount();
			}
		}
	
		
		public void PlayersCollide()
		{
			if(num_players > 1)
			{					
				Vector2 relative_position = player[0].position-player[1].position;
				// The floor of 0.001 keeps the division below finite when both players share a
				// position.
				float length = Mathf.Max(.001f,relative_position.magnitude);
			
				// player[0].size stands for both radii. With players at (0, 0) and (10, 0) and
				// size 8, length 10 is under 16, the unit vector is (-1, 0), and the players get
				// motions of (-0.5, 0) and (0.5, 0).
				if(length < player[0].size*2.0f)
				{
					relative_position /= length;
					player[0].AddMotion(relative_position*.5f);
					player[1].AddMotion(relative_position*-.5f);	
				}			
			}
		}
		
		public void ExplosionShake(Vector2 pos,float s)
		{
			float shake_time = s*1500.0f;
			
			for(int i =0;i<num_players;i++)
			{
				if(player[i].alive)
				{
				}
			}
		}
		
		public void HealAllPlayers()
		{
			for(int i =0;i<num_players;i++)
			{
				// Dead players respawn around the origin rather than a given point, with player 0
				// at (-45, 0) and player 1 at (45, 0); living players are healed in place.
				if(!player[i].alive)
				{
					Vector2 position = Vector2.zero;
					Vector2 offset = Vector2.zero;
					offset.x = 45.0f;
	        
					if(i == 0)
	        		{
						player[i].Respawn(position-offset,0);
	        		}
	        		else
	        		{
						player[i].Respawn(position+offset,1);
	        		}
				}
				else
				{
					player[i].HealPlayer();
				}
			}
		}
		
		public void ResetPlayers()
		{
			// Runs over both slots regardless of num_players, so a second player added later
			// starts from the same state.
			for (int i=0; i < MAX_PLAYERS; i++) 
			{
				// Slot 0 starts at level 0 and slots 1 to 5 start at -1, the state NoUpgrades
				// reports as having none.
				player[i].weapon = WeaponType.WT_VULCAN;
				//reset the ugprades
				player[i].weapon_upgrade[0] = 0;
				player[i].weapon_upgrade[1] = -1;
				player[i].weapon_upgrade[2] = -1;
				player[i].weapon_upgrade[3] = -1;
				player[i].weapon_upgrade[4] = -1;
				player[i].weapon_upgrade[5] = -1;
				
				player[i].armor_upgrade = 0;
				player[i].speed_upgrade = 0;
				player[i].charge_upgrade = 0;
			}
		}
		
		public void UpdateColors()
		{
			for(int i=0;i<num_players;i++)		
			{
				if(player[i].alive)
					player[i].UpdatePlayerColor();
			}
		}
	}
}
