/*
 * Each frame, builds a shake offset by summing up to ten active shakes, each scaled by a per-type
 * strength curve over time. During gameplay it then sets a view center that follows player 0,
 * remapped toward the world edges. Outside gameplay the center is zero and the scale is 1. The
 * result is sent to the scene camera script and to the audio. InitializeCamera must set the world
 * bounds, edge buffer and scale before gameplay frames use them.
 */
using UnityEngine;

namespace Ralvelia
{
public class Camera
{
	//shakes
	
	public float[,]	camera_shake = {
		{0.0f,0.5f,	0.3f,0.0f,	-1.0f,0.0f,	-1.0f,0.0f,	-1.0f},		//PLAYER HIT
		{0.0f,1.0f,	0.2f,0.25f,	0.6f,0.0f,	-1.0f,0.0f,	-1.0f},		//BIG EXPLOSION
		{0.0f,0.8f,	0.2f,0.3f,	0.5f,0.0f,	-1.0f,0.0f,	-1.0f},		//ENEMY HIT/DIE
		{0.0f,1.0f, 0.4f,0.3f,	1.0f,0.0f,	-1.0f,0.0f,	-1.0f},		//BOSS DIE
		{0.0f,1.0f,	0.6f,0.0f,	-1.0f,0.0f,	-1.0f,0.0f,	-1.0f}			//TRAP/OTHER				
	};
	
	/// <summary>
	/// Shakes live in a ring of slots. next_shake wraps around, so the eleventh new shake
	/// overwrites the oldest slot whether or not it is still active.
	/// </summary>
	public const int MAX_ACTIVE_SHAKES = 10;
	public int 		next_shake;
	public CameraShakeType[] 	shake_type;
	public float[] 	shake_time;
	public float[] 	shake_strength;
	public bool[] 	shake_active;
	public bool 	zoom_level;
	
	public Vector2 focus;		//the center that we're going to put on screen
	public Vector2 edge_buffer;//how close to edge of world (relative to screen size) we're allowed to be
	public Vector2 edge_buffer_scaled;//how close to edge of world (relative to screen size) we're allowed to be
	public Vector2 world_topleft;	//should ONLY change upon things like enlarging
	public Vector2 world_bottomright;//likewise
	
	public Vector2 shake;		//shake offset, can get stronger with certain game events (trap, explosion...)
	public Vector2 screen_center;
	public Vector2 center;
	public float scale;
	public float boss_scale = 1.0f;
	
	public float default_scale;
	public float zoom_scale;
	public Vector2 zoom_center;
	public float scale_out;
	public Vector2 center_out;
	public RGame game;
	public float zoom_in;
	
	public Camera(RGame g)
	{
		game = g;
		shake_type = new CameraShakeType[MAX_ACTIVE_SHAKES];
		shake_strength = new float[MAX_ACTIVE_SHAKES];
		shake_time = new float[MAX_ACTIVE_SHAKES];
		shake_active = new bool[MAX_ACTIVE_SHAKES];
		
		next_shake = 0;
	}
	
	public void ZoomLevel(bool z)
	{
		zoom_level = z;
	}
	
	
	public void InitializeCamera(Vector2 f, Vector2 eb, Vector2 tl, Vector2 br, Vector2 sc, float s)
	{
		focus = f;
		edge_buffer = eb;
		world_topleft = tl;
		world_bottomright = br;
		screen_center = sc;
		scale = s;
		default_scale = scale;
		
		// The scaled buffer is computed only here. SetWorldAndEdge changes edge_buffer but not
		// this copy, so ScaledCenter keeps using the value from initialization.
		edge_buffer_scaled = edge_buffer/scale;
	}
	
	public void SetWorldAndEdge(Vector2 tl, Vector2 br, Vector2 eb)
	{
		edge_buffer = eb;
		world_topleft = tl;
		world_bottomright = br;
	}
	
	public void ResetScale()
	{
		scale = default_scale;
		boss_scale = 1.0f;
	}
	
	
	public void Update()
	{
		// Shakes are computed first so that CalculateCenter adds this frame's offset.
		CalculateShakes();
				
		if (game.game_state != GameState.GS_GAMEPLAY)
		{
			// SCREEN_CENTER times zero is the zero vector.
			center = RGame.SCREEN_CENTER*0.0f;
			scale = 1.0f;
		}
		else
		{
			CalculateScale();
			CalculateCenter();
		}
		
		UpdateCamera();
		// These are snapshots of exactly what was sent to the camera script and audio this frame.
		scale_out = scale;
		center_out = center;
		
	}
	
	
	public void UpdateCamera()
	{
		game.game_manager.camera_script.UpdateCamera(center, scale);
		game.audio.UpdateCamera(center);
	}
	
	public void CalculateScale()
	{
	}
	
	public void CalculateCenter()
	{
		focus = game.player_manager.player[0].position;
		
		Vector2 c = focus;
		// Passes the full world span and the same span inset by edge_buffer on each side, so the
		// focus's position across the world is carried into the narrower inset span.
		c.x = game.MapRange(world_bottomright.x , world_topleft.x, c.x,
			world_bottomright.x - edge_buffer.x, world_topleft.x + edge_buffer.x);
		
		c.y = game.MapRange(world_bottomright.y , world_topleft.y, c.y, 
			world_bottomright.y - edge_buffer.y, world_topleft.y + edge_buffer.y);
		// The shake offset grows with the current scale.
		c += shake*scale;
		center = c;
	}
	
	public Vector2 ScaledCenter(float morph)
	{
		// morph multiplies the scale, and the focus and every bound are multiplied by it alike
		// before remapping.
		float scale_now = scale*morph;
		
		Vector2 c = focus*scale_now;
		c.x = game.MapRange(world_bottomright.x * scale_now, world_topleft.x * scale_now, c.x,
			(world_bottomright.x  - edge_buffer_scaled.x)* scale_now, (world_topleft.x  + edge_buffer_scaled.x)* scale_now);
		
		c.y = game.MapRange(world_bottomright.y  * scale_now, world_topleft.y * scale_now, c.y,
			(world_bottomright.y - edge_buffer_scaled.y)* scale_now, (world_topleft.y  + edge_buffer_scaled.y)* scale_now);
		// Turns the scaled world position into a screen-space offset measured from screen_center.
		c = screen_center - c;
		c += shake * scale_now;
		return c;
	}
	
	public void PlayShake(CameraShakeType cst, float s, bool replace)
	{
		// With replace set, the first active shake of the same type restarts from time zero with
		// the new strength instead of taking a new slot.
		if (replace)
		{
			for (int i=0;i<MAX_ACTIVE_SHAKES; i++)
			{
				if (cst == shake_type[i] && shake_active[i])
				{
					shake_time[i] = 0.0f;
					shake_strength[i] = s;
					return;
				}
			}
		}
		
		shake_type[next_shake] = cst;
		shake_time[next_shake] = 0.0f;
		shake_strength[next_shake] = s;
		shake_active[next_shake] = true;
		next_shake = (next_shake+1) % MAX_ACTIVE_SHAKES;
	}
	
	public void CalculateShakes()
	{
		shake = Vector2.zero;
		for (int i = 0; i < MAX_ACTIVE_SHAKES; i++)
		{
			if (shake_active[i])
			{
				// The enum value is used as a row index into camera_shake, so the enum order must
				// match the row order.
				int type = (int)shake_type[i];
				float time = shake_time[i];
				
				float current_strength = GetCameraShakeStrength(type, time);
				current_strength *= shake_strength[i];
				shake = shake + ProcessShake(shake_type[i],time,current_strength);
				// Time advances by a fixed frame time per call, not by the measured frame delta.
				shake_time[i] += RGame.FRAMETIME_ACTUAL;
			}
		}
	}
	
	/// <summary>
	/// Each camera_shake row is a list of (time, strength) pairs, and a negative time ends the
	/// curve. For BIG_EXPLOSION at t=0.1, indices 0 and 2 are checked, 0.1&lt;0.2 holds, and the
	/// strength is mapped between the points (0, 1.0) and (0.2, 0.25). Once t passes 0.6, the -1
	/// entry is reached and the strength is 0.
	/// </summary>
	public float GetCameraShakeStrength(int st, float t)
	{
		bool found = false;
		int idx = 0;
		while (!found)
		{
			if (t == camera_shake[st,idx])
			{
				return camera_shake[st,idx+1];
			}
			else if (t < camera_shake[st,idx])
			{
				return game.MapRange( camera_shake[st,idx-2], camera_shake[st,idx], t, 
					camera_shake[st,idx-1], camera_shake[st,idx+1]);
			}
			else if (camera_shake[st,idx] < 0.0f)
			{
				return 0.0f;
			}
			idx+=2;
		}
		return 0.0f;
	}
	
	public Vector2 ProcessShake(CameraShakeType st, float time, float current_strength)
	{
		switch (st)
		{
			case CameraShakeType.PLAYER_HIT:
				// Each frame picks a fresh random direction, so the view jitters. The multipliers
				// set each type's pixel amplitude.
				return game.RandomUnitVector()*current_strength*5.0f;
			case CameraShakeType.BIG_EXPLOSION:
				return game.RandomUnitVector()*current_strength*12.0f;
			case CameraShakeType.ENEMY_DIE:
				return game.RandomUnitVector()*current_strength*6.0f;
			case CameraShakeType.BOSS_DIE:
				return game.RandomUnitVector()*current_strength*10.0f;
			case CameraShakeType.TRAP:
				// TRAP shakes only along x, with a random magnitude between 5 and 10 times the
				// strength.
				return Vector2.right*Random.Range(current_strength*5.0f,current_strength*10.0f);
		}
		return Vector2.zero;
	}
	
}
}
