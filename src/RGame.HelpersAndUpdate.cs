/*
 * Helpers and per-frame control for the game's RGame class: labels for option values, vector and
 * angle math, random spawn points kept away from the player, player distance queries, time and
 * score text, cheat and bonus counters, explosion damage, music crossfading, menu strings and the
 * graphics, more-games and options screens. Update runs once per frame. It copies next_game_state
 * into game_state first, so a state change requested during a frame takes effect on the next one.
 * It then advances timing, input and music and dispatches to the current state's handler. The menu
 * handlers share one pattern: sub_state 0 waits FADE_TIME and builds the UI, then sub_state 1
 * handles input. Leaving a menu resets sub_state and state_timer and destroys the UI elements.
 */
using System;
using UnityEngine;

namespace Ralvelia
{
public partial class RGame
{
	/// <summary>
	/// Turns option_volume_music 0 to 4 into a label; any other value gives "?". OptionsUpdate
	/// cycles it modulo 5, so it stays in range.
	/// </summary>
	public string GetMusicVolume()
	{
		switch(option_volume_music)
		{
		case 0:
			return "OFF";
		case 1:
			return "LOW";
		case 2:
			return "MED";
		case 3:
			return "HI";
		case 4:
			return "MAX";
		}
		return "?";
	}
	/// <summary>
	/// opt_vc_size is cycled modulo 3 by OptionsUpdate, so only 0 to 2 have labels.
	/// </summary>
	public string GetStickSensitivity()
	{
		switch(opt_vc_size)
		{
		case 0:
			return "LOW";
		case 1:
			return "MED";
		case 2:
			return "HI";
		}
		return "?";
	}
	public string GetAutoAim()
	{
		switch(opt_auto_aim)
		{
		case 0:
			return "OFF";
		case 1:
			return "FIRE ONLY";
		case 2:
			return "ON";
		}
		return "?";
	}
	
	public string GetStickFlip()
	{
		if(opt_vc_flip)
			return "ON";
		return "OFF";
	}
	/// <summary>
	/// Takes the max before the min for both ranges and does not clamp. Example: range 10..0, value
	/// 5, target 100..0 gives a ratio of 0.5 and returns 50; a value of 15 extrapolates to 150.
	/// Equal range_1 bounds divide by zero, which gives infinity or NaN under float rules.
	/// </summary>
	public float MapRange(float range_1_max, float range_1_min, float value_1, float range_2_max, float range_2_min)
	{
		float range_1 = (range_1_max - range_1_min);
		float value_1_ratio = (value_1 - range_1_min) / range_1;
		return value_1_ratio * (range_2_max - range_2_min) + range_2_min;
	}
	/// <summary>
	/// Linear blend, not clamped: a weight of 0 gives a, 1 gives b, and a=0, b=8 with weight 0.25
	/// gives 2.
	/// </summary>
	public float WeightedAverage(float a, float b, float b_weight)
	{
		return a*(1f-b_weight) + b*b_weight;
	}
	/// <summary>
	/// Picks a uniform point inside the arena shrunk by buffer on every side. If it lands within
	/// dist of the player, it retries with dist 2% smaller, so the requirement loosens until a
	/// point passes.
	/// </summary>
	public Vector2 RandomArenaPosition(float buffer, float dist)
	{
		Vector2 new_position = Vector2.zero;
		new_position.x = UnityEngine.Random.Range(ARENA_LEFT + buffer, ARENA_RIGHT - buffer);
		new_position.y = UnityEngine.Random.Range(ARENA_TOP + buffer, ARENA_BOTTOM - buffer);

		// Squared distances are compared, so no square root is needed.
		if(ClosestPlayerDistanceSq(new_position) < dist*dist)
			return RandomArenaPosition(buffer, dist*0.98f);
		return new_position;
	}
	/// <summary>
	/// v, between 0 and bias, blends the random point toward ARENA_CENTER. Example: v = 0.4 gives
	/// 60% random point and 40% centre. A bias of 0 behaves like RandomArenaPosition.
	/// </summary>
	public Vector2 RandomArenaPositionCenterBiased(float buffer, float dist, float bias)
	{
		float v = UnityEngine.Random.Range(0f, bias);

		Vector2 new_position = Vector2.zero;
		new_position.x = UnityEngine.Random.Range(ARENA_LEFT + buffer, ARENA_RIGHT - buffer)*(1f-v) + ARENA_CENTER.x*v;
		new_position.y = UnityEngine.Random.Range(ARENA_TOP + buffer, ARENA_BOTTOM - buffer)*(1f-v) + ARENA_CENTER.y*v;
		
		if(ClosestPlayerDistanceSq(new_position) < dist*dist)
			return RandomArenaPositionCenterBiased(buffer, dist*0.98f, bias);
		return new_position;
	}
	public bool RandomBool()
	{
		return UnityEngine.Random.Range(0f,1f) > 0.5f;
	}
	public Vector2 RandomCorner(float dist)
	{
		// Range with ints excludes the max, so corner is 0 to 3. Case 0 falls to default, the top-left
		// corner.
		int corner = UnityEngine.Random.Range(0,4);

		// Every corner is inset by ARENA_CORNER from both edges. ARENA_TOP pairs with
		// +ARENA_CORNER, so y increases from top to bottom.
		Vector2 new_position = Vector2.zero;
		switch(corner)
		{
		case 1: new_position = Vector2.right * (ARENA_RIGHT - ARENA_CORNER) + Vector2.up * (ARENA_BOTTOM - ARENA_CORNER); break;
		case 2: new_position = Vector2.right * (ARENA_LEFT + ARENA_CORNER) + Vector2.up * (ARENA_BOTTOM - ARENA_CORNER); break;
		case 3: new_position = Vector2.right * (ARENA_RIGHT - ARENA_CORNER) + Vector2.up * (ARENA_TOP + ARENA_CORNER); break;
		default: new_position = Vector2.right * (ARENA_LEFT + ARENA_CORNER) + Vector2.up * (ARENA_TOP + ARENA_CORNER); break;
		}

		// There are only four fixed corners, so the retry can only succeed through dist shrinking
		// 2% per call.
		if(ClosestPlayerDistanceSq(new_position) < dist*dist)
			return RandomCorner(dist*0.98f);
		return new_position;
	}
	/// <summary>
	/// Flips the flag stored in slot n and returns its new value, so repeated calls with the same n
	/// alternate; n must index the alternating array.
	/// </summary>
	public bool AlternatingBool(int n)
	{
		alternating[n] = !alternating[n];
		return alternating[n];
	}
	public Vector2 RandomUnitVector()
	{
		float a = UnityEngine.Random.Range(0f, DEGREES_360);
		return AngleToVector(a);
	}
	/// <summary>
	/// Uses the same angle convention as AngleToVector. The length is uniform between d1 and d2 and
	/// is not weighted by area.
	/// </summary>
	public Vector2 RandomVectorRange(float d1, float d2)
	{
		Vector2 V = Vector2.zero;
		float a = UnityEngine.Random.Range(0f, DEGREES_360);
		float m = UnityEngine.Random.Range(d1,d2);
		
		V.x = m * Mathf.Sin(a);
		V.y = m * - Mathf.Cos(a);
		return V;
	}
	/// <summary>
	/// Angle 0 points along -y, and angles run toward +x. VectorToAngle gives the angle of the
	/// opposite vector, π away, and its callers are written for that.
	/// </summary>
	public Vector2 AngleToVector(float angle)
	{
		// Example: angle 0 gives (0,-1) and angle π/2 gives (1,0), since Mathf.Sin and Mathf.Cos
		// take radians.
		Vector2 V = Vector2.zero;
		V.x = Mathf.Sin(angle);
		V.y = - Mathf.Cos(angle);
		return V;
	}
	public float VectorToAngle(Vector2 vec)
	{
		// Example: (0,-1), which is AngleToVector(0), comes back as Atan2(0,-1) = π.
		return Mathf.Atan2(-vec.x,vec.y);
	}
	/// <summary>
	/// Plain Euclidean distance between the two points.
	/// </summary>
	public float PointDistance(Vector2 vec1, Vector2 vec2)
	{
		Vector2 vec = Vector2.zero;
		vec.x = vec1.x - vec2.x;
		vec.y = vec1.y - vec2.y;
		return vec.magnitude;
	}
	/// <summary>
	/// Direction of vec1 relative to vec2, measured from +x with y negated. Example: vec1 (0,-1),
	/// vec2 zero gives Atan2(1,0) = π/2. This differs from the AngleToVector convention.
	/// </summary>
	public float PointDirection(Vector2 vec1, Vector2 vec2)
	{
		Vector2 vec;
		vec.x = vec1.x - vec2.x;
		vec.y = vec1.y - vec2.y;
		return Mathf.Atan2(-vec.y,vec.x);
	}
	/// <summary>
	/// C# % keeps the sign of the dividend, so the remainder lies within one full turn either way.
	/// A single shift then brings anything beyond ±DEGREES_180 back into range.
	/// </summary>
	public float ClampAngle(float a1)
	{
		float a2 = a1 % DEGREES_360;
		if(a2 > DEGREES_180)
			a2 -= DEGREES_360;
		else if(a2 < -DEGREES_180)
			a2 += DEGREES_360;
		return a2;
	}
	/// <summary>
	/// Signed turn from a1 to a2. When the clamped difference is not under DEGREES_180, v1 is moved
	/// a full turn toward v2 so the result takes the other way round. A difference of exactly
	/// DEGREES_180 takes that branch.
	/// </summary>
	public float AngleDiff(float a1, float a2)
	{
		float v1 = ClampAngle(a1);
		float v2 = ClampAngle(a2);
		float d = v2 - v1;
		if(Mathf.Abs(d) < DEGREES_180)
			return d;
		if(v1 > v2)
			v1 -= DEGREES_360;
		else
			v1 += DEGREES_360;
		d = v2 - v1;
		return d;
	}
	public float ClosestPlayerDistanceSq(Vector2 pos)
	{
		// Measures only player 0 and ignores alive. The random spawn helpers above depend on this.
		return (player_manager.player[0].position - pos).sqrMagnitude;
	}
	public Vector2 ClosestPlayerPosition(Vector2 pos)
	{
		return player_manager.player[0].position;
	}
	/// <summary>
	/// Starts from player 0 and scans the rest. The returned distance carries no penalty even
	/// though the comparison does.
	/// </summary>
	public float ClosestPlayerDistance(Vector2 pos)
	{
		int closest = 0;
		Vector2 best = pos - player_manager.player[closest].position;
		Vector2 diff;
		float dist = best.magnitude;
		float td;
		for(int i = 1; i < player_manager.num_players; i++)
		{
			diff = pos - player_manager.player[i].position;
			td = diff.magnitude;
			// A dead player gets 9999 added to its side of the comparison, so a living player wins
			// unless it is more than 9999 farther. If both are dead the penalties cancel and the
			// nearer one wins. A tie keeps the lower index.
			if((dist+(!player_manager.player[closest].alive?9999f:0f)) > (td+(!player_manager.player[i].alive?9999f:0f)))
			{
				closest = i;
				dist = td;
				best = diff;
			}
		}
		return dist;
	}
	public Player ClosestPlayer(Vector2 pos)
	{
		int closest = 0;
		Vector2 best = pos - player_manager.player[closest].position;
		Vector2 diff;
		for(int i = 1; i < player_manager.num_players; i++)
		{
			diff = pos - player_manager.player[i].position;
			// Same rule in squared units. Example: a living player at squared distance 400 beats a
			// dead one at 100, because 100 + 99999999 > 400.
			if((best.sqrMagnitude+(!player_manager.player[closest].alive?99999999f:0f)) > (diff.sqrMagnitude+(!player_manager.player[i].alive?99999999f:0f)))
			{
				best = diff;
				closest = i;
			}
		}
		return player_manager.player[closest];
	}
	public Player FurthestPlayer(Vector2 pos)
	{
		int furthest = 0;
		Vector2 best = pos - player_manager.player[furthest].position;
		Vector2 diff;
		for(int i = 1; i < player_manager.num_players; i++)
		{
			diff = pos - player_manager.player[i].position;
			// The penalty is subtracted here, so a dead player looks much nearer and loses to any
			// living one. The strict < keeps the lower index on ties.
			if((best.sqrMagnitude - (!player_manager.player[furthest].alive?99999999f:0f)) < (diff.sqrMagnitude - (!player_manager.player[i].alive?99999999f:0f)))
			{
				best = diff;
				furthest = i;
			}
		}
		return player_manager.player[furthest];
	}
	public Vector2 PositionTransform(Vector2 pos)
	{
		// World to screen: scale, then offset by the camera centre. ScaleTransform applies only
		// the scale, for sizes that need no offset.
		return (pos * camera.scale + camera.center);
	}
	public float ScaleTransform(float scl)
	{
		return (scl * camera.scale);
	}
	public Vector2 ScaleTransform(Vector2 scl)
	{
		return (scl * camera.scale);
	}
	/// <summary>
	/// Uses separate horizontal (w) and vertical (h) margins. Unlike the helpers above, it checks
	/// the alive-aware nearest player with plain distance and relaxes range by 5% per retry. A
	/// range of 0 or less never retries.
	/// </summary>
	public Vector2 GetGoodRandomPosition(float h, float w, float range)
	{
		Vector2 pos = Vector2.zero;
		pos.x = UnityEngine.Random.Range(ARENA_LEFT + w, ARENA_RIGHT - w);
		pos.y = UnityEngine.Random.Range(ARENA_TOP + h, ARENA_BOTTOM - h);

		if(ClosestPlayerDistance(pos) < range)
			return GetGoodRandomPosition(h, w, range * 0.95f);
		return pos;
	}
	public Vector2 CapToArena(Vector2 pos, float buffer)
	{
		// Clamps each axis to the arena shrunk by buffer; ARENA_TOP serves as the lower y bound.
		Vector2 np = pos;
		if(np.x < ARENA_LEFT + buffer)
			np.x = ARENA_LEFT + buffer;
		else if(np.x > ARENA_RIGHT - buffer)
			np.x = ARENA_RIGHT - buffer;
		if(np.y < ARENA_TOP + buffer)
			np.y = ARENA_TOP + buffer;
		else if(np.y > ARENA_BOTTOM - buffer)
			np.y = ARENA_BOTTOM - buffer;
		return np;
	}
	public string FloatToStringTimeHours(float t)
	{
		// Each part is truncated to a whole number. Example: 3725.9 gives h=1, m=2, s=5 and
		// returns "1:02:05"; hours are not padded.
		int h = (int)(t/3600f);
		int m = (int)(t/60f - 60f * (float)h);
		int s = (int)(t - (60f * (float)m + 3600f * (float)h));
		return h.ToString() + ":" + (m<10?"0":String.Empty) + m.ToString() + ":" + (s<10?"0":String.Empty) + s.ToString();
	}
	public string FloatToStringTime(float t)
	{
		// Minutes are not wrapped at 60, so 3725 seconds gives "62:05".
		int m = (int)(t/60f);
		int s = (int)(t - (60f * (float)m));
		return m.ToString() + ":" + (s<10?"0":String.Empty) + s.ToString();
	}
	/// <summary>
	/// Only the leading group is left unpadded; later groups go through PadThousandString. Example:
	/// 1234005 gives 1, then 234, then "005", for "1,234,005". Values below 1000, including
	/// negatives, print as plain numbers.
	/// </summary>
	public string ConvertToScore(long i)
	{
		string txt = String.Empty;

		if(i >= 1000000000){ // BILLIONS/1,000,000,000
			txt += ((i - (i % 1000000000))/1000000000).ToString();
			txt += ",";
			txt += PadThousandString(((i % 1000000000) - (i % 1000000))/1000000);
			txt += ",";
			txt += PadThousandString(((i % 1000000) - (i % 1000))/1000);
			txt += ",";
			txt += PadThousandString((i % 1000));
		}
		else if(i >= 1000000){ // MILLIONS/1,000,000
			txt += ((i - (i % 1000000))/1000000).ToString();
			txt += ",";
			txt += PadThousandString(((i % 1000000) - (i % 1000))/1000);
			txt += ",";
			txt += PadThousandString((i % 1000));
		}
		else if(i >= 1000){ // THOUSANDS/1,000
			txt += ((i - (i % 1000))/1000).ToString();
			txt += ",";
			txt += PadThousandString((i % 1000));
		}
		else  // HUNDREDS/100
			txt += i.ToString();
		
		return txt;
	}
	/// <summary>
	/// Pads 0 to 999 to three digits; 7 becomes "007".
	/// </summary>
	public string PadThousandString(long i)
	{
		if(i >= 100)
			return i.ToString();
		if(i >= 10)
			return "0" + i.ToString();
		return "00" + i.ToString();
	}
	public string FinishedString()
	{
		// Each bound is exclusive, so exactly 5000 already gives "GREAT SCORE!".
		if(score_total < 5000)
			return "GOOD SCORE!";
		else if(score_total < 10000)
			return "GREAT SCORE!";
		else if(score_total < 25000)
			return "SUPERB SCORE!";
		else if(score_total < 50000)
			return "EXCELLENT SCORE!";
		else if(score_total < 100000)
			return "AWESOME SCORE!";
		else if(score_total < 250000)
			return "AMAZING SCORE!";
		else if(score_total < 500000)
			return "ASTONISHING SCORE!";
		else if(score_total < 1000000)
			return "SENSATIONAL SCORE!";
		else if(score_total < 2500000)
			return "SPECTACULAR SCORE!";
		return "UNBELIEVABLE SCORE!";
	}
	public void AddNewScore(float challenge_time)
	{
		// challenge is offset by one. Wave mode (challenge -1) maps to slot 0, and that slot
		// records stats_seconds_played instead of challenge_time. The same slot number is sent to
		// GameServices.
		int ch = 1+challenge;
		achievements.AchieveAddValue((int)AchieveType.SCORE_X_TOTAL, score_total);
		stats[ch].AddNewStats(score_total, wave_start, wave_num, stats_enemies_destroyed, (int)(ch <= 0 ? stats_seconds_played: challenge_time));
		GameServices.SendGSScore(score_total, ch);
	}
	public void UnlockCheatMessage(string s, bool offset)
	{
		// A message above the bonus lines; an offset one goes a line lower, in the minor style.
		int slot = ui_manager[1].CreateUIElement(Vector2.up * (offset ? 120f : 80f), 7600, offset ? UIElementType.JUST_TEXT_MINOR : UIElementType.JUST_TEXT, s);
		// CreateUIElement returns -1 when no element was made; only a real slot gets its
		// death_timer.
		if(slot > -1)
			ui_manager[1].ui_element[slot].death_timer = 5f;
	}
	/// <summary>
	/// pure_cheats counts the enabled cheats, up to 6. num_cheats counts invulnerable twice and is
	/// capped at 6. Example: damage plus invulnerable gives num 3 and pure 2. cheat_modified forces
	/// num_cheats to at least 1.
	/// </summary>
	public void CalculateNumCheats()
	{
		pure_cheats = 0;
		num_cheats = 0;
		if(cheat_damage)
		{
			num_cheats++;
			pure_cheats++;
		}
		if(cheat_invulnerable)
		{
			num_cheats += 2;
			pure_cheats++;
		}
		if(cheat_rapid_fire)
		{
			num_cheats++;
			pure_cheats++;
		}
		if(cheat_rapid_charge)
		{
			num_cheats++;
			pure_cheats++;
		}
		if(cheat_super_speed)
		{
			num_cheats++;
			pure_cheats++;
		}
		if(cheat_star_power)
		{
			num_cheats++;
			pure_cheats++;
		}
		if(num_cheats > 6)
			num_cheats = 6;
		if(cheat_modified)
			num_cheats = Mathf.Max(1, num_cheats);
	}
	public void ResetStarBonus()
	{
		star_bonus = 0f;
	}
	/// <summary>
	/// Gains go to star_bonus only while it is below 1, with no clamp. The call that crosses 1 sets
	/// star_powered and spawns one bomb, and later calls add nothing until ResetStarBonus. Example:
	/// value 0.5 with a difficulty factor of 1 adds 0.325, or 0.8125 with the star power cheat.
	/// </summary>
	public void AddStarBonus(float value)
	{
		float boost = !cheat_star_power?1f: 2.5f;
		if(star_bonus < 1f)
		{
			if(challenge < 0 && !turbo)
				star_bonus += value * 0.65f * d_star_bonus[difficulty] * boost;
			else
				star_bonus += value * 0.65f * d_star_bonus[difficulty] * boost;
			if(star_bonus >= 1f)
			{
				star_powered = true;
				item_manager.SpawnBomb();
			}
		}
	}
	public void AddUltraPower(float value)
	{
		// Only player 0's meter fills, capped at 1. The flash and score are added on every call,
		// even when the meter is already full.
		if(player_manager.player[0].ultra_meter < 1f)
			player_manager.player[0].ultra_meter = Mathf.Min(1f, player_manager.player[0].ultra_meter + value);
		ultra_flash = Mathf.Min(1f, ultra_flash + 0.3f);
		score_total += d_ultra_score[difficulty];
	}
	/// <summary>
	/// Scans every enemy slot. Only alive enemies with alpha above FADE_TIME can be hit.
	/// </summary>
	public void CreateExplosion(Vector2 position, float range, float damage, float push, float stun, Color color)
	{
		float range_sq = range*range;
		Vector2 diff = Vector2.zero;
		float diff_sq;
		float diff_len;
		for(int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
		{
			if(enemy_manager.enemy[i].alive && enemy_manager.enemy[i].alpha > FADE_TIME)
			{
				diff = enemy_manager.enemy[i].position - position;
				diff_sq = diff.sqrMagnitude;
				// The hit test is dist² < range² + size², not (range + size)².
				if(diff_sq < (range_sq + enemy_manager.enemy[i].size * enemy_manager.enemy[i].size))
				{
					diff_len = Mathf.Sqrt(diff_sq);
					// The unit direction is used for push. An enemy exactly at the centre has
					// length 0, and this division then gives a NaN direction.
					diff = diff / diff_len;
					// Falloff is linear from full strength at the centre to zero at range.
					// Example: range 10 at distance 4 scales by 0.6. An enemy whose size reaches
					// past the range is hit with a factor of 0, because the hit test adds size but
					// this does not.
					diff_len = Mathf.Max(0f, (range - diff_len) / range);
					enemy_manager.enemy[i].ApplyDamage(damage*diff_len, diff, push*diff_len, stun*diff_len, color);
				}
			}
		}
	}
	public bool InPlaySpace(Vector2 pos, float dist)
	{
		// True only when a square reaching dist from pos fits strictly inside the arena; touching
		// an edge returns false.
		if(pos.x - dist > ARENA_LEFT && pos.x + dist < ARENA_RIGHT && pos.y - dist > ARENA_TOP && pos.y + dist < ARENA_BOTTOM)
			return true;
		return false;
	}
	
	public int DesiredMusicTrack()
	{
		// Wave mode picks by wave: 1 to 8 gives track 1, 9 to 16 gives 2, later waves give 3.
		// Challenges 0 and 3 give 1, 1 and 4 give 2, and any other gives 3.
		if(challenge < 0)
		{
			if(wave_num <= 8) 
				return 1;
			else if(wave_num <= 16)
				return 2;
			return 3; 
		}
		else
		{
			if(challenge == 0 || challenge == 3)
				return 1;
			else if(challenge == 1 || challenge == 4)
				return 2;
			return 3;
		}
	}
	public void PlayMusicTrack(int track, bool force = false)
	{
		Debug.Log("PLAY MUSIC TRACK "+((MusicClip)(track)).ToString());
		music_fade_speed = 2f;
		// A different track requested while music is still audible is queued, and the current one
		// fades out; MaybePlayNextTrack starts it when the fade reaches 0. Asking for the current
		// track restarts it at full volume and drops any queued one.
		if(music_cur_track != track && music_fade_amt > 0f)
		{
			music_next_track = track;
			music_fade_out = true;
		}
		else
		{
			music_cur_track = track;
			music_next_track = -1;
			music_fade_amt = 1f;
			music_fade_out = false;
			audio.PlayMusic(track, force);
		}
	}
	public void MaybePlayNextTrack()
	{
		if(music_fade_out)
		{
			// Called each frame by Update. With speed 2, the fade goes from 1 to 0 in half a
			// second of frame time.
			music_fade_amt = Mathf.Max(0f, music_fade_amt - FRAMETIME_ACTUAL * music_fade_speed);
		}
		// With no queued track, as after MusicFadeOut, the fade stays at 0 and music stays silent.
		if(music_fade_amt <= 0f && music_next_track != -1)
		{
			music_fade_out = false;
			music_fade_amt = 1f;
			music_cur_track = music_next_track;
			audio.PlayMusic(music_cur_track, false);
		}
	}
	/// <summary>
	/// The default speed of 0.25 takes four seconds to fade out. Clearing music_next_track means
	/// nothing plays afterward.
	/// </summary>
	public void MusicFadeOut(float fade_speed = 0.25f)
	{
		music_fade_out = true;
		music_fade_speed = fade_speed;
		music_next_track = -1;
	}
	
	public string GetChallengeName(int idx)
	{
		// The index is clamped to the table rows. Column 0 is the name and column 1 the
		// description; challenges above challenge_unlocked show the locked text.
		idx = Mathf.Clamp(idx, 0, challenge_strings.GetLength(0)-1);
		if(idx > challenge_unlocked)
			return unlock_challenge_strings[idx,0];
		return challenge_strings[idx,0];
	}
	public string GetChallengeDesc(int idx)
	{
		idx = Mathf.Clamp(idx, 0, challenge_strings.GetLength(0)-1);
		if(idx > challenge_unlocked)
			return unlock_challenge_strings[idx,1];
		return challenge_strings[idx,1];
	}
	public string GetWaveOrChallengeName()
	{
		if(challenge >= 0)
			return GetChallengeName(challenge);
		return "WAVE "+wave_num;
	}
	public string GetCheatName(int idx)
	{
		idx = Mathf.Clamp(idx, 0, cheat_strings.GetLength(0)-1);
		// Cheats are gated one by one by cheats_unlocked, not by a running count.
		if(!cheats_unlocked[idx])
			return unlock_cheat_strings[idx,0];
		return cheat_strings[idx,0];
	}
	public string GetCheatDesc(int idx)
	{
		idx = Mathf.Clamp(idx, 0, cheat_strings.GetLength(0)-1);
		if(!cheats_unlocked[idx])
			return unlock_cheat_strings[idx,1];
		return cheat_strings[idx,1];
	}
	public string GetDifficultyName(int idx)
	{
		idx = Mathf.Clamp(idx, 0, difficulty_strings.GetLength(0)-1);
		// Difficulties above index 4 show locked text until wave_unlocked reaches MAX_WAVES.
		if(idx > 4 && wave_unlocked < MAX_WAVES)
			return unlock_difficulty_strings[idx,0];
		return difficulty_strings[idx,0];
	}
	public string GetDifficultyDesc(int idx)
	{
		idx = Mathf.Clamp(idx, 0, difficulty_strings.GetLength(0)-1);
		if(idx > 4 && wave_unlocked < MAX_WAVES)
			return unlock_difficulty_strings[idx,1];
		return difficulty_strings[idx,1];
	}
	public string GetWaveStartName(int idx)
	{
		return "WAVE "+MenuSelectionToWaveStart(idx);
	}
	public string WeaponName(int idx)
	{
		// Out-of-range indexes give an empty string. WeaponIcon instead falls back to the vulcan
		// icon.
		if(idx < 0 || idx >= (int)WeaponType.WT_NUM_WEAPON_TYPES)
			return String.Empty;
		return weapon_names[idx];
	}
	public int WeaponIcon(int idx)
	{
		switch((WeaponType)(idx))
		{
		case WeaponType.WT_VULCAN: return((int)AtlasIndex0.ICON_VULCAN);
		case WeaponType.WT_SPREAD: return((int)AtlasIndex0.ICON_SPREAD);
		case WeaponType.WT_REFLEX: return((int)AtlasIndex0.ICON_REFLEX);
		case WeaponType.WT_LANCER: return((int)AtlasIndex0.ICON_LANCER);
		case WeaponType.WT_IMPULSE: return((int)AtlasIndex0.ICON_IMPULSE);
		case WeaponType.WT_HUNTER: return((int)AtlasIndex0.ICON_HUNTER);
		}
		return((int)AtlasIndex0.ICON_VULCAN);
	}
	public void Initialize()
	{
		// Sets up the main menu and the camera over the arena bounds before platform and UI sizes,
		// touch, game services and menu music track 0.
		game_state = next_game_state = GameState.GS_MAIN_MENU;
		state_timer = 0f;
		sub_state = 0;
		Vector2 arena_top_left = Vector2.right * ARENA_LEFT + Vector2.up * ARENA_TOP;
		Vector2 arena_bottom_right = Vector2.right * ARENA_RIGHT + Vector2.up * ARENA_BOTTOM;		
		camera.InitializeCamera(SCREEN_CENTER, SCREEN_CENTER, arena_top_left, arena_bottom_right, SCREEN_CENTER, 0.6f);
		camera.focus = ARENA_CENTER;

		wave_num = 1;
		PlatformDifferences();
		InitAdditionalDrawing();
		controller.InitTouch();

		MoreGames.DownloadGameList(7);
		StartGameServices();
		PlayMusicTrack(0);
	}
	public void PlatformDifferences()
	{
		// Tablets get a smaller touch buffer, 5 instead of 10.
		if(UnityManager.tablet)
			UI_TOUCH_BUFFER = 5;
		else
			UI_TOUCH_BUFFER = 10;
		UI_SELECT_BUFFER = 10;
	}
	public void InitAdditionalDrawing()
	{
		InitUISizes();
	}
	public void InitUISizes()
	{
		// The UI bounds are symmetric about zero, with negative y at the top. Only the height
		// scales with UnityCamera.ui_ratio; the width is fixed.
		UI_TOP = -320f * UnityCamera.ui_ratio;
		UI_LEFT = -568.8889f;
		UI_RIGHT = -UI_LEFT;
		UI_BOTTOM = -UI_TOP;
		UI_WIDTH = UI_RIGHT - UI_LEFT;
		UI_HEIGHT = UI_BOTTOM - UI_TOP;
	}
	public void Update()
	{
		controller.select_up = false;
		game_state = next_game_state;
		// Frame time is capped at FRAMETIME_MAXIMUM, so a long stall does not make a huge
		// simulation step.
		FRAMETIME_ACTUAL = Mathf.Min(FRAMETIME_MAXIMUM, Time.deltaTime);
		// FRAMETIME_RATIO tells the rest of the game how far to scale per-frame amounts; a frame
		// twice the ideal length gives 2.
		if(FRAMETIME_ACTUAL > FRAMETIME_TOO_SLOW)
			slow_frametime = true;
		else
			slow_frametime = false;
		FRAMETIME_RATIO = FRAMETIME_ACTUAL / FRAMETIME_IDEAL;
		achieve_timer = Mathf.Max(0, achieve_timer-FRAMETIME_ACTUAL);
		controller.Update();
		UpdateMusicVolume();
		MaybePlayNextTrack();
		if(game_state != GameState.GS_GAMEPLAY)
		{
			MoreGames.CheckWWW(false);
			MoreGames.CheckNewsWWW();
		}
		switch(game_state)
		{
			case GameState.GS_MAIN_MENU: MainMenuUpdate(); break;
			case GameState.GS_CHALLENGE_SELECT: ChallengeSelectUpdate(); break;
			case GameState.GS_WAVES_SELECT: WaveSelectUpdate(); break;
			case GameState.GS_DIFFICULTY_SELECT: DifficultySelectUpdate(); break;
			case GameState.GS_GAMEPLAY: GameplayUpdate(); break;
			case GameState.GS_ACHIEVEMENTS: AchievementsUpdate(); break;
			case GameState.GS_OPTIONS: OptionsUpdate(); break;
			case GameState.GS_MORE_GAMES: MoreGamesUpdate(); break;
			case GameState.GS_GRAPHICS: GraphicsUpdate(); break;
			case GameState.GS_ADJUST: AdjustUpdate(); break;
			case GameState.GS_RULES: RulesUpdate(); break;
		}
		if(game_state == GameState.GS_GAMEPLAY)
		{
			// During pause or sub_state 7, music volume drops by 3 per second down to a floor of
			// 0.3, and the mouse is released.
			if(paused || sub_state == 7)
			{
				music_volume = Mathf.Max(0.3f, music_volume - FRAMETIME_ACTUAL * 3f);
				mouse_locked = false;
			}
			else
				mouse_locked = true;
		}
		else
			mouse_locked = false;
		// The hover value is cleared after the state handlers have read it. Something must set it
		// again before the next frame's MouseSelectUpdate, or no hover is seen.
		mouse_menu_selection = -1;
		if(Application.isEditor && Input.GetKeyDown(KeyCode.Alpha0))
		{
			// Editor only: the 0 key saves a screenshot at three times the resolution.
			Application.CaptureScreenshot("screenshots/ss_"+Time.time+".png", 3);
		}
	}
	/// <summary>
	/// Runs only with menu_use_mouse. With a mouse, hovering always selects. With touch, a touch
	/// held 1 to 3 frames adopts the hovered item, and other touches clear a differing selection.
	/// Returns true and plays the move sound only when the selection changed to a real item. No
	/// hover clears the selection.
	/// </summary>
	public bool MouseSelectUpdate()
	{
		if(menu_use_mouse)
		{
			if(controller.touch_frames_any > -1 || !controller.use_touch)
			{
				if(mouse_menu_selection != -1)
				{
					int prev_selection = menu_selection;
					if((controller.touch_frames_any > 0 && controller.touch_frames_any <4) || !controller.use_touch)
						menu_selection = mouse_menu_selection;
					else if(menu_selection != mouse_menu_selection)
						menu_selection = -1;
					if(prev_selection != menu_selection && menu_selection > -1)
					{
						audio.PlayCue((int)SoundEffect.ui_move1, 1f, 0f);
						return true;
					}
				}
				else
				{
					menu_selection = -1;
				}
			}
		}
		return false;
	}
	public void GraphicsUpdate()
	{
		if(sub_state > 0)
			MouseSelectUpdate();
		Vector2 pos = Vector2.zero;
		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state)
		{
			case 0:
				if(state_timer > FADE_TIME)
				{
					pos = SCREEN_CENTER;
					// Waits FADE_TIME so the previous screen can fade before this menu is built.
					menu_ui = ui_manager[1].CreateUIElement(pos, 4000, UIElementType.GRAPHICS_MENU);
					
					sub_state = 1;
					menu_selection = MenuSelectDefault(0);
					NUM_MENU_OPTIONS = 4;
				}
				break;
			case 1:
				ControllerMenu();
				// The argument passed to PushedSelect matches the BACK index in each menu here: 3,
				// 4 and 7.
				if(controller.PushedSelect(3))
				{
					switch(menu_selection)
					{
					// Changing texture quality reloads the textures and unloads assets that are no
					// longer used.
					case    0: UnityManager.itexture = NextTexture(UnityManager.itexture); game_manager.LoadDefaultTextures(); Resources.UnloadUnusedAssets(); audio.PlayCue((int)SoundEffect.ui_select1, 0.6f, 0.2f); break;
					case    1: UnityManager.iparticle = NextParticle(UnityManager.iparticle); audio.PlayCue((int)SoundEffect.ui_select1, 0.6f, 0.2f); break;
					case    2: UnityManager.iother = NextOther(UnityManager.iother); audio.PlayCue((int)SoundEffect.ui_select1, 0.6f, 0.2f); break;
					case    3: // BACK
						// Graphics returns to Options, not to the main menu.
						sub_state = 0;
						state_timer = 0f;
						next_game_state = GameState.GS_OPTIONS;
						ui_manager[1].DestroyAll();
						audio.PlayCue((int)SoundEffect.ui_select1, 1f, 0f);
						break;
					}
				}
				break;
		}		
		MenuUpdate();
	}
	/// <summary>
	/// Steps through MIN to MAX inclusive and wraps MAX back to MIN; NextParticle and NextOther do
	/// the same.
	/// </summary>
	public int NextTexture(int i)
	{
		i++;
		if(i > UnityManager.TEXTURE_MAX)
			return UnityManager.TEXTURE_MIN;
		return i;
	}
	public int NextParticle(int i)
	{
		i++;
		if(i > UnityManager.PARTICLE_MAX)
			return UnityManager.PARTICLE_MIN;
		return i;
	}
	public int NextOther(int i)
	{
		i++;
		if(i > UnityManager.OTHER_MAX)
			return UnityManager.OTHER_MIN;
		return i;
	}
	public void MoreGamesUpdate()
	{
		if(sub_state > 0)
			MouseSelectUpdate();
		Vector2 pos = Vector2.zero;
		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state)
		{
			case 0:
				if(state_timer > FADE_TIME)
				{
					pos = SCREEN_CENTER;
					menu_ui = ui_manager[1].CreateUIElement(pos, 4000, UIElementType.MORE_GAMES);
					
					sub_state = 1;
					menu_state = 0;
					menu_selection = MenuSelectDefault(0);
					NUM_MENU_OPTIONS = 5;
				}
				break;
			case 1:
				ControllerMenu();
				if(controller.PushedSelect(4))
				{
					switch(menu_selection)
					{
					// Entries 0 to 3 open a game link without leaving the screen.
					case    0:case   1:case 2:case 3:
						MoreGames.OpenGameLink(menu_selection);
						audio.PlayCue((int)SoundEffect.ui_select1, 1f, 0f);
						break;
					case    4: // BACK
						// Leaving marks the more-games list as seen.
						MoreGames.SetMoreGamesUsed();
						sub_state = 0;
						state_timer = 0f;
						next_game_state = GameState.GS_MAIN_MENU;
						ui_manager[1].DestroyAll();
						audio.PlayCue((int)SoundEffect.ui_select1, 1f, 0f);
						break;
					}
				}
				break;
		}		
		MenuUpdate();
	}
	public void OptionsUpdate()
	{
		if(sub_state > 0)
			MouseSelectUpdate();
		Vector2 pos = Vector2.zero;
		state_timer += FRAMETIME_ACTUAL;
		switch(sub_state)
		{
			case 0:
				if(state_timer > FADE_TIME)
				{
					pos = SCREEN_CENTER;
					menu_ui = ui_manager[1].CreateUIElement(pos, 4000, UIElementType.OPTIONS_MENU);
					
					sub_state = 1;
					menu_selection = MenuSelectDefault(0);
					NUM_MENU_OPTIONS = 8;
				}
				break;
			case 1:
				ControllerMenu();
				if(controller.PushedSelect(7))
				{
					switch(menu_selection)
					{
					// Volume levels cycle 0 to 4 and ResetSound applies them. When music moves
					// from OFF to LOW, the current track is restarted.
					case    0: option_volume_sfx = (option_volume_sfx + 1)%5; ResetSound(); audio.PlayCue((int)SoundEffect.ui_select1, 0.6f, 0.2f); break;
					case    1: option_volume_music = (option_volume_music + 1)%5; ResetSound(); if(option_volume_music == 1) audio.PlayCurrentTrack(); audio.PlayCue((int)SoundEffect.ui_select1, 0.6f, 0.2f); break;
					case    2: opt_vc_size = (opt_vc_size + 1)%3; audio.PlayCue((int)SoundEffect.ui_select1, 0.6f, 0.2f); break;
					case    3: opt_vc_flip = !opt_vc_flip; controller.FlipTouchButtons(); audio.PlayCue((int)SoundEffect.ui_select1, 0.6f, 0.2f); break;
					case    4: opt_auto_aim = (opt_auto_aim + 1)%3; audio.PlayCue((int)SoundEffect.ui_select1, 0.6f, 0.2f); break;
					// Leaving for Adjust or Graphics does not save; only BACK calls SaveToDevice.
					case    5: // ADJUST
						state_timer = 0f;
						sub_state = 0;
						next_game_state = GameState.GS_ADJUST;
						ui_manager[1].DestroyAll();
						audio.PlayCue((int)SoundEffect.ui_select1, 1f, 0f);
						break;
					case    6: // GRAPHICS
						state_timer = 0f;
						sub_state = 0;
						next_game_state = GameState.GS_GRAPHICS;
						ui_manager[1].DestroyAll();
						audio.PlayCue((int)SoundEffect.ui_select1, 1f, 0f);
						break;
					case    7: // BACK
						sub_state = 0;
						state_timer = 0f;
						next_game_state = GameState.GS_MAIN_MENU;
						ui_manager[1].DestroyAll();
						audio.PlayCue((int)SoundEffect.ui_select1, 1f, 0f);
						SaveToDevice();
						break;
					}
				}
				break;
		}		
		MenuUpdate();
	}
}
}
