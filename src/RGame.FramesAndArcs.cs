/*
 * Appends textured, colored quads to the shared vertices, colors and UVs arrays, using four
 * consecutive slots per quad from quadIndex*4, then advances quadIndex so later calls append after
 * them. Each method first checks that enough quads remain below numTotalQuads and otherwise draws
 * nothing. Each method reads its texture rectangle from cur_atlas.left_top and right_bottom at
 * tex_index and gives every vertex z_offset and one color. Input y is negated, so callers pass y
 * growing downward while stored geometry has y growing upward. The shapes are a nine-slice frame,
 * a partial ring, a rectangular outline and a full ring.
 */
using UnityEngine;

namespace Ralvelia {	
	public partial class RGame {
		
	/// <summary>
	/// Builds a nine-slice frame of nine quads, written row by row as top, middle and bottom: a
	/// middle_w by middle_h center, edges h tall or w wide, and w by h corners. The atlas tile is
	/// split at its UV midpoint, so each corner shows one quadrant of the tile, while edges and
	/// center sample only the midpoint column or row and stretch it.
	/// </summary>
	public void DrawFrameFullCenter (Vector2 position, float w, float h, float middle_w, float middle_h, Color c, int tex_index) {
		// Moves position from the frame center to the top-left of the center piece. Example:
		// center (100,50), middle_w 40, middle_h 20, w 8, h 8 gives x 80, so the columns span
		// 72–80, 80–120 and 120–128, and after negation the rows span -40..-32, -60..-40 and
		// -68..-60.
		position.x = position.x - middle_w*0.5f;
		position.y = position.y - middle_h*0.5f;
			
		// All nine quads are needed; when fewer slots are free, the whole frame is skipped rather
		// than drawn in part.
		if ( quadIndex<(numTotalQuads-9)) {
			int si = quadIndex*4;
				
			// topleft
			vertices[si+0].x = position.x - w;
			vertices[si+1].x = position.x - w;
			vertices[si+2].x = position.x;
			vertices[si+3].x = position.x;			
			// In every quad here, vertex 0 is bottom-left, 1 top-left, 2 top-right and 3
			// bottom-right in stored y-up space, so all nine share one winding.
			vertices[si+0].y = -position.y;
			vertices[si+1].y = -position.y + h;
			vertices[si+2].y = -position.y + h;
			vertices[si+3].y = -position.y;
				
			vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
			
			colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				
			// Left half of the tile horizontally and the upper half vertically: the top vertices 1
			// and 2 take left_top.y, the lower ones the v midpoint.
			UVs[si + 0].x = UVs[si + 1].x = cur_atlas.left_top[tex_index].x;
			UVs[si + 3].x = UVs[si + 2].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f; 
			UVs[si + 0].y = UVs[si + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
			UVs[si + 1].y = UVs[si + 2].y = cur_atlas.left_top[tex_index].y;

			quadIndex++;
				
			// topmid
			si = quadIndex*4;
				
			vertices[si+0].x = position.x;
			vertices[si+1].x = position.x;
			vertices[si+2].x = position.x + middle_w;
			vertices[si+3].x = position.x + middle_w;			
			vertices[si+0].y = -position.y;
			vertices[si+1].y = -position.y + h;
			vertices[si+2].y = -position.y + h;
			vertices[si+3].y = -position.y;
				
			vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				
			colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				
			// All four u values are the midpoint, so the top edge repeats one texel column across
			// middle_w, however wide it is.
			UVs[si + 3].x = UVs[si + 2].x = 
			UVs[si + 1].x =	UVs[si + 0].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
			UVs[si + 0].y = UVs[si + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
			UVs[si + 1].y = UVs[si + 2].y = cur_atlas.left_top[tex_index].y;

			quadIndex++;
				
			// topright
			si = quadIndex*4;
				
			vertices[si+0].x = position.x + middle_w;
			vertices[si+1].x = position.x + middle_w;
			vertices[si+2].x = position.x + middle_w+w;
			vertices[si+3].x = position.x + middle_w+w;			
			vertices[si+0].y = -position.y;
			vertices[si+1].y = -position.y + h;
			vertices[si+2].y = -position.y + h;
			vertices[si+3].y = -position.y;
				
			vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				
			colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				
			UVs[si + 2].x = UVs[si + 3].x = cur_atlas.right_bottom[tex_index].x;			
			UVs[si + 0].x = UVs[si + 1].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;			
			UVs[si + 0].y = UVs[si + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
			UVs[si + 1].y = UVs[si + 2].y = cur_atlas.left_top[tex_index].y;
				
			quadIndex++;
				
				
			// middlespacer
			// midleft
			si = quadIndex*4;
				
			vertices[si+0].x = position.x - w;
			vertices[si+1].x = position.x - w;
			vertices[si+2].x = position.x;
			vertices[si+3].x = position.x;			
			vertices[si+0].y = -position.y - middle_h;
			vertices[si+1].y = -position.y;
			vertices[si+2].y = -position.y;
			vertices[si+3].y = -position.y - middle_h;
				
			vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				
			colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				
			UVs[si + 0].x = UVs[si + 1].x = cur_atlas.left_top[tex_index].x;
			UVs[si + 2].x = UVs[si + 3].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;			
			// The middle row uses the v midpoint on every vertex, stretching one texel row over
			// middle_h.
			UVs[si + 0].y = UVs[si + 1].y = UVs[si + 2].y = UVs[si + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;

			quadIndex++;
				
			// midmid
			si = quadIndex*4;
				
			vertices[si+0].x = position.x;
			vertices[si+1].x = position.x;
			vertices[si+2].x = position.x + middle_w;
			vertices[si+3].x = position.x + middle_w;			
			vertices[si+0].y = -position.y - middle_h;
			vertices[si+1].y = -position.y;
			vertices[si+2].y = -position.y;
			vertices[si+3].y = -position.y - middle_h;
				
			vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				
			colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				
			// The center samples only the single midpoint texel of the tile.
			UVs[si + 2].x = UVs[si + 3].x = UVs[si + 1].x =	UVs[si + 0].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
			UVs[si + 0].y = UVs[si + 3].y = UVs[si + 1].y =	UVs[si + 2].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;

			quadIndex++;
				
			// midright
			si = quadIndex*4;
				
			vertices[si+0].x = position.x + middle_w;
			vertices[si+1].x = position.x + middle_w;
			vertices[si+2].x = position.x + middle_w+w;
			vertices[si+3].x = position.x + middle_w+w;			
			vertices[si+0].y = -position.y - middle_h;
			vertices[si+1].y = -position.y;
			vertices[si+2].y = -position.y;
			vertices[si+3].y = -position.y - middle_h;
				
			vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				
			colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				
			UVs[si + 2].x = UVs[si + 3].x = cur_atlas.right_bottom[tex_index].x;			
			UVs[si + 0].x = UVs[si + 1].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;			
			UVs[si + 0].y = UVs[si + 1].y = UVs[si + 2].y = UVs[si + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				
			quadIndex++;
				
			// bottomspacer			
			// bottomleft
			si = quadIndex*4;
				
			vertices[si+0].x = position.x - w;
			vertices[si+1].x = position.x - w;
			vertices[si+2].x = position.x;
			vertices[si+3].x = position.x;			
			vertices[si+0].y = -position.y - middle_h -h;
			vertices[si+1].y = -position.y - middle_h;
			vertices[si+2].y = -position.y - middle_h;
			vertices[si+3].y = -position.y - middle_h -h;
				
			vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				
			colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				
			UVs[si + 0].x = UVs[si + 1].x = cur_atlas.left_top[tex_index].x;
			UVs[si + 3].x = UVs[si + 2].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;			
			// The bottom row mirrors the top: the upper vertices take the v midpoint and the lower
			// ones right_bottom.y.
			UVs[si + 1].y = UVs[si + 2].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
			UVs[si + 0].y = UVs[si + 3].y = cur_atlas.right_bottom[tex_index].y;
				
			quadIndex++;
				
			// bottommid
			si = quadIndex*4;
				
			vertices[si+0].x = position.x;
			vertices[si+1].x = position.x;
			vertices[si+2].x = position.x + middle_w;
			vertices[si+3].x = position.x + middle_w;			
			vertices[si+0].y = -position.y - middle_h - h;
			vertices[si+1].y = -position.y - middle_h;
			vertices[si+2].y = -position.y - middle_h;
			vertices[si+3].y = -position.y - middle_h - h;
				
			vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				
			colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
			UVs[si + 0].x = UVs[si + 3].x = UVs[si + 2].x = 
			UVs[si + 1].x =	(cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
			UVs[si + 1].y = UVs[si + 2].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
			UVs[si + 0].y = UVs[si + 3].y = cur_atlas.right_bottom[tex_index].y;
				
			quadIndex++;
				
			// bottomright
			si = quadIndex*4;
				
			vertices[si+0].x = position.x + middle_w;
			vertices[si+1].x = position.x + middle_w;
			vertices[si+2].x = position.x + middle_w + w;
			vertices[si+3].x = position.x + middle_w + w;			
			vertices[si+0].y = -position.y - middle_h - h;
			vertices[si+1].y = -position.y - middle_h;
			vertices[si+2].y = -position.y - middle_h;
			vertices[si+3].y = -position.y - middle_h - h;
				
			vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				
			colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				
			UVs[si + 2].x = UVs[si + 3].x = cur_atlas.right_bottom[tex_index].x;
			UVs[si + 0].x = UVs[si + 1].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
			UVs[si + 1].y = UVs[si + 2].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
			UVs[si + 0].y = UVs[si + 3].y = cur_atlas.right_bottom[tex_index].y;
				
			quadIndex++;							
			
			}
		}
        
		/// <summary>
		/// Builds a band between radius-thickness and radius+thickness, so thickness is half the
		/// band width. The band runs from angle a1 to a2 in radians and is cut into quads of
		/// ARC_SEGMENT radians, with the last quad shortened to end exactly at a2. x uses sin and y
		/// uses cos, so angle 0 points up in stored space and growing angles turn toward +x.
		/// </summary>
		public void DrawArc (Vector2 position, float radius, float a1, float a2, float thickness, Color c, int tex_index) {
		int n;
		float a, b;
		float vr_i;
		float vr_o;
		float s1, c1, s2, c2;
		
		bool done=false;
		n = 0;
		vr_i = radius-thickness;
		vr_o = radius+thickness;

		// b holds the end angle of the previous segment; its sine and cosine carry into s1 and c1,
		// so neighbouring quads share edge positions exactly and each angle is evaluated once.
		b = a1;
		s2 = Mathf.Sin(b);
		c2 = Mathf.Cos(b);
		// The room check runs once, before any segment, against a fixed margin of 20 quads.
		if (quadIndex>=(numTotalQuads-20))
			return;
		// The do-while emits at least one quad: if a2 is no more than a1+ARC_SEGMENT, the first
		// step clamps b to a2 and stops. With a step of 0.25, a span from 0 to 0.6 yields 0–0.25,
		// 0.25–0.5 and 0.5–0.6.
		do {
			
			a = b;
			b = a + ARC_SEGMENT;
			if (b >= a2) {
				b = a2;
				done = true;
			}			
			s1 = s2;
			c1 = c2;
			s2 = Mathf.Sin(b);
			c2 = Mathf.Cos(b);
			
			n = quadIndex*4;
			
			// Vertices 3 (outer) and 2 (inner) lie on the start angle; 1 (inner) and 0 (outer) lie
			// on the end angle.
			vertices[n+3].x = position.x + s1 * vr_o;
			vertices[n+3].y = -position.y + c1 * vr_o;
			vertices[n+2].x = position.x + s1 * vr_i;
			vertices[n+2].y = -position.y + c1 * vr_i;
			vertices[n+1].x = position.x + s2 * vr_i;
			vertices[n+1].y = -position.y + c2 * vr_i;
			vertices[n+0].x = position.x + s2 * vr_o;
			vertices[n+0].y = -position.y + c2 * vr_o;			

			vertices[n+0].z = vertices[n+1].z = vertices[n+2].z = vertices[n+3].z  = z_offset;
			
			
			colors[n+0] = colors[n+1] = colors[n+2] = colors[n+3] = c;

			// Each segment shows the whole tile: u runs from right_bottom.x at the start angle to
			// left_top.x at the end, and v from left_top.y on the inner edge to right_bottom.y on
			// the outer edge.
			UVs[n + 0].x = cur_atlas.left_top[tex_index].x;						
			UVs[n + 1].x = cur_atlas.left_top[tex_index].x;
			UVs[n + 2].x = cur_atlas.right_bottom[tex_index].x;
			UVs[n + 3].x = cur_atlas.right_bottom[tex_index].x;
			UVs[n + 2].y = cur_atlas.left_top[tex_index].y;
			UVs[n + 3].y = cur_atlas.right_bottom[tex_index].y;
			UVs[n + 0].y = cur_atlas.right_bottom[tex_index].y;			
			UVs[n + 1].y= cur_atlas.left_top[tex_index].y;		
			quadIndex++;			
		} while( !done );
			
		
		}
							
		/// <summary>
		/// Outlines a rectangle centered at position with half-extents w and h and thickness
		/// measured inward, as four trapezoids whose slanted ends meet at the corners. The alpha of
		/// c is replaced by a. Nothing is drawn when thickness is 0.001 or less or when fewer than
		/// five quad slots remain.
		/// </summary>
		public void DrawRingBox (Vector2 position, float w, float h, float thickness, Color c, float a, int tex_index) {			
		c.a = a;
		if ( quadIndex<(numTotalQuads-4) && thickness>0.001f ) {
			int si = quadIndex*4;
			// top
				vertices[si+0].x = position.x + w;
				vertices[si+1].x = position.x + w - thickness;
				vertices[si+2].x = position.x - w + thickness;
				vertices[si+3].x = position.x - w;
				vertices[si+0].y = -position.y + h;
				vertices[si+1].y = -position.y + h - thickness;
				vertices[si+2].y = -position.y + h - thickness;
				vertices[si+3].y = -position.y + h;
				vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				// Every vertex samples the tile's u midpoint; outer vertices take right_bottom.y
				// and inner ones left_top.y, so the tile's vertical profile becomes a gradient
				// across the border width, the same on all four sides.
				UVs[si + 0].x = UVs[si + 1].x = UVs[si + 3].x = UVs[si + 2].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				UVs[si + 0].y = cur_atlas.right_bottom[tex_index].y;
				UVs[si + 3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[si + 1].y = UVs[si + 2].y = cur_atlas.left_top[tex_index].y;
				quadIndex++;
			// right			
				si = quadIndex*4;
				// The right side runs from bottom to top, and vertices 0 and 3 are again the outer
				// ones, so the UV pattern below matches the top side.
				vertices[si+0].x = position.x + w;
				vertices[si+1].x = position.x + w - thickness;
				vertices[si+2].x = position.x + w - thickness;
				vertices[si+3].x = position.x + w;
				vertices[si+0].y = -position.y - h;
				vertices[si+1].y = -position.y - h + thickness;
				vertices[si+2].y = -position.y + h - thickness;
				vertices[si+3].y = -position.y + h;
				vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				UVs[si + 0].x = UVs[si + 1].x = UVs[si + 3].x = UVs[si + 2].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				UVs[si + 0].y = cur_atlas.right_bottom[tex_index].y; 
				UVs[si + 3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[si + 1].y = UVs[si + 2].y = cur_atlas.left_top[tex_index].y;
				quadIndex++;			
			// bottom
				si = quadIndex*4;
				// The bottom side has its outer edge on y = -h and runs from left to right.
				vertices[si+0].x = position.x - w;
				vertices[si+1].x = position.x - w + thickness;
				vertices[si+2].x = position.x + w - thickness;
				vertices[si+3].x = position.x + w;
				vertices[si+0].y = -position.y - h;
				vertices[si+1].y = -position.y - h + thickness;
				vertices[si+2].y = -position.y - h + thickness;
				vertices[si+3].y = -position.y - h;
				vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				UVs[si + 0].x = UVs[si + 1].x = UVs[si + 3].x = UVs[si + 2].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				UVs[si + 0].y = cur_atlas.right_bottom[tex_index].y; 
				UVs[si + 3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[si + 1].y = UVs[si + 2].y = cur_atlas.left_top[tex_index].y;
				quadIndex++;					
			// left			
				si = quadIndex*4;
				// The left side has its outer edge on x = -w and runs from top to bottom.
				vertices[si+0].x = position.x - w;
				vertices[si+1].x = position.x - w + thickness;
				vertices[si+2].x = position.x - w + thickness;
				vertices[si+3].x = position.x - w;
				vertices[si+0].y = -position.y + h;
				vertices[si+1].y = -position.y + h - thickness;
				vertices[si+2].y = -position.y - h + thickness;
				vertices[si+3].y = -position.y - h;
				vertices[si+0].z = vertices[si+1].z = vertices[si+2].z = vertices[si+3].z = z_offset;
				colors[si+0] = colors[si+1] = colors[si+2] = colors[si+3] = c;
				UVs[si + 0].x = UVs[si + 1].x = UVs[si + 3].x = UVs[si + 2].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				UVs[si + 0].y = cur_atlas.right_bottom[tex_index].y; 
				UVs[si + 3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[si + 1].y = UVs[si + 2].y = cur_atlas.left_top[tex_index].y;
				quadIndex++;				
			}
            }            
		/// <summary>
		/// Draws a closed ring of ARC360_SEGMENTS equal quads starting at angle 0, with the same
		/// band and vertex layout as DrawArc. The guard reserves room for every segment, so
		/// quadIndex ends below numTotalQuads.
		/// </summary>
		public void DrawArc360Inverted (Vector2 position, float radius, float thickness, Color c, int tex_index) {        
		int n;
		float b;
		float vr_i;
		float vr_o;
		float s1, c1, s2, c2;
		
		n = 0;
		vr_i = radius-thickness;
		vr_o = radius+thickness;
		
		b =0;
		s2 = Mathf.Sin(b);
		c2 = Mathf.Cos(b);
		if (quadIndex>=(numTotalQuads-ARC360_SEGMENTS))
			return;
		// u stays at the tile midpoint for the whole ring, so the texture does not change around
		// the circle.
		float u_mid = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
		for (int i = 0; i<ARC360_SEGMENTS;i++) {
			
			s1 = s2;
			c1 = c2;
			
			// Each end angle comes from the segment index rather than a running sum, so rounding
			// does not build up around the circle; the last end is
			// ARC360_SEGMENTS*(DEGREES_360/ARC360_SEGMENTS).
			b = (i+1)*(DEGREES_360/ARC360_SEGMENTS) ;			
			
			s2 = Mathf.Sin(b);
			c2 = Mathf.Cos(b);
			
			n = quadIndex*4;
			
			vertices[n+3].x = position.x + s1 * vr_o;
			vertices[n+3].y = -position.y + c1 * vr_o;
			vertices[n+2].x = position.x + s1 * vr_i;
			vertices[n+2].y = -position.y + c1 * vr_i;
			vertices[n+1].x = position.x + s2 * vr_i;
			vertices[n+1].y = -position.y + c2 * vr_i;
			vertices[n+0].x = position.x + s2 * vr_o;
			vertices[n+0].y = -position.y + c2 * vr_o;			

			vertices[n+0].z = vertices[n+1].z = vertices[n+2].z = vertices[n+3].z  = z_offset;
			
			
			colors[n+0] = colors[n+1] = colors[n+2] = colors[n+3] = c;

			UVs[n + 0].x = u_mid;						
			UVs[n + 1].x = u_mid;
			UVs[n + 2].x = u_mid;
			UVs[n + 3].x = u_mid;
			// v is the reverse of DrawArc: inner vertices 1 and 2 take right_bottom.y and outer
			// vertices 0 and 3 take left_top.y, which flips the gradient across the band.
			UVs[n + 2].y = cur_atlas.right_bottom[tex_index].y;
			UVs[n + 3].y = cur_atlas.left_top[tex_index].y;
			UVs[n + 0].y = cur_atlas.left_top[tex_index].y;			
			UVs[n + 1].y= cur_atlas.right_bottom[tex_index].y;		
			quadIndex++;			
		}			
		
		}
	}
}
