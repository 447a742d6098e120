/*
 * Appends textured, tinted quads to a shared batch: each quad takes four consecutive entries in
 * the vertices, colors and UVs arrays, starting at quadIndex*4, and then advances quadIndex. Every
 * method reads its texture rectangle from cur_atlas by tex_index and stamps all corners with the
 * current z_offset, so both must be set before drawing. Corners are always written in the same
 * order (0 bottom-left, 1 top-left, 2 top-right, 3 bottom-right in mesh space), and the input y is
 * negated. The bar methods emit three quads per call, split so that the sprite's middle row or
 * column is stretched while the two ends keep their pixels.
 */
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// Writes one axis-aligned quad centred on position; w and h are half-extents, so the quad
		/// spans 2w by 2h, and a replaces the alpha of c for every corner before any edge fade.
		/// </summary>
		public void DrawQuadUI(Vector2 position, float w, float h, Color c, float a, int tex_index, EdgeFade ef=EdgeFade.NONE)
		{
			// When the batch is full the call writes nothing and leaves quadIndex as it is; no
			// error is raised, so a full buffer shows up only as missing quads.
			if (quadIndex<numTotalQuads)
			{
				// Color is a struct passed by value, so setting its alpha here changes only the
				// local copy, not the caller's colour.
				c.a = a;
				// Four vertices per quad: quad n owns array slots 4n to 4n+3, and every array
				// below is written at those same slots.
				int new_quad_index = quadIndex*4;
			
				// Slots 0 and 1 form the left edge and slots 2 and 3 the right edge; each edge
				// fade and UV column below depends on this split.
				vertices[new_quad_index  ].x = position.x - w;
				vertices[new_quad_index+1].x = position.x - w;
				vertices[new_quad_index+2].x = position.x + w;
				vertices[new_quad_index+3].x = position.x + w;
				
				// Negating position.y means a larger input y gives a lower mesh y. Slots 1 and 2
				// get +h and form the top edge, while slots 0 and 3 form the bottom edge.
				vertices[new_quad_index  ].y = -position.y - h;
				vertices[new_quad_index+1].y = -position.y + h;
				vertices[new_quad_index+2].y = -position.y + h;
				vertices[new_quad_index+3].y = -position.y - h;
				
					vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				// All four corners start with the same colour; the switch below may then clear the
				// alpha of two of them, giving a gradient to fully transparent along that edge.
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				// UP clears the top pair (1, 2), DOWN the bottom pair (0, 3), LEFT the left pair
				// (0, 1) and RIGHT the right pair (2, 3). NONE, or any other value, leaves all
				// four opaque.
				switch(ef)
				{
					case EdgeFade.UP: colors[new_quad_index+1].a = 0; colors[new_quad_index+2].a = 0; break;
					case EdgeFade.DOWN: colors[new_quad_index  ].a = 0; colors[new_quad_index+3].a = 0; break;
					case EdgeFade.LEFT: colors[new_quad_index  ].a = 0; colors[new_quad_index+1].a = 0; break;
					case EdgeFade.RIGHT: colors[new_quad_index+2].a = 0; colors[new_quad_index+3].a = 0; break;
				}
				
				// The left corners take the atlas rectangle's left_top.x and the right corners its
				// right_bottom.x, so the sprite's full width is sampled.
				UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;
				
				// Top corners (1, 2) sample left_top.y and bottom corners (0, 3) sample
				// right_bottom.y, matching the vertex layout so the sprite appears with its top at
				// the top edge.
				UVs[new_quad_index+2].y = cur_atlas.left_top[tex_index].y;
				UVs[new_quad_index+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index  ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index+1].y = cur_atlas.left_top[tex_index].y;

				// The counter moves only after all three arrays are filled, so the next draw call
				// writes into the following four slots.
				quadIndex++;
			}
		}
		
		/// <summary>
		/// Same geometry, colour and fade as DrawQuadUI, but the V range is pulled inward from both
		/// ends, so only a vertical band of the sprite is sampled. The amount cut is a fraction mid
		/// of the sprite's pixel height.
		/// </summary>
		public void DrawQuadUIMidY(Vector2 position, float w, float h, Color c, float a, int tex_index, float mid=0.1f, EdgeFade ef=EdgeFade.NONE)
		{
			if (quadIndex<numTotalQuads)
			{
				c.a = a;
				int new_quad_index = quadIndex*4;
			
				vertices[new_quad_index  ].x = position.x - w;
				vertices[new_quad_index+1].x = position.x - w;
				vertices[new_quad_index+2].x = position.x + w;
				vertices[new_quad_index+3].x = position.x + w;
				
				vertices[new_quad_index  ].y = -position.y - h;
				vertices[new_quad_index+1].y = -position.y + h;
				vertices[new_quad_index+2].y = -position.y + h;
				vertices[new_quad_index+3].y = -position.y - h;
				
				vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				switch(ef)
				{
					case EdgeFade.UP: colors[new_quad_index+1].a = 0; colors[new_quad_index+2].a = 0; break;
					case EdgeFade.DOWN: colors[new_quad_index  ].a = 0; colors[new_quad_index+3].a = 0; break;
					case EdgeFade.LEFT: colors[new_quad_index  ].a = 0; colors[new_quad_index+1].a = 0; break;
					case EdgeFade.RIGHT: colors[new_quad_index+2].a = 0; colors[new_quad_index+3].a = 0; break;
				}
				
				UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;
				
				// The inset is converted from pixels to UV units by dividing by the atlas height.
				// For example, sprite_size.y 64, mid 0.1 and height 512 give 64*0.1/512 = 0.0125.
				// That amount is subtracted from the top rows (1, 2) and added to the bottom rows
				// (0, 3).
				UVs[new_quad_index+2].y = cur_atlas.left_top[tex_index].y  - cur_atlas.sprite_size[tex_index].y*mid/cur_atlas.height;
				UVs[new_quad_index+3].y = cur_atlas.right_bottom[tex_index].y  + cur_atlas.sprite_size[tex_index].y*mid/cur_atlas.height;
				UVs[new_quad_index  ].y = cur_atlas.right_bottom[tex_index].y  + cur_atlas.sprite_size[tex_index].y*mid/cur_atlas.height;
				UVs[new_quad_index+1].y = cur_atlas.left_top[tex_index].y  - cur_atlas.sprite_size[tex_index].y*mid/cur_atlas.height;
			
				quadIndex++;
			}
		}
		
		/// <summary>
		/// Like DrawQuadUI, but the four corner offsets are rotated about position before being
		/// added, so the quad turns in place while the UVs and fades stay attached to its corners.
		/// </summary>
		public void DrawQuadUIRotated(Vector2 position, float w, float h, float rotation, Color c, float a, int tex_index, EdgeFade ef=EdgeFade.NONE)
		{
			if (quadIndex<numTotalQuads)
			{
				
				// Mathf.Sin and Mathf.Cos take radians, so rotation must be given in radians, not
				// degrees.
				float sin_theta = Mathf.Sin(rotation);
                float cos_theta = Mathf.Cos(rotation);

				c.a = a;
				int new_quad_index = quadIndex*4;
			
				// Trace with rotation π/2, w 1, h 0.5 at the origin: slot 0 moves from (-1, -0.5)
				// to (-0.5, 1). That is a clockwise quarter-turn in mesh space, so positive angles
				// turn the quad clockwise there.
				vertices[new_quad_index  ].x = position.x - cos_theta*w-sin_theta*h;
				vertices[new_quad_index+1].x = position.x - cos_theta*w+sin_theta*h;
				vertices[new_quad_index+2].x = position.x + cos_theta*w+sin_theta*h;
				vertices[new_quad_index+3].x = position.x + cos_theta*w-sin_theta*h;
				
				vertices[new_quad_index  ].y = -position.y - cos_theta*h+sin_theta*w;
				vertices[new_quad_index+1].y = -position.y + cos_theta*h+sin_theta*w;
				vertices[new_quad_index+2].y = -position.y + cos_theta*h-sin_theta*w;
				vertices[new_quad_index+3].y = -position.y - cos_theta*h-sin_theta*w;
				
					vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				switch(ef)
				{
					case EdgeFade.UP: colors[new_quad_index+1].a = 0; colors[new_quad_index+2].a = 0; break;
					case EdgeFade.DOWN: colors[new_quad_index  ].a = 0; colors[new_quad_index+3].a = 0; break;
					case EdgeFade.LEFT: colors[new_quad_index  ].a = 0; colors[new_quad_index+1].a = 0; break;
					case EdgeFade.RIGHT: colors[new_quad_index+2].a = 0; colors[new_quad_index+3].a = 0; break;
				}
				
				UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[new_quad_index+2].y = cur_atlas.left_top[tex_index].y;
				UVs[new_quad_index+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index  ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index+1].y = cur_atlas.left_top[tex_index].y;

				quadIndex++;
			}
		}
		
		
		/// <summary>
		/// Draws a vertical bar as three stacked quads: a bottom cap of height scale.y, a body of
		/// length height and a top cap of height scale.y. The result spans height + 2*scale.y from
		/// the bottom of the bottom cap to the top of the top cap, and scale.x is the half-width.
		/// </summary>
		public void DrawBarVertical(Vector2 position, Vector2 scale, float height, Color c, int tex_index)
		{
			// Three quads are written, at quadIndex, quadIndex+1 and quadIndex+2, so the last one
			// must still be below numTotalQuads. If fewer than three slots remain, nothing is
			// drawn at all.
			if (quadIndex<numTotalQuads-2)
			{
				int new_quad_index = quadIndex*4;
			
				vertices[new_quad_index  ].x = position.x - scale.x;
				vertices[new_quad_index+1].x = position.x - scale.x;
				vertices[new_quad_index+2].x = position.x + scale.x;
				vertices[new_quad_index+3].x = position.x + scale.x;
				
				// Bottom cap: it runs from scale.y below -position.y up to -position.y. Example:
				// with position.y 10, scale.y 4 and height 20, the three quads cover mesh y
				// -14..-10, -10..10 and 10..14.
				vertices[new_quad_index  ].y = -position.y - scale.y;
				vertices[new_quad_index+1].y = -position.y;
				vertices[new_quad_index+2].y = -position.y;
				vertices[new_quad_index+3].y = -position.y - scale.y;
				
					vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;
				
				// The cap samples the bottom half of the sprite, from right_bottom.y up to the
				// midpoint of the two V edges.
				UVs[new_quad_index+2].y = (cur_atlas.left_top[tex_index].y+cur_atlas.right_bottom[tex_index].y)*0.5f;
				UVs[new_quad_index+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index  ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index+1].y = UVs[new_quad_index+2].y;
				
				
				quadIndex++;
				
				
				// Body quad: it starts where the bottom cap ends and extends height upward in mesh
				// space, so height 0 leaves a zero-height body with the caps touching.
				new_quad_index = quadIndex*4;
			
				vertices[new_quad_index  ].x = position.x - scale.x;
				vertices[new_quad_index+1].x = position.x - scale.x;
				vertices[new_quad_index+2].x = position.x + scale.x;
				vertices[new_quad_index+3].x = position.x + scale.x;
				
				vertices[new_quad_index  ].y = -position.y;
				vertices[new_quad_index+1].y = -position.y+height;
				vertices[new_quad_index+2].y = -position.y+height;
				vertices[new_quad_index+3].y = -position.y;
				
					vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;
				
				
				// All four corners share the midpoint V, so the body stretches one row of texels
				// over its whole length and the bar can grow without distorting the caps.
				UVs[new_quad_index+2].y = (cur_atlas.left_top[tex_index].y+cur_atlas.right_bottom[tex_index].y)*0.5f;
				UVs[new_quad_index+3].y = UVs[new_quad_index+2].y;
				UVs[new_quad_index  ].y = UVs[new_quad_index+2].y;
				UVs[new_quad_index+1].y = UVs[new_quad_index+2].y;


				quadIndex++;
				
				// Top cap, placed directly above the body so the three pieces meet without gaps.
				new_quad_index = quadIndex*4;
			
				vertices[new_quad_index  ].x = position.x - scale.x;
				vertices[new_quad_index+1].x = position.x - scale.x;
				vertices[new_quad_index+2].x = position.x + scale.x;
				vertices[new_quad_index+3].x = position.x + scale.x;
				
				vertices[new_quad_index  ].y = -position.y + height;
				vertices[new_quad_index+1].y = -position.y + height + scale.y;
				vertices[new_quad_index+2].y = -position.y + height + scale.y;
				vertices[new_quad_index+3].y = -position.y + height;
				
					vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;
				
				// The top cap samples from the midpoint up to left_top.y, the upper half of the
				// sprite, mirroring the bottom cap's lower half.
				UVs[new_quad_index+2].y = cur_atlas.left_top[tex_index].y;
				UVs[new_quad_index+3].y = (cur_atlas.left_top[tex_index].y+cur_atlas.right_bottom[tex_index].y)*0.5f;
				UVs[new_quad_index  ].y = UVs[new_quad_index+3].y;
				UVs[new_quad_index+1].y = cur_atlas.left_top[tex_index].y;
				
				quadIndex++;
			}
		}
		
		
		
		
		
		
		
		/// <summary>
		/// Rotated quad with half-extents in scale whose alpha comes straight from c. One edge
		/// chosen by dir is faded to zero alpha before rotation, so the fade turns with the quad.
		/// </summary>
		public void DrawQuadRotatedFaded(Vector2 position, Vector2 scale, float rotation, Color c, int tex_index, int dir)
		{
			if (quadIndex<numTotalQuads)
			{
				
				float sin_theta = Mathf.Sin(rotation);
                float cos_theta = Mathf.Cos(rotation);

				int new_quad_index = quadIndex*4;
			
				vertices[new_quad_index  ].x = position.x -cos_theta*scale.x-sin_theta*scale.y;
				vertices[new_quad_index+1].x = position.x -cos_theta*scale.x+sin_theta*scale.y;
				vertices[new_quad_index+2].x = position.x +cos_theta*scale.x+sin_theta*scale.y;
				vertices[new_quad_index+3].x = position.x +cos_theta*scale.x-sin_theta*scale.y;
				
				vertices[new_quad_index  ].y = -position.y -cos_theta*scale.y+sin_theta*scale.x;
				vertices[new_quad_index+1].y = -position.y +cos_theta*scale.y+sin_theta*scale.x;
				vertices[new_quad_index+2].y = -position.y +cos_theta*scale.y-sin_theta*scale.x;
				vertices[new_quad_index+3].y = -position.y -cos_theta*scale.y-sin_theta*scale.x;

				
				vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;

				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				// dir 0 fades the left pair (0, 1), 1 the top (1, 2), 2 the right (2, 3) and 3 the
				// bottom (3, 0); any other value fades nothing. This numbering is separate from
				// EdgeFade and does not follow its order.
				switch(dir)
				{
					case 0: colors[new_quad_index].a = colors[new_quad_index+1].a = 0; break;
					case 1: colors[new_quad_index+1].a = colors[new_quad_index+2].a = 0; break;
					case 2: colors[new_quad_index+2].a = colors[new_quad_index+3].a = 0; break;
					case 3: colors[new_quad_index+3].a = colors[new_quad_index].a = 0; break;
				}
				
				UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[new_quad_index+2].y = cur_atlas.left_top[tex_index].y;
				UVs[new_quad_index+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index  ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index+1].y = cur_atlas.left_top[tex_index].y;

				quadIndex++;
			}
		}
		
		
		
		/// <summary>
		/// Axis-aligned quad with half-extents in scale; flip chooses whether the sprite is sampled
		/// upright or upside down.
		/// </summary>
		public void DrawQuadFlip(Vector2 position, Vector2 scale, Color c, int tex_index, bool flip)
		{
			if (quadIndex<numTotalQuads)
			{
				int new_quad_index = quadIndex*4;
			
				vertices[new_quad_index  ].x = position.x - scale.x;
				vertices[new_quad_index+1].x = position.x - scale.x;
				vertices[new_quad_index+2].x = position.x + scale.x;
				vertices[new_quad_index+3].x = position.x + scale.x;
				
				vertices[new_quad_index  ].y = -position.y - scale.y;
				vertices[new_quad_index+1].y = -position.y + scale.y;
				vertices[new_quad_index+2].y = -position.y + scale.y;
				vertices[new_quad_index+3].y = -position.y - scale.y;
				
				vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				// U coordinates come out the same whichever way flip is set; only the V assignment
				// below depends on it.
				if(!flip)
				{
					UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;
				}
				else
				{
					UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;
				}
				
				// Unflipped, the top corners (1, 2) sample left_top.y as in the other methods.
				if(!flip)
				{
					UVs[new_quad_index+2].y = cur_atlas.left_top[tex_index].y;
					UVs[new_quad_index+3].y = cur_atlas.right_bottom[tex_index].y;
					UVs[new_quad_index  ].y = cur_atlas.right_bottom[tex_index].y;
					UVs[new_quad_index+1].y = cur_atlas.left_top[tex_index].y;
				}
				else
				{
					// Flipped, the bottom corners (0, 3) take left_top.y and the top corners take
					// right_bottom.y, mirroring the sprite vertically.
					UVs[new_quad_index  ].y = cur_atlas.left_top[tex_index].y;
					UVs[new_quad_index+1].y = cur_atlas.right_bottom[tex_index].y;
					UVs[new_quad_index+2].y = cur_atlas.right_bottom[tex_index].y;
					UVs[new_quad_index+3].y = cur_atlas.left_top[tex_index].y;
				}

				quadIndex++;
			}
		}
		
		
		
		
		
		/// <summary>
		/// Draws the quad at a fraction partial of its full height, centred on position, and
		/// samples the same central fraction of the sprite's V range, so the visible part keeps its
		/// pixel scale instead of being squashed.
		/// </summary>
		public void DrawQuadPartial(Vector2 position, Vector2 scale, Color c, float partial, int tex_index, bool flip)
		{
			if (quadIndex<numTotalQuads)
			{
				int new_quad_index = quadIndex*4;
			
				vertices[new_quad_index  ].x = position.x - scale.x;
				vertices[new_quad_index+1].x = position.x - scale.x;
				vertices[new_quad_index+2].x = position.x + scale.x;
				vertices[new_quad_index+3].x = position.x + scale.x;
				
				// Height shrinks symmetrically about position: partial 1 gives the full 2*scale.y,
				// partial 0.5 gives half of it, and partial 0 gives a flat quad.
				vertices[new_quad_index  ].y = -position.y - scale.y*partial;
				vertices[new_quad_index+1].y = -position.y + scale.y*partial;
				vertices[new_quad_index+2].y = -position.y + scale.y*partial;
				vertices[new_quad_index+3].y = -position.y - scale.y*partial;
				
				vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				// Both blends use weights placed symmetrically about 0.5: partial 1 gives 0 and 1,
				// while partial 0 gives 0.5 for both, so tl and tr are then computed from
				// identical arguments.
				float tl = RGlobal.WeightedAverage(cur_atlas.left_top[tex_index].y, cur_atlas.right_bottom[tex_index].y, 0.5f-partial*0.5f);
				float tr = RGlobal.WeightedAverage(cur_atlas.left_top[tex_index].y, cur_atlas.right_bottom[tex_index].y, 0.5f+partial*0.5f);
				
				// Unflipped, the top corners (1, 2) take tl and the bottom corners take tr; the
				// flipped branch swaps these pairs to mirror the visible band vertically.
				if(!flip)
				{
					UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;

					UVs[new_quad_index+2].y = tl;
					UVs[new_quad_index+3].y = tr;
					UVs[new_quad_index  ].y = tr;
					UVs[new_quad_index+1].y = tl;
				}
				else
				{
					UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;

					UVs[new_quad_index  ].y = tl;
					UVs[new_quad_index+1].y = tr;
					UVs[new_quad_index+2].y = tr;
					UVs[new_quad_index+3].y = tl;
				}

				quadIndex++;
			}
		}
		
		
		/// <summary>
		/// Combines DrawQuadPartial with rotation: the quad is shortened and its V band narrowed by
		/// partial, then its corners are rotated about position the same way as in
		/// DrawQuadUIRotated.
		/// </summary>
		public void DrawQuadPartialRotated(Vector2 position, Vector2 scale, float rotation, Color c, float partial, int tex_index, bool flip)
		{
			if (quadIndex<numTotalQuads)
			{
				float sin_theta = Mathf.Sin(rotation);
                float cos_theta = Mathf.Cos(rotation);

				int new_quad_index = quadIndex*4;
			
				// Only the y half-extent is multiplied by partial, before the rotation terms, so
				// the quad shortens along its own axis rather than along screen y.
				vertices[new_quad_index  ].x = position.x -cos_theta*scale.x-sin_theta*scale.y*partial;
				vertices[new_quad_index+1].x = position.x -cos_theta*scale.x+sin_theta*scale.y*partial;
				vertices[new_quad_index+2].x = position.x +cos_theta*scale.x+sin_theta*scale.y*partial;
				vertices[new_quad_index+3].x = position.x +cos_theta*scale.x-sin_theta*scale.y*partial;
				
				vertices[new_quad_index  ].y = -position.y -cos_theta*scale.y*partial+sin_theta*scale.x;
				vertices[new_quad_index+1].y = -position.y +cos_theta*scale.y*partial+sin_theta*scale.x;
				vertices[new_quad_index+2].y = -position.y +cos_theta*scale.y*partial-sin_theta*scale.x;
				vertices[new_quad_index+3].y = -position.y -cos_theta*scale.y*partial-sin_theta*scale.x;

				vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;

				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				
				float tl = RGlobal.WeightedAverage(cur_atlas.left_top[tex_index].y, cur_atlas.right_bottom[tex_index].y, 0.5f-partial*0.5f);
				float tr = RGlobal.WeightedAverage(cur_atlas.left_top[tex_index].y, cur_atlas.right_bottom[tex_index].y, 0.5f+partial*0.5f);
				
				if(!flip)
				{
					UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;

					UVs[new_quad_index+2].y = tl;
					UVs[new_quad_index+3].y = tr;
					UVs[new_quad_index  ].y = tr;
					UVs[new_quad_index+1].y = tl;
				}
				else
				{
					UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
					UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;

					UVs[new_quad_index  ].y = tl;
					UVs[new_quad_index+1].y = tr;
					UVs[new_quad_index+2].y = tr;
					UVs[new_quad_index+3].y = tl;
				}

				quadIndex++;
			}
		}
		
		
		/// <summary>
		/// Draws a horizontal bar as three quads (left cap, stretched middle, right cap) centred on
		/// position. w, h and middle are given in units of the sprite's pixel size rather than in
		/// pixels.
		/// </summary>
		public void DrawSpriteBarHorizontal(Vector2 position, float w, float h, float middle, Color c, int tex_index)
		{
			// w and h become half-extents in pixels, and middle becomes a full width in pixels.
			// Example: a 32×16 sprite with w 1, h 1 and middle 3 gives w 16, h 8 and middle 96.
			// The atlas is read here even when the batch is full.
			w*= cur_atlas.sprite_size[tex_index].x*0.5f;
			h*= cur_atlas.sprite_size[tex_index].y*0.5f;
			middle*= cur_atlas.sprite_size[tex_index].x;
			
			// Shifting left by half the middle width centres the bar on the original x. With x 100
			// and middle 96, x becomes 52, the pieces span 36..52, 52..148 and 148..164, and the
			// total 128 = middle + 2w is centred at 100.
			position.x = position.x-middle*0.5f;
			// Three quads are written, so at least three free slots are needed; otherwise the
			// whole bar is skipped.
			if (quadIndex<numTotalQuads-2)
			{
				int new_quad_index = quadIndex*4;
			
				// Left cap: it is w wide and ends at the shifted x, where the middle section
				// begins.
				vertices[new_quad_index  ].x = position.x - w;
				vertices[new_quad_index+1].x = position.x - w;
				vertices[new_quad_index+2].x = position.x;
				vertices[new_quad_index+3].x = position.x;
				
				vertices[new_quad_index  ].y = -position.y - h;
				vertices[new_quad_index+1].y = -position.y + h;
				vertices[new_quad_index+2].y = -position.y + h;
				vertices[new_quad_index+3].y = -position.y - h;
				
					vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				UVs[new_quad_index  ].x = cur_atlas.left_top[tex_index].x;
				UVs[new_quad_index+1].x = cur_atlas.left_top[tex_index].x;
				// The cap's right edge samples the horizontal midpoint of the sprite, so it shows
				// only the sprite's left half.
				UVs[new_quad_index+3].x = UVs[new_quad_index+2].x = (cur_atlas.left_top[tex_index].x+cur_atlas.right_bottom[tex_index].x)*0.5f;
				
				UVs[new_quad_index+2].y = cur_atlas.left_top[tex_index].y;
				UVs[new_quad_index+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index  ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index+1].y = cur_atlas.left_top[tex_index].y;
				
				
				quadIndex++;
				
				
				new_quad_index = quadIndex*4;
			
				// Middle section: it runs from x to x+middle, so middle 0 gives a zero-width
				// section with the two caps touching.
				vertices[new_quad_index  ].x = position.x;
				vertices[new_quad_index+1].x = position.x;
				vertices[new_quad_index+2].x = position.x+middle;
				vertices[new_quad_index+3].x = position.x+middle;
				
				vertices[new_quad_index  ].y = -position.y - h;
				vertices[new_quad_index+1].y = -position.y + h;
				vertices[new_quad_index+2].y = -position.y + h;
				vertices[new_quad_index+3].y = -position.y - h;
				
					vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				// All four corners share the sprite's centre column, so one column of texels is
				// stretched across the whole middle width.
				UVs[new_quad_index+3].x = UVs[new_quad_index+2].x = UVs[new_quad_index+1].x = UVs[new_quad_index  ].x = (cur_atlas.left_top[tex_index].x+cur_atlas.right_bottom[tex_index].x)*0.5f;
				
				UVs[new_quad_index+2].y = cur_atlas.left_top[tex_index].y;
				UVs[new_quad_index+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index  ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index+1].y = cur_atlas.left_top[tex_index].y;


				quadIndex++;
				
				new_quad_index = quadIndex*4;
			
				// Right cap: it starts where the middle ends and extends w further, matching the
				// left cap's width.
				vertices[new_quad_index  ].x = position.x+middle;
				vertices[new_quad_index+1].x = position.x+middle;
				vertices[new_quad_index+2].x = position.x+middle+w;
				vertices[new_quad_index+3].x = position.x+middle+w;
				
				vertices[new_quad_index  ].y = -position.y - h;
				vertices[new_quad_index+1].y = -position.y + h;
				vertices[new_quad_index+2].y = -position.y + h;
				vertices[new_quad_index+3].y = -position.y - h;
				
					vertices[new_quad_index].z = vertices[new_quad_index+1].z = vertices[new_quad_index+2].z = vertices[new_quad_index+3].z = z_offset;
				
				colors[new_quad_index] = colors[new_quad_index+1] = colors[new_quad_index+2] = colors[new_quad_index+3] = c;
				
				// The left corners start at the sprite's horizontal midpoint and the right corners
				// reach right_bottom.x, so this cap shows the sprite's right half.
				UVs[new_quad_index  ].x = UVs[new_quad_index+1].x = (cur_atlas.left_top[tex_index].x+cur_atlas.right_bottom[tex_index].x)*0.5f;
				UVs[new_quad_index+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[new_quad_index+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[new_quad_index+2].y = cur_atlas.left_top[tex_index].y;
				UVs[new_quad_index+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index  ].y = cur_atlas.right_bottom[tex_index].y;
				UVs[new_quad_index+1].y = cur_atlas.left_top[tex_index].y;
				
				quadIndex++;
			}
		}
	}
}
