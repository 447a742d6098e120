/*
 * Moves a round entity across a rectangular arena with rounded corners and keeps it inside the
 * bounds. Velocity is held twice: as direction and speed, and as the combined movement vector. The
 * AddMotion methods change movement, UpdateMotionComplex turns movement back into direction and
 * speed, applies friction and moves position, and the CollideWithBorders variants push the entity
 * back in from the walls. Collision code changes movement and position without refreshing speed or
 * direction, so those two stay stale until the next UpdateMotionComplex or AddMotionUpdate.
 */
using System;
using UnityEngine;

namespace Ralvelia
{
	//Generic entity base for players and enemies
	public class EntityBase {
		
		public Vector2 position;
		public int cell;
		public EntityType entity_type;
		public int entity_num;
		public Vector2 direction; //moving direction
		public float speed; //moving speed, never negative after friction
		public Vector2 movement; //direction*speed
		public float rotation;
		public float min_speed=0; //minimum speed to stop at after friction
		public float max_speed=-1;
		
		/// <summary>
		/// Friction terms: x is removed at a fixed rate, y in proportion to speed and z in
		/// proportion to speed squared, each scaled by the frame ratio.
		/// </summary>
		public Vector3 friction = Vector3.zero;
		public float size;
		/// <summary>
		/// Walls keep 2*bounce-1 of the velocity across them, so 0.55 keeps 0.1, and any value of
		/// 0.5 or less stops it there.
		/// </summary>
		public float bounce=0.55f; //in fraction of speed
		/// <summary>
		/// Points back into the arena from the last wall or corner hit, and keeps its value when
		/// nothing is hit.
		/// </summary>
		public Vector2 collide_normal = Vector2.zero;
		
		public bool alive;
		/// <summary>
		/// Supplies the arena bounds, so it must be set before any CollideWith method is called.
		/// </summary>
		public RGame game;
		
		public EntityBase()
		{
			
			alive = false;
		}

		public virtual void Create(Vector2 pos, Vector2 dir, float spd, float rot, float sz)
		{
			position.x = pos.x;
			position.y = pos.y;
			direction.x = dir.x;
			direction.y = dir.y;
			speed = spd;
			// Builds movement from the given values so the first update starts from a matching
			// velocity.
			movement = speed * direction;
			rotation = rot;
			size = sz;
			alive = true;
		}

		public void AddMotion(Vector2 motion)
		{
			// Scales by the frame ratio for forces applied every frame, unlike AddMotionOnce,
			// which adds a one-off impulse as given.
			movement.x += motion.x * RGame.FRAMETIME_RATIO;
			movement.y += motion.y * RGame.FRAMETIME_RATIO;
		}
		
		public void AddMotionOnce(Vector2 motion)
		{
			movement.x += motion.x;
			movement.y += motion.y;
		}
		
		public void AddMotionUpdate(Vector2 motion)
		{
			movement.x += motion.x;
			movement.y += motion.y;
			// Brings speed and direction back in line with movement at once; when movement ends up
			// zero, the old direction is kept.
			speed = movement.magnitude;
			if (speed > 0) {
				direction.x = movement.x / speed;
				direction.y = movement.y / speed;
			}
		}

		public void UpdateMotionComplex()
		{
			speed = movement.magnitude;
			// A NaN movement would spread into position, so the entity is stopped instead.
			if (float.IsNaN(speed)) {
				movement = Vector2.zero;
				speed = 0;
			}
			direction = movement;
			if (speed > 0) {
				direction.x = movement.x / speed;
				direction.y = movement.y / speed;
			} else {
				direction.x = 0;
				direction.y = 0;
			}
			// Example with a frame ratio of 1, speed 10 and friction (1, 0.1, 0): 10 - 1 - 1 gives
			// 8. The result is floored at 0 so friction never reverses the entity.
			speed = Mathf.Max(0, speed - friction.x * RGame.FRAMETIME_RATIO - friction.y * speed * RGame.FRAMETIME_RATIO - friction.z * speed * speed * RGame.FRAMETIME_RATIO);
			// A max_speed of zero or less (the default is -1) turns off the cap.
			if (max_speed > 0 && speed > max_speed) {
				speed = max_speed;
			}
			// The minimum is applied after the cap, so it wins if it is set above max_speed.
			if (speed < min_speed) {
				speed = min_speed;
			}
			movement.x = direction.x * speed;
			movement.y = direction.y * speed;
			position.x += movement.x * RGame.FRAMETIME_RATIO;
			position.y += movement.y * RGame.FRAMETIME_RATIO;
		}
		
		public void UpdateMotionSimple()
		{
			// Rebuilds movement from direction and speed, so anything added through the AddMotion
			// methods since the last update is dropped.
			movement.x = direction.x * speed;
			movement.y = direction.y * speed;
			position.x += movement.x * RGame.FRAMETIME_RATIO;
			position.y += movement.y * RGame.FRAMETIME_RATIO;
		}

		public bool CollideWithBorders()
		{
			bool collided = false;
			bool bounced = false;
			bool bounce_x = false;
			bool bounce_y = false;
			float bounce_val = 0;

			// Near the left or right side, the corner zones come first: inside the corner band the
			// rounded corner decides the contact, and the straight wall is tested only between the
			// corner bands.
			if (position.x < game.ARENA_LEFT + size + game.ARENA_CORNER) {
				if (position.y < game.ARENA_TOP + size + game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_LEFT + size + game.ARENA_CORNER, game.ARENA_TOP + size + game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.y > game.ARENA_BOTTOM - size - game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_LEFT + size + game.ARENA_CORNER, game.ARENA_BOTTOM - size - game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.x < game.ARENA_LEFT + size) {
					//left wall
					bounced = true;
					bounce_x = true;
					// Puts the entity 0.25 inside the wall so it does not collide again on the
					// next frame.
					bounce_val = game.ARENA_LEFT + size + 0.25f;
					collide_normal=Vector2.right;
				}
			} else if (position.x > game.ARENA_RIGHT - size - game.ARENA_CORNER) {
				if (position.y < game.ARENA_TOP + size + game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_RIGHT - size - game.ARENA_CORNER, game.ARENA_TOP + size + game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.y > game.ARENA_BOTTOM - size - game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_RIGHT - size - game.ARENA_CORNER, game.ARENA_BOTTOM - size - game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.x > game.ARENA_RIGHT - size) {
					//right wall
					bounced = true;
					bounce_x = true;
					bounce_val = game.ARENA_RIGHT - size - 0.25f;
					collide_normal=-Vector2.right;
				}
			}
			if (bounce_x) {
				// Example: with the default bounce of 0.55, movement.x of 10 becomes -1.
				movement.x *= -1f * Mathf.Max(0, bounce * 2 - 1);
				position.x = bounce_val;
			}

			collided = bounced;
			bounced = false;
			bounce_x = false;
			bounce_y = false;

			// Top and bottom are tested even after a side or corner hit, so two walls can act in
			// one call; the return value is true if either pass hit something.
			if (position.y < game.ARENA_TOP + size) {
				//top wall
				bounced = true;
				bounce_y = true;
				bounce_val = game.ARENA_TOP + size + 0.25f;
				collide_normal=Vector2.up;
			} else if (position.y > game.ARENA_BOTTOM - size) {
				//bottom wall
				bounced = true;
				bounce_y = true;
				bounce_val = game.ARENA_BOTTOM - size - 0.25f;
				collide_normal=-Vector2.up;
			}
			if (bounce_y) {
				movement.y *= -1f * Mathf.Max(0, bounce * 2 - 1);
				position.y = bounce_val;
			}

			collided = bounced || collided;

			return collided;
		}

		public bool CollideWithBordersSimple()
		{
			bool collided = false;
			bool bounced = false;
			bool bounce_x = false;
			bool bounce_y = false;
			float bounce_val = 0;

			// Finds contacts and sets collide_normal as CollideWithBorders does, but straight
			// walls leave position and movement unchanged and leave the response to the caller.
			// Corners still move the entity through CollideWithCorner.
			if (position.x < game.ARENA_LEFT + size + game.ARENA_CORNER) {
				if (position.y < game.ARENA_TOP + size + game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_LEFT + size + game.ARENA_CORNER, game.ARENA_TOP + size + game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.y > game.ARENA_BOTTOM - size - game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_LEFT + size + game.ARENA_CORNER, game.ARENA_BOTTOM - size - game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.x < game.ARENA_LEFT + size) {
					//left wall
					bounced = true;
					bounce_x = true;
					bounce_val = game.ARENA_LEFT + size + 0.25f;
					collide_normal=Vector2.right;
				}
			} else if (position.x > game.ARENA_RIGHT - size - game.ARENA_CORNER) {
				if (position.y < game.ARENA_TOP + size + game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_RIGHT - size - game.ARENA_CORNER, game.ARENA_TOP + size + game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.y > game.ARENA_BOTTOM - size - game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_RIGHT - size - game.ARENA_CORNER, game.ARENA_BOTTOM - size - game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.x > game.ARENA_RIGHT - size) {
					//right wall
					bounced = true;
					bounce_x = true;
					bounce_val = game.ARENA_RIGHT - size - 0.25f;
					collide_normal=-Vector2.right;
				}
			}

			collided = bounced;
			bounced = false;
			bounce_x = false;
			bounce_y = false;

			if (position.y < game.ARENA_TOP + size) {
				//top wall
				bounced = true;
				bounce_y = true;
				bounce_val = game.ARENA_TOP + size + 0.25f;
				collide_normal=Vector2.up;
			} else if (position.y > game.ARENA_BOTTOM - size) {
				//bottom wall
				bounced = true;
				bounce_y = true;
				bounce_val = game.ARENA_BOTTOM - size - 0.25f;
				collide_normal=-Vector2.up;
			}

			collided = bounced || collided;

			return collided;
		}

		public bool CollideWithBordersZeroSize()
		{
			bool collided = false;
			bool bounced = false;
			bool bounce_x = false;
			bool bounce_y = false;
			float bounce_val = 0;
			// Treats the entity as a point, leaving size out of every bound, and like the Simple
			// variant leaves straight-wall hits to the caller.
			if (position.x < game.ARENA_LEFT + game.ARENA_CORNER) {
				if (position.y < game.ARENA_TOP + game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_LEFT + game.ARENA_CORNER, game.ARENA_TOP + game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.y > game.ARENA_BOTTOM - game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_LEFT + game.ARENA_CORNER, game.ARENA_BOTTOM - game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.x < game.ARENA_LEFT) {
					//left wall
					bounced = true;
					bounce_x = true;
					bounce_val = game.ARENA_LEFT + 0.25f;
					collide_normal=Vector2.right;
				}
			} else if (position.x > game.ARENA_RIGHT - game.ARENA_CORNER) {
				if (position.y < game.ARENA_TOP + game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_RIGHT - game.ARENA_CORNER, game.ARENA_TOP + game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.y > game.ARENA_BOTTOM - game.ARENA_CORNER) {
					if (CollideWithCorner(game.ARENA_RIGHT - game.ARENA_CORNER, game.ARENA_BOTTOM - game.ARENA_CORNER, game.ARENA_CORNER)) {
						bounced = true;
						//corner bounce
					}
				} else if (position.x > game.ARENA_RIGHT) {
					//right wall
					bounced = true;
					bounce_x = true;
					bounce_val = game.ARENA_RIGHT - 0.25f;
					collide_normal=-Vector2.right;
				}
			}

			collided = bounced;
			bounced = false;
			bounce_x = false;
			bounce_y = false;

			if (position.y < game.ARENA_TOP) {
				//top wall
				bounced = true;
				bounce_y = true;
				bounce_val = game.ARENA_TOP + 0.25f;
				collide_normal=Vector2.up;
			} else if (position.y > game.ARENA_BOTTOM) {
				//bottom wall
				bounced = true;
				bounce_y = true;
				bounce_val = game.ARENA_BOTTOM - 0.25f;
				collide_normal=-Vector2.up;
			}

			collided = bounced || collided;

			return collided;
		}
		
		/// <summary>
		/// x and y give the centre of the corner arc, which lies corner_size in from both walls. A
		/// hit means the entity has moved outside that arc, not inside it.
		/// </summary>
		public bool CollideWithCorner(float x, float y, float corner_size)
		{
			Vector2 corner = Vector2.right*x + Vector2.up*y;

			Vector2 diff = position - corner;
			float d = diff.sqrMagnitude;
			if (d > corner_size * corner_size) {
				diff.Normalize();
				// Puts the entity back onto the arc.
				position = corner + diff * corner_size;
				// Takes the outward part of the velocity from direction and speed, not from
				// movement, so any motion added earlier this frame is not counted.
				float proj = Vector2.Dot(diff, direction);
				// Subtracts 2*bounce times the outward velocity, so with bounce 0.55 an outward
				// speed of 10 turns into 1 inward, the same as a straight wall.
				AddMotionOnce(diff * (speed * -2f * proj * bounce));
				// Points back toward the arc centre, into the arena.
				collide_normal=-diff;
				return true;
			}
			return false;
		}
		
		
	}
}
