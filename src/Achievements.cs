/*
 * Tracks fifteen achievements in parallel arrays indexed by slot: a display name, a goal, a
 * running value, a completion flag and a set of up to seven distinct marks. Callers report
 * progress through one of four update methods: increment, add an amount, keep the maximum, or mark
 * a distinct index. Each update changes the value and then compares it with the goal, but only
 * while the slot is still incomplete. Reaching the goal marks the slot complete and passes its
 * name and index to the game. Through these update methods, that happens at most once per slot.
 */
using UnityEngine;

namespace Ralvelia
{
	public class Achievements
	{
		private RGame game;
		public string[] 	achieve_names;
		public long[] 		achieve_goal;
		public long[] 		achieve_value;
		public bool[] 		achieve_complete;
		
		public const int 	MAX_VARIETY = 7;
		/// <summary>
		/// One row per slot, with up to MAX_VARIETY flags recording which distinct items have been
		/// seen. AchieveVariety turns the count of set flags into the slot's value.
		/// </summary>
		public bool[][] 	achieve_variety;
		
		
		public Achievements(RGame gm)
		{
			game = gm;
			int c;
			
			// The size 15 is repeated in every allocation here and in GetAchievementCount's loop,
			// so adding a slot means changing each of them together.
			achieve_names = new string[15];
			achieve_goal = new long[15];
			achieve_value = new long[15];
			achieve_complete = new bool[15];
			achieve_variety = new bool[15][];
			for (c=0;c<15;c++)
			{
				achieve_value[c] = 0;
				achieve_complete[c] = false;
				achieve_variety[c] = new bool[MAX_VARIETY];
			}
			
			c=0;
			achieve_goal[c] = 10000000L;
			achieve_names[c] = "SCORE "+game.ConvertToScore(achieve_goal[c])+" TOTAL";
			
			c=1;
			achieve_goal[c] = 100000L;
			achieve_names[c] = "DESTROY "+game.ConvertToScore(achieve_goal[c])+" ENEMIES";
			
			c=2;
			achieve_goal[c] = 6;
			achieve_names[c] = "DESTROY 100 ENEMIES IN A ROW - ALL WEAPONS";
			
			c=3;
			achieve_goal[c] = 100;
			achieve_names[c] = "COLLECT "+game.ConvertToScore(achieve_goal[c])+" UPGRADES";
			
			c=4;
			achieve_goal[c] = 10000;
			achieve_names[c] = "COLLECT "+game.ConvertToScore(achieve_goal[c])+" STARS";
			
			c=5;
			achieve_goal[c] = 10;
			achieve_names[c] = "DIE "+game.ConvertToScore(achieve_goal[c])+" TIMES";
			
			c=6;
			achieve_goal[c] = 100;
			achieve_names[c] = "USE ULTRAFIRE "+game.ConvertToScore(achieve_goal[c])+" TIMES";
			
			c=7;
			achieve_goal[c] = 100;
			achieve_names[c] = "COMPLETE "+game.ConvertToScore(achieve_goal[c])+" WAVES - TOTAL";
			
			c=8;
			achieve_goal[c] = 1;
			achieve_names[c] = "COMPLETE WAVES - MODERATE+";
			
			c=9;
			achieve_goal[c] = 1;
			achieve_names[c] = "COMPLETE ALL WAVES IN 1 LIFE - HARD+";
			
			c=10;
			achieve_goal[c] = 7;
			achieve_names[c] = "COMPLETE 1 WAVE - ALL DIFFICULTIES";
			
			c=11;
			achieve_goal[c] = 6;
			achieve_names[c] = "PLAY ALL CHALLENGES";
			
			c=12;
			achieve_goal[c] = 6;
			achieve_names[c] = "COMPLETE ALL CHALLENGES - MODERATE+";
			
			c=13;
			achieve_goal[c] = 6;
			achieve_names[c] = "COMPLETE ALL CHALLENGES - HARD+";
			
			c=14;
			achieve_goal[c] = 1;
			achieve_names[c] = "COMPLETE ANY CHALLENGE - EXPERT";
			
		}
		
		public int GetAchievementCount()
		{
			int i;
			int total = 0;
			for (i=0;i<15;i++)
			{
				if (achieve_complete[i])
				{
					total++;
				}
			}
			return total;
		}
		
		public bool AchieveCompare(int type)
		{
			// The comparison is >= so overshooting still completes. For example, with goal 100 and
			// value 95, AchieveAddValue(type, 10) gives 105 and the slot completes.
			if (achieve_value[type] >= achieve_goal[type])
			{
				achieve_complete[type] = true;
				game.NewAchievement(achieve_names[type], type);
				return true;
			}
			
			return false;
		}
		
		public bool AchieveAdd(int type)
		{
			achieve_value[type]++;
			
			// The && short-circuits, so once the slot is complete AchieveCompare is skipped and
			// there is no repeat notification. The value still keeps growing.
			return (!achieve_complete[type] && AchieveCompare(type));
		}
		
		public bool AchieveAddValue(int type, long new_value)
		{
			achieve_value[type] += new_value;
			
			return (!achieve_complete[type] && AchieveCompare(type));
		}
		
		public bool AchieveMax(int type, long new_value)
		{
			// Keeps the highest value ever reported. For example, with a current value of 40,
			// reporting 25 leaves it at 40 and reporting 60 raises it to 60.
			achieve_value[type] = (new_value > achieve_value[type]) ? new_value : achieve_value[type];
			
			return (!achieve_complete[type] && AchieveCompare(type));
		}
		
		public bool AchieveVariety(int type, int idx)
		{
			// idx must be below MAX_VARIETY. Marking the same idx again does not raise the count,
			// so marks 0, 2 and 2 give a value of 2.
			achieve_variety[type][idx] = true;
			
			int count = 0;
			int i;
			for (i=0;i<MAX_VARIETY;i++)
			{
				if (achieve_variety[type][i])
				{
					count++;
				}
			}
			achieve_value[type] = count;
			
			return (!achieve_complete[type] && AchieveCompare(type));
		}
		
		
	}
}
