/*
 * Static helpers for radian angles, rounding, random vectors and number-to-text formatting, plus a
 * SpawnPattern struct that schedules one enemy type's spawns over a wave. A SpawnPattern is used
 * in a fixed order. Initialize allocates its arrays and stores the game. Create then stores the
 * tuning values and runs one Setup method, which fills per-slot times and counts through
 * SpawnAssign and sets last_spawn. After that, Update is called with the running wave time and
 * fires the next due slot through a Spawn method that places enemies via
 * game.enemy_manager.CreateEnemy.
 */
using UnityEngine;
namespace Ralvelia
{
	public static class RGlobal
	{
		/// <summary>
		/// Angles across this file are radians, so each DEGREES_ constant is that many degrees in
		/// radians; for example DEGREES_90 is pi/2.
		/// </summary>
		public const float DEGREES_360 = 2 * Mathf.PI;
		public const float DEGREES_270 = 1.5f * Mathf.PI;
		public const float DEGREES_180 = Mathf.PI;
		public const float DEGREES_135 = 0.75f * Mathf.PI;
		public const float DEGREES_120 = 2.0943952f;
		public const float DEGREES_90 = 0.5f * Mathf.PI;
		public const float DEGREES_60 = 1.0471976f;
		public const float DEGREES_45 = 0.25f * Mathf.PI;
		public const float DEGREES_30 = 0.5235988f;
		public const float DEGREES_15 = 0.2617994f;
		public const float DEGREES_5 = 0.08726647f;
		public const float DEGREES_1 = 0.017453292f;
		public const float DEGREES_0 = 0f;

		public const float FADE_TIME = 0.25f;
		/// <summary>
		/// Rounds toward positive infinity onto a multiple of inc: value 7, inc 5 gives quotient
		/// 1.4 and returns 10, while exact multiples return unchanged. For value -7 the cast
		/// truncates to -1, the fraction is negative, and -5 is returned.
		/// </summary>
		public static float RoundUpToIncrement(float value,float inc)
		{
			float quotient = value/inc;
			int whole = (int)quotient;
			if(quotient-whole>0)
			{
				return (whole+1)*inc;
			}
			return whole*inc;
		}
		/// <summary>
		/// Linear remap with each range given max first, then min: range 10..0 with value 5 gives
		/// 0.5 of the way, which maps to 50 in range 100..0. Values outside range 1 extrapolate
		/// beyond range 2.
		/// </summary>
		public static float MapRange(float range_1_max,float range_1_min, float value_1, float range_2_max, float range_2_min)
		{
			float in_range = range_1_max-range_1_min;
			float in_percentage = (value_1-range_1_min)/in_range;
			float out_value = (in_percentage*(range_2_max-range_2_min))+range_2_min;
			return out_value;
		}
		/// <summary>
		/// A b_weight of 0 returns a, 1 returns b, and 0.25 returns three quarters a plus one
		/// quarter b.
		/// </summary>
		public static float WeightedAverage(float a, float b, float b_weight)
		{
			return a*(1f-b_weight)+b*b_weight;
		}
		public static bool RandomBool()
		{
			return UnityEngine.Random.Range(0f,1f)<0.5f?true:false;
		}
		public static Vector2 RandomUnitVector()
		{
			return AngleToVector(UnityEngine.Random.Range(0f,DEGREES_360));
		}
		/// <summary>
		/// Recursive; any n of 1 or less returns 1, and 5 returns 120. Results fit in a long only
		/// up to n = 20.
		/// </summary>
		public static long Factorial(long n)
		{
			return (n>1)?(n*Factorial(n-1)):1;
		}
		/// <summary>
		/// Sum 1 + 2 + ... + n by recursion, so 4 returns 10 and n below 1 returns 0.
		/// </summary>
		public static int TriangularSum(int n)
		{
			if(n<1)
				return 0;

			return (n>1)?(n+TriangularSum(n-1)):1;
		}
		public static Vector2 RandomCardinalVector()
		{
			// The int overload of Random.Range excludes its upper bound, so only 0 to 3 come out.
			// The default label shares case 0 so every path returns.
			switch(UnityEngine.Random.Range(0,4))
			{
				default:
				case 0:
					return Vector2.up;
				case 1:
					return Vector2.right;
				case 2:
					return -Vector2.up;
				case 3:
					return -Vector2.right;
			}
		}
		public static Vector2 RandomVector(float x1, float x2, float y1, float y2)
		{
			return new Vector2(UnityEngine.Random.Range(x1,x2),UnityEngine.Random.Range(y1,y2));
		}
		/// <summary>
		/// Angle 0 maps to (0, -1) and pi/2 to (1, 0), so angles run clockwise from the negative y
		/// axis in standard math axes. VectorToAngle2 is the inverse of this mapping.
		/// </summary>
		public static Vector2 AngleToVector(float angle)
		{
			Vector2 vec = Vector2.zero;
			vec.x = Mathf.Sin(angle); 
			vec.y = -Mathf.Cos(angle); 
			return vec;
		}
		/// <summary>
		/// Standard rotation matrix: positive rotation turns counterclockwise in x-right, y-up
		/// axes, so (1, 0) rotated by pi/2 becomes (0, 1).
		/// </summary>
		public static Vector2 RotateVector(Vector2 vec, float rotation)
		{
			Vector2 v;
			float s = Mathf.Sin(rotation);
			float c = Mathf.Cos(rotation);
			v.x = vec.x*c - vec.y*s;
			v.y = vec.x*s + vec.y*c;
			return v;
		}
		public static float VectorToAngle(Vector2 vec)
		{
			// Returns the AngleToVector angle of the opposite vector: (0, -1) gives pi here but 0
			// from VectorToAngle2.
			return Mathf.Atan2(-vec.x,vec.y);
		}
		public static float VectorToAngle2(Vector2 vec)
		{
			// Exact inverse of AngleToVector: (0, -1) gives 0 and (1, 0) gives pi/2, within the
			// -pi..pi range of Atan2.
			return Mathf.Atan2(vec.x,-vec.y);
		}
		public static float PointDistance(Vector2 vec1, Vector2 vec2)
		{
			Vector2 vec = Vector2.zero;
			vec.x = vec1.x-vec2.x;
			vec.y = vec1.y-vec2.y;
			return vec.magnitude;
		}
		/// <summary>
		/// Direction of the offset vec1 minus vec2 as a plain Atan2 angle with y negated, so vec1
		/// (0, 1) from the origin gives -pi/2. This is a different angle convention from
		/// AngleToVector.
		/// </summary>
		public static float PointDirection(Vector2 vec1, Vector2 vec2)
		{
			Vector2 vec;
			vec.x = vec1.x-vec2.x;
			vec.y = vec1.y-vec2.y;
			return Mathf.Atan2(-vec.y,vec.x);
		}
		public static float ClampAngle(float a1)
		{
			// C# % keeps the sign of a1, so f starts in (-2pi, 2pi) and one shift brings it into
			// -pi..pi. For example, 4 becomes 4 - 6.283 = -2.283.
			float f = a1%DEGREES_360;
			if(f>DEGREES_180)
				f-=DEGREES_360;
			else if(f<-DEGREES_180)
				f+=DEGREES_360;
			return f;
		}
		/// <summary>
		/// Signed shortest turn from a1 to a2. For a = 3 and b = -3 the raw difference -6 is too
		/// large, so a is shifted to -3.283 and the result is 0.283, crossing the pi boundary.
		/// </summary>
		public static float AngleDiff(float a1, float a2)
		{
			float a = ClampAngle(a1);
			float b = ClampAngle(a2);
			float f = b-a;
			if(Mathf.Abs(f)<DEGREES_180)
			{
				return f;
			}
			else
			{
				if(a>b)
					a-=DEGREES_360;
				else
					a+=DEGREES_360;
				f = b-a;
				return f;
			}
		}
		/// <summary>
		/// Moves the fraction amt of the shortest turn, so amt 0.5 goes halfway and 1 lands on the
		/// target. The result is not wrapped into -pi..pi.
		/// </summary>
		public static float RotateTowards(float start_angle, float end_angle, float amt)
		{
			float f = AngleDiff(start_angle,end_angle);
			return start_angle+(f*amt);
		}
		public static int ConvertToInt(float f)
		{
			// The small bias makes values like 2.9999 truncate to 3 instead of 2. The cast
			// truncates toward zero.
			return (int)(f+0.001f);
		}
		public static string BoolCount(bool[] b)
		{
			int count = 0;
			for(int i=0;i<b.Length;i++)
			{
				if(b[i]) count++;
			}
			return count.ToString();
		}
		public static string ToCaps(string s)
		{
			return s.ToUpper();
		}
		
		/// <summary>
		/// Groups digits in threes with commas: 1234567 gives "1", then PadThousandString(234) and
		/// PadThousandString(567), which is "1,234,567", and 1005 gives "1,005". Each lower group
		/// is zero-padded so inner zeros keep their place. Values below 1000, including negatives,
		/// fall through to plain ToString.
		/// </summary>
		public static string ConvertToScore(long i)
		{
			string v = string.Empty;
			if(i>=1000000000)
			{
				v += ((i-(i%1000000000))/1000000000).ToString();
				v += ",";
				v += PadThousandString(((i%1000000000)-(i%1000000))/1000000);
				v += ",";
				v += PadThousandString(((i%1000000)-(i%1000))/1000);
				v += ",";
				v += PadThousandString(i%1000);
				
				return v;
			}
			else if(i>=1000000)
			{
				v += ((i-(i%1000000))/1000000).ToString();
				v += ",";
				v += PadThousandString(((i%1000000)-(i%1000))/1000);
				v += ",";
				v += PadThousandString(i%1000);
				
				return v;
			}
			else if(i>=1000)
			{
				v += ((i-(i%1000))/1000).ToString();
				v += ",";
				v += PadThousandString(i%1000);
				
				return v;
			}
			else
			{
				return i.ToString();
			}
		}
		public static string TwoDigits(int i)
		{
			if(i<10)
				return "0"+i.ToString();
			else
				return i.ToString();
		}
		/// <summary>
		/// Pads a 0 to 999 group to three digits, so 7 becomes "007" and 45 becomes "045".
		/// </summary>
		public static string PadThousandString(long i)
		{
			if(i>=100)
				return i.ToString();
			else if(i>=10)
				return "0"+i.ToString();
			else 
				return "00"+i.ToString();			
		}
		/// <summary>
		/// Inside min..max the input is returned as is. Outside, the overshoot is damped by a 0.8
		/// power: min 0 with input -32 gives 0 - 32^0.8 = -16.
		/// </summary>
		public static float SoftClamp(float input, float min, float max)
		{
			if(input<min)
				return min-Mathf.Pow(min-input,0.8f);
			else if(input>max)
				return max+Mathf.Pow(input-max,0.8f);
			else
				return input;
		}
		/// <summary>
		/// Checks min and then min + i*step_value for i from 1 to steps, keeping the closest.
		/// Strict &lt; means a tie keeps the lower step. For min 0, step 0.25, steps 4 and a value
		/// of 0.6, the answer is 0.5.
		/// </summary>
		public static float NearestStep(float cur_value, float min, float step_value, int steps)
		{
			float best = min;
			float best_val = Mathf.Abs(cur_value-min);
			for(int i=1;i<=steps;i++)
			{
				float step = min+(i*step_value);
				float dist = Mathf.Abs(cur_value-step);
				if(dist<best_val)
				{
					best = step;
					best_val = dist;
				}	
			}
			return best;	
		}
		/// <summary>
		/// Truncates rather than rounds, so 3.456 gives "3.45". A negative time gives "-.--" unless
		/// neg is set, in which case the absolute value is formatted behind a minus sign.
		/// </summary>
		public static string ConvertFloatTo2Dec(float time, bool neg=false)
		{
			if(time<0)
			{
				if(neg)
				{
					return "-"+ConvertFloatTo2Dec(-time,false);
				}
				return "-.--";
			}
			string result;
			int whole;
			float value;
			int hundredths;
			
			value = time;
			whole = (int)value;
			value = 100f*(time-whole);
			hundredths = (int)value;
			result = whole.ToString();
			// A hundredths part under 10 gets a leading zero, so 3.05 shows as "3.05" rather than
			// "3.5".
			result+= "."+((hundredths<10)?"0":string.Empty)+hundredths.ToString();
			return result;
		}
		/// <summary>
		/// Same scheme as ConvertFloatTo2Dec with one truncated digit, so 2.75 gives "2.7". There
		/// is no leading zero to add here.
		/// </summary>
		public static string ConvertFloatTo1Dec(float time, bool neg=false)
		{
			if(time<0)
			{
				if(neg)
				{
					return "-"+ConvertFloatTo1Dec(-time,false);
				}
				return "-.--";
			}
			string result;
			int whole;
			float value;
			int tenths;
			
			value = time;
			whole = (int)value;
			value = 10f*(time-whole);
			tenths = (int)value;
			result = whole.ToString();
			result+= "."+tenths.ToString();
			return result;
		}
		/// <summary>
		/// Treats the int as hundredths: 1234 gives "12.34" and 5 gives "0.05". Negatives give
		/// "-.--".
		/// </summary>
		public static string ConvertIntTo2Dec(int time)
		{
			if(time<0)
			{
				return "-.--";
			}
				
			int whole;
			int hundredths;
			
			whole = time/100;
			hundredths = time - (100*whole);
			string result = whole.ToString();
			result+= "."+((hundredths<10)?"0":string.Empty)+hundredths.ToString();
			return result;
		}
		public static string TransposeLongTo2Decimal(long t)
		{
			// Scales hundredths to a float. The 0.0001 bias keeps binary rounding, such as 1.23
			// stored as 1.2299999, from truncating one hundredth low.
			return RGlobal.ConvertFloatTo2Dec((t*0.01f)+0.0001f);
		}
		public static string HSBToString(Color c)
		{
			HSBColor hc =HSBColor.FromColor(c);
			// Each component goes through ConvertFloatTo2Dec, so each one is truncated to two
			// decimals, and a negative component would print as "-.--".
			return ConvertFloatTo2Dec(hc.h)+", "+ConvertFloatTo2Dec(hc.s)+", "+ConvertFloatTo2Dec(hc.b);
		}
		/// <summary>
		/// Drops the last extension characters, then everything up to the last '/':
		/// "Assets/Art/ship.png" gives "ship". With no '/', LastIndexOf returns -1 and the whole
		/// stem is kept. A name shorter than extension makes Remove throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static string ExtractFileName(string file_name, int extension=4)
		{
			string filename = file_name;
			filename = filename.Remove(filename.Length-extension);
			filename = filename.Substring(filename.LastIndexOf('/')+1);
			return filename;
		}
		public static void DebugLog(string s, bool always=false)
		{
			// Outside the editor, a message is logged only when always is true.
			if(always||Application.isEditor)
				Debug.Log(s);
		}
	}

	#region SPAWN_PATTERN
	/// <summary>
	/// As a struct, any copy shares the reference-type arrays with the original but keeps its own
	/// next_spawn and finished. Updates therefore need to go through the stored instance.
	/// </summary>
	public struct SpawnPattern
	{
		public const int MAX_SPAWNS = 20;
		public EnemyType enemy_type;
		public RGame game;
		public int count_add;
		public int count_mult;
		public float start_offset;
		public float speed;
		public float variation;
		public SpawnPatternTypes type;
		/// <summary>
		/// Slot n fires once wave time passes spawn_time[n]. spawn_type1 to spawn_type4 hold that
		/// slot's enemy counts for up to four areas, whose meaning depends on the Spawn method:
		/// corners, left/right or top/bottom. All arrays have MAX_SPAWNS entries.
		/// </summary>
		public float[] spawn_time;
		public int[] spawn_type1;
		public int[] spawn_type2;
		public int[] spawn_type3;
		public int[] spawn_type4;
		/// <summary>
		/// Number of slots in use, set by the Setup methods. next_spawn is the index of the next
		/// slot to fire.
		/// </summary>
		public int last_spawn;
		public int next_spawn;
		public bool finished;

		#region INITIALIZE

		/// <summary>
		/// Must run before Create, because SpawnAssign writes into these arrays and reads game. It
		/// does not reset type or last_spawn, which Create sets.
		/// </summary>
		public void Initialize(RGame g)
		{
			count_add = 0;
			count_mult = 0;
			next_spawn = 0;
			start_offset = 0;
			speed = 0;
			variation = 0;
			finished = false;

			spawn_time = new float[MAX_SPAWNS];
			spawn_type1 = new int[MAX_SPAWNS];
			spawn_type2 = new int[MAX_SPAWNS];
			spawn_type3 = new int[MAX_SPAWNS];
			spawn_type4 = new int[MAX_SPAWNS];

			game = g;
		}
		#endregion
		#region UPDATE
		/// <summary>
		/// Fires at most one slot per call, and strictly after its time, so slots always fire in
		/// index order even if variation puts a later slot's time earlier. Returns 1 once all
		/// last_spawn slots have fired, otherwise 0.
		/// </summary>
		public int Update(float wave_time)
		{
			if(!finished)
			{
				if(wave_time>spawn_time[next_spawn])
				{
					switch(type)
					{

						case SpawnPatternTypes.SP_CORNER1:
						case SpawnPatternTypes.SP_CORNER2:
						case SpawnPatternTypes.SP_CORNER3:
							SpawnCorner(next_spawn);
							break;
						case SpawnPatternTypes.SP_LEFT_RIGHT1:
						case SpawnPatternTypes.SP_LEFT_RIGHT2:
						case SpawnPatternTypes.SP_LEFT_RIGHT3:
						case SpawnPatternTypes.SP_LR_ONCE:
							SpawnLeftRight(next_spawn);
							break;
						case SpawnPatternTypes.SP_TOP_BOTTOM1:
						case SpawnPatternTypes.SP_TOP_BOTTOM2:
						case SpawnPatternTypes.SP_TOP_BOTTOM3:
							SpawnTopBottom(next_spawn);
							break;
						case SpawnPatternTypes.SP_RANDOM1:
						case SpawnPatternTypes.SP_RANDOM2:
						case SpawnPatternTypes.SP_RANDOM_ONCE:
							SpawnRandom(next_spawn);
							break;
						case SpawnPatternTypes.SP_RANDOM_SPECIAL:
							SpawnRandom(next_spawn);
							break;
						case SpawnPatternTypes.SP_CENTER:
							SpawnCenter(next_spawn);
							break;
					}
					next_spawn++;
					// If last_spawn is 1, the first firing finishes the pattern at once.
					if(next_spawn>=last_spawn)
					{
						finished = true;
					}
				}
			}
			if(finished)
			{

				return 1;
			}
			else 
			{
				return 0;
			}
		}
		public void SpawnRandom(int n)
		{
			float h = 100;
			float w = 100;
			Vector2 vec = Vector2.zero;
			for(int i =0 ; i< spawn_type1[n];i++)
			{
				// Each enemy gets its own position, at least 100 units in from the arena edges.
				vec = GetGoodRandomPosition(h,w,250f);
				game.enemy_manager.CreateEnemy(vec,enemy_type);
			}		
		}

		public void SpawnCenter(int n)
		{
			Vector2 vec = Vector2.zero;
			for(int i =0 ; i< spawn_type1[n];i++)
			{
				vec = Vector2.zero;
				game.enemy_manager.CreateEnemy(vec,enemy_type);
			}		
		}
		/// <summary>
		/// Picks a point inset by w and h. If it is within range of the closest player, it recurses
		/// with range cut by 5 percent, to 237.5 and then 225.6 for a start of 250. Each retry
		/// loosens the demand.
		/// </summary>
		public Vector2 GetGoodRandomPosition(float h,float w,float range)
		{
			Vector2 vec = Vector2.zero;
			vec.x = Random.Range(game.ARENA_LEFT+(w),game.ARENA_RIGHT-(w));
			vec.y = Random.Range(game.ARENA_TOP+(h),game.ARENA_BOTTOM-(h));
			if(game.ClosestPlayerDistance(vec)<range)
			{
				return GetGoodRandomPosition(h,w,range*0.95f);
			}
			return vec;
		}
		/// <summary>
		/// Each of the four counts places enemies in a 60 to 200 unit band from two arena edges:
		/// type1 at left/top, type2 at right/top, type3 at right/bottom and type4 at left/bottom.
		/// </summary>
		public void SpawnCorner(int n)
		{
			float offset = 60f;
			float range = 200f;
			Vector2 vec = Vector2.zero;
			for(int i =0 ; i< spawn_type1[n];i++)
			{
				vec.x = Random.Range(game.ARENA_LEFT+offset,game.ARENA_LEFT+range);
				vec.y = Random.Range(game.ARENA_TOP+offset,game.ARENA_TOP+range);
				game.enemy_manager.CreateEnemy(vec,enemy_type);
			}
			for(int i =0 ; i< spawn_type2[n];i++)
			{
				vec.x = Random.Range(game.ARENA_RIGHT-range,game.ARENA_RIGHT-offset);
				vec.y = Random.Range(game.ARENA_TOP+offset,game.ARENA_TOP+range);
				game.enemy_manager.CreateEnemy(vec,enemy_type);
			}
			for(int i =0 ; i< spawn_type3[n];i++)
			{
				vec.x = Random.Range(game.ARENA_RIGHT-offset,game.ARENA_RIGHT-range);
				vec.y = Random.Range(game.ARENA_BOTTOM-range,game.ARENA_BOTTOM-offset);
				game.enemy_manager.CreateEnemy(vec,enemy_type);
			}
			for(int i =0 ; i< spawn_type4[n];i++)
			{
				vec.x = Random.Range(game.ARENA_LEFT+offset,game.ARENA_LEFT+range);
				vec.y = Random.Range(game.ARENA_BOTTOM-range,game.ARENA_BOTTOM-offset);
				game.enemy_manager.CreateEnemy(vec,enemy_type);
			}
		}
		/// <summary>
		/// type1 enemies go 70 to 120 units in from the left edge and type2 from the right. Both
		/// stay 80 units clear of the top and bottom.
		/// </summary>
		public void SpawnLeftRight(int n)
		{
			float offset = 70f;
			float range = 120f;
			float v_offset = 80f;
			Vector2 vec = Vector2.zero;
			for(int i =0 ; i< spawn_type1[n];i++)
			{
				vec.x = Random.Range(game.ARENA_LEFT+offset,game.ARENA_LEFT+range);
				vec.y = Random.Range(game.ARENA_TOP+v_offset,game.ARENA_BOTTOM-v_offset);
				game.enemy_manager.CreateEnemy(vec,enemy_type);
			}
			for(int i =0 ; i< spawn_type2[n];i++)
			{
				vec.x = Random.Range(game.ARENA_RIGHT-range,game.ARENA_RIGHT-offset);
				vec.y = Random.Range(game.ARENA_TOP+v_offset,game.ARENA_BOTTOM-v_offset);
				game.enemy_manager.CreateEnemy(vec,enemy_type);
			}
		}
		/// <summary>
		/// type1 enemies go 70 to 120 units in from the top and type2 from the bottom. Both stay 80
		/// units clear of the sides.
		/// </summary>
		public void SpawnTopBottom(int n)
		{
			float offset = 70f;
			float range = 120f;
			float h_offset = 80f;
			Vector2 vec = Vector2.zero;
			for(int i =0 ; i< spawn_type1[n];i++)
			{
				vec.x = Random.Range(game.ARENA_LEFT+h_offset,game.ARENA_RIGHT-h_offset);
				vec.y = Random.Range(game.ARENA_TOP+offset,game.ARENA_TOP+range);
				game.enemy_manager.CreateEnemy(vec,enemy_type);
			}
			for(int i =0 ; i< spawn_type2[n];i++)
			{
				vec.x = Random.Range(game.ARENA_LEFT+h_offset,game.ARENA_RIGHT-h_offset);
				vec.y = Random.Range(game.ARENA_BOTTOM-range,game.ARENA_BOTTOM-offset);
				game.enemy_manager.CreateEnemy(vec,enemy_type);
			}
		}
		/// <summary>
		/// Stores the tuning values before the switch, since every Setup method reads count_add,
		/// count_mult, start_offset, speed and variation through SpawnAssign. An unlisted pattern
		/// type leaves the slots and last_spawn unchanged.
		/// </summary>
		public void Create(EnemyType et, int c_add, int c_mult, SpawnPatternTypes spt, float offset, float spd, float vrt)
		{
			enemy_type = et;
			count_add = c_add;
			count_mult = c_mult;
			start_offset = offset;
			speed = spd;
			variation = vrt;
			type = spt;
			next_spawn = 0;


			switch(spt)
			{
				case SpawnPatternTypes.SP_CORNER1:
					SetupCorner1Spawn();
					break;
				case SpawnPatternTypes.SP_CORNER2:
					SetupCorner2Spawn();
					break;
				case SpawnPatternTypes.SP_CORNER3:
					SetupCorner3Spawn();
					break;
				case SpawnPatternTypes.SP_LEFT_RIGHT1:
					SetupLeftRight1Spawn();
					break;
				case SpawnPatternTypes.SP_LEFT_RIGHT2:
					SetupLeftRight2Spawn();
					break;
				case SpawnPatternTypes.SP_LEFT_RIGHT3:
					SetupLeftRight3Spawn();
					break;
				case SpawnPatternTypes.SP_LR_ONCE:
					SetupLeftRightOnce();
					break;
				case SpawnPatternTypes.SP_TOP_BOTTOM1:
					SetupTopBottom1Spawn();
					break;
				case SpawnPatternTypes.SP_TOP_BOTTOM2:
					SetupTopBottom2Spawn();
					break;
				case SpawnPatternTypes.SP_TOP_BOTTOM3:
					SetupTopBottom3Spawn();
					break;
				case SpawnPatternTypes.SP_RANDOM1:
					SetupRandom1Spawn();
					break;
				case SpawnPatternTypes.SP_RANDOM2:
					SetupRandom2Spawn();
					break;
				case SpawnPatternTypes.SP_RANDOM_SPECIAL:
					SetupRandomSpecialSpawn();
					break;
				case SpawnPatternTypes.SP_RANDOM_ONCE:
					SetupRandomOnceSpawn();
					break;
				case SpawnPatternTypes.SP_CENTER:
					SetupCenterOnceSpawn();
					break;
			}		
		}
		public void SpawnAssign(int n, float time, int t1, int t2, int t3, int t4)
		{
			// Template times are scaled by speed and shifted: offset 5, speed 0.8 and time 10 give
			// 13, plus a random jitter within ±variation.
			spawn_time[n] = start_offset+(time*speed)+VariantTime();
			
			// A template count of 0 or less spawns nothing. Otherwise the count is count_add +
			// t*count_mult plus the difficulty bonus for this enemy type: add 1, mult 2, bonus 1
			// and t = 2 give 6.
			spawn_type1[n] = (t1<=0)?0:(count_add+(t1*count_mult)+game.d_spawn_bonus[(int)enemy_type,game.difficulty]);
			spawn_type2[n] = (t2<=0)?0:(count_add+(t2*count_mult)+game.d_spawn_bonus[(int)enemy_type,game.difficulty]);
			spawn_type3[n] = (t3<=0)?0:(count_add+(t3*count_mult)+game.d_spawn_bonus[(int)enemy_type,game.difficulty]);
			spawn_type4[n] = (t4<=0)?0:(count_add+(t4*count_mult)+game.d_spawn_bonus[(int)enemy_type,game.difficulty]);
		}
		public void SpawnAssignSpecial(int n, float time, int t1, int t2, int t3, int t4)
		{
			spawn_time[n] = start_offset+(time*speed)+VariantTime();
			
			// Same as SpawnAssign but without the difficulty bonus.
			spawn_type1[n] = (t1<=0)?0:(count_add+(t1*count_mult));
			spawn_type2[n] = (t2<=0)?0:(count_add+(t2*count_mult));
			spawn_type3[n] = (t3<=0)?0:(count_add+(t3*count_mult));
			spawn_type4[n] = (t4<=0)?0:(count_add+(t4*count_mult));
		}
		public void SetupCenterOnceSpawn()
		{
			SpawnAssign(0,0f,1,0,0,0);
			last_spawn =1;
		}
		public void SetupRandomOnceSpawn()
		{
			SpawnAssign(0,0f,1,0,0,0);
			last_spawn =1;
		}
		/// <summary>
		/// Fills all 20 slots with one enemy each. last_spawn then decides how many are used: 15
		/// minus twice the wave shortening, plus the spawn bonus, so shortening 1 with bonus 0 uses
		/// 13.
		/// </summary>
		public void SetupRandomSpecialSpawn()
		{
			SpawnAssignSpecial( 0,3f,1,0,0,0);
			SpawnAssignSpecial( 1,6f,1,0,0,0);
			SpawnAssignSpecial( 2,8.5f,1,0,0,0);
			SpawnAssignSpecial( 3,11f,1,0,0,0);
			SpawnAssignSpecial( 4,13f,1,0,0,0);
			SpawnAssignSpecial( 5,13.5f,1,0,0,0);

			SpawnAssignSpecial( 6,15f,1,0,0,0);
			SpawnAssignSpecial( 7,16.5f,1,0,0,0);
			SpawnAssignSpecial( 8,17.5f,1,0,0,0);
			SpawnAssignSpecial( 9,18.5f,1,0,0,0);
			SpawnAssignSpecial( 10,19.5f,1,0,0,0);

			SpawnAssignSpecial( 11,20f,1,0,0,0);
			SpawnAssignSpecial( 12,20.5f,1,0,0,0);
			SpawnAssignSpecial( 13,21f,1,0,0,0);
			SpawnAssignSpecial( 14,21.5f,1,0,0,0);
			SpawnAssignSpecial( 15,22f,1,0,0,0);

			SpawnAssignSpecial( 16,22.5f,1,0,0,0);
			SpawnAssignSpecial( 17,23f,1,0,0,0);
			SpawnAssignSpecial( 18,23.5f,1,0,0,0);
			SpawnAssignSpecial( 19,24f,1,0,0,0);
			last_spawn =15-(game.d_wave_shorten[game.difficulty]*2)+game.d_spawn_bonus[(int)enemy_type,game.difficulty];
		}

		public void SetupRandom1Spawn()
		{
			SpawnAssign(0,3f,1,0,0,0);
			SpawnAssign(1,9f,1,0,0,0);
			SpawnAssign(2,14f,1,0,0,0);
			SpawnAssign(3,18f,2,0,0,0);
			SpawnAssign(4,22f,1,0,0,0);
			SpawnAssign(5,28f,1,0,0,0);
			SpawnAssign(6,33f,2,0,0,0);
			SpawnAssign(7,37f,3,0,0,0);
			// Eight slots are used unless game.challenge is negative, in which case the
			// difficulty's shortening removes that many from the end. A shortening of 2 drops the
			// two largest spawns at times 33 and 37.
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public void SetupRandom2Spawn()
		{
			SpawnAssign(0,2f,2,0,0,0);
			SpawnAssign(1,6f,2,0,0,0);
			SpawnAssign(2,10f,3,0,0,0);
			SpawnAssign(3,15f,4,0,0,0);
			SpawnAssign(4,20f,2,0,0,0);
			SpawnAssign(5,25f,3,0,0,0);
			SpawnAssign(6,30f,5,0,0,0);
			SpawnAssign(7,35f,6,0,0,0);
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public void SetupCorner1Spawn()
		{
			// Diagonal corner pairs alternate: top-left with bottom-right, then top-right with
			// bottom-left, growing to 3 per corner in the last slot.
			SpawnAssign(0,2f,1,0,1,0);
			SpawnAssign(1,6f,0,1,0,1);
			SpawnAssign(2,10f,1,0,1,0);
			SpawnAssign(3,15f,0,2,0,2);
			SpawnAssign(4,20f,1,0,1,0);
			SpawnAssign(5,25f,0,1,0,1);
			SpawnAssign(6,30f,2,0,2,0);
			SpawnAssign(7,35f,0,3,0,3);
			
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public void SetupCorner2Spawn()
		{
			// A single corner per slot, rotating through all four, with counts rising to 3.
			SpawnAssign(0,2f,0,1,0,0);
			SpawnAssign(1,6f,1,0,0,0);
			SpawnAssign(2,10f,0,0,0,1);
			SpawnAssign(3,15f,0,0,2,0);
			SpawnAssign(4,20f,0,1,0,0);
			SpawnAssign(5,25f,1,0,0,0);
			SpawnAssign(6,30f,0,0,0,2);
			SpawnAssign(7,35f,0,0,3,0);
			
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public void SetupCorner3Spawn()
		{
			// Starts at time 0 with both top corners and builds to all four corners at once.
			SpawnAssign(0,0f,1,1,0,0);
			SpawnAssign(1,5f,0,0,1,1);
			SpawnAssign(2,10f,0,1,0,1);
			SpawnAssign(3,15f,1,1,1,1);
			SpawnAssign(4,20f,1,1,0,0);
			SpawnAssign(5,25f,0,0,1,1);
			SpawnAssign(6,30f,1,1,1,1);
			SpawnAssign(7,35f,1,1,1,1);
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public void SetupLeftRight1Spawn()
		{
			// Matching counts on both sides every slot.
			SpawnAssign(0,2f,1,1,0,0);
			SpawnAssign(1,6f,1,1,0,0);
			SpawnAssign(2,10f,1,1,0,0);
			SpawnAssign(3,15f,2,2,0,0);
			SpawnAssign(4,20f,1,1,0,0);
			SpawnAssign(5,25f,1,1,0,0);
			SpawnAssign(6,30f,2,2,0,0);
			SpawnAssign(7,35f,3,3,0,0);
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public void SetupLeftRight2Spawn()
		{
			// Sides alternate slot by slot until the last two slots hit both sides.
			SpawnAssign(0,2f,1,0,0,0);
			SpawnAssign(1,7f,0,1,0,0);
			SpawnAssign(2,12f,2,0,0,0);
			SpawnAssign(3,16f,0,2,0,0);
			SpawnAssign(4,20f,1,0,0,0);
			SpawnAssign(5,25f,0,1,0,0);
			SpawnAssign(6,30f,1,1,0,0);
			SpawnAssign(7,35f,2,2,0,0);
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public void SetupLeftRight3Spawn()
		{
			// Starts at time 0 with the right side only, then mixes uneven left/right counts.
			SpawnAssign(0,0f,0,2,0,0);
			SpawnAssign(1,5f,2,0,0,0);
			SpawnAssign(2,10f,1,1,0,0);
			SpawnAssign(3,15f,2,2,0,0);
			SpawnAssign(4,20f,1,2,0,0);
			SpawnAssign(5,25f,2,1,0,0);
			SpawnAssign(6,30f,2,2,0,0);
			SpawnAssign(7,35f,3,3,0,0);
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public void SetupLeftRightOnce()
		{
			// A single slot at time 0 with one group on each side, after offset and jitter.
			SpawnAssign(0,0f,1,1,0,0);
			last_spawn =1;
		}
		public void SetupTopBottom1Spawn()
		{
			// Same timing and counts as SetupLeftRight1Spawn, applied to the top and bottom bands.
			SpawnAssign(0,2f,1,1,0,0);
			SpawnAssign(1,6f,1,1,0,0);
			SpawnAssign(2,10f,1,1,0,0);
			SpawnAssign(3,15f,2,2,0,0);
			SpawnAssign(4,20f,1,1,0,0);
			SpawnAssign(5,25f,1,1,0,0);
			SpawnAssign(6,30f,2,2,0,0);
			SpawnAssign(7,35f,3,3,0,0);
			
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public void SetupTopBottom2Spawn()
		{
			// Same timing and counts as SetupLeftRight2Spawn, applied to the top and bottom bands.
			SpawnAssign(0,2f,1,0,0,0);
			SpawnAssign(1,7f,0,1,0,0);
			SpawnAssign(2,12f,2,0,0,0);
			SpawnAssign(3,16f,0,2,0,0);
			SpawnAssign(4,20f,1,0,0,0);
			SpawnAssign(5,25f,0,1,0,0);
			SpawnAssign(6,30f,1,1,0,0);
			SpawnAssign(7,35f,2,2,0,0);
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public void SetupTopBottom3Spawn()
		{
			// Same timing and counts as SetupLeftRight3Spawn, applied to the top and bottom bands.
			SpawnAssign(0,0f,0,2,0,0);
			SpawnAssign(1,5f,2,0,0,0);
			SpawnAssign(2,10f,1,1,0,0);
			SpawnAssign(3,15f,2,2,0,0);
			SpawnAssign(4,20f,1,2,0,0);
			SpawnAssign(5,25f,2,1,0,0);
			SpawnAssign(6,30f,2,2,0,0);
			SpawnAssign(7,35f,3,3,0,0);
			last_spawn = 8-((game.challenge>=0)?0:+game.d_wave_shorten[game.difficulty]);
		}
		public float VariantTime()
		{
			// With variation 0 this returns 0, so slot times are exact.
			return Random.Range(-variation,variation);
		}
		#endregion
	}
	#endregion

}
