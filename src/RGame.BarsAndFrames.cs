/*
 * Builds stretchable bars and frames out of textured quads by writing directly into the shared
 * vertices, colors and UVs arrays, four consecutive entries per quad starting at quadIndex * 4.
 * Each method slices one atlas entry, chosen by tex_index through cur_atlas.left_top and
 * right_bottom, into end or corner pieces that keep half or a quarter of the texture region. The
 * stretched pieces sample only the centre line of the region, so they grow without distortion.
 * Every quad is placed at z_offset and tinted with one color, and quadIndex advances by one per
 * quad. When too few quad slots remain before numTotalQuads, a call writes nothing and returns
 * silently.
 */
using UnityEngine;
 
namespace Ralvelia
{
    public partial class RGame
    {
		/// <summary>
		/// Draws a vertical three-slice bar centred on position: a bottom cap, a middle piece
		/// height tall, and a top cap. Here w is a half-width, because the bar spans x - w to x +
		/// w, while h is the full height of each cap. Callers pass screen-style coordinates, and
		/// the code negates y so that larger y values end up lower in world space.
		/// </summary>
		public void DrawQuadBarVertical(Vector2 position, float w, float h, float height, Color c, int tex_index)
		{
			// Moving the reference point down by half the middle height centres the middle piece
			// on the original y. For example, with y = 50 and height = 20, y becomes 60. The quads
			// then span world y -65..-60, -60..-40 and -40..-35 for h = 5, with -50 at the centre.
			position.y += height * 0.5f;
			Vector2 size = new Vector2(w, h);
			// Three quads are written, so quadIndex must be at most numTotalQuads - 3. The last
			// quad then lands in slot numTotalQuads - 1, and the highest array index touched is
			// numTotalQuads * 4 - 1.
			if(quadIndex < numTotalQuads - 2)
			{
				// Corner order is the same for every quad in this file: 0 bottom-left, 1 top-left,
				// 2 top-right, 3 bottom-right in world space.
				int offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x - size.x;
				vertices[offset + 1].x = position.x - size.x;
				vertices[offset + 2].x = position.x + size.x;
				vertices[offset + 3].x = position.x + size.x;
	
				// y
				vertices[offset].y = -position.y - size.y;
				// The bottom cap lies directly below the middle piece, from -y - h up to -y.
				vertices[offset + 1].y = -position.y;
				vertices[offset + 2].y = -position.y;
				vertices[offset + 3].y = -position.y - size.y;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset].x = cur_atlas.left_top[tex_index].x;
				UVs[offset + 1].x = cur_atlas.left_top[tex_index].x;
				UVs[offset + 2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[offset + 3].x = cur_atlas.right_bottom[tex_index].x;
	
				// The bottom cap takes the lower half of the texture region: its top edge samples
				// the vertical midpoint and its bottom edge samples right_bottom.y. This matches
				// the other caps in this file, where left_top.y maps to the top of the drawn quad.
				UVs[offset + 2].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				
				UVs[offset + 3].y = cur_atlas.right_bottom[tex_index].y;
				
				UVs[offset].y = cur_atlas.right_bottom[tex_index].y;
				UVs[offset + 1].y = UVs[offset + 2].y;
				
				// Each quad must advance quadIndex before the next offset is taken; otherwise the
				// next quad would overwrite the one just written.
				quadIndex++;
				
				offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x - size.x;
				vertices[offset + 1].x = position.x - size.x;
				vertices[offset + 2].x = position.x + size.x;
				vertices[offset + 3].x = position.x + size.x;
	
				// y
				vertices[offset].y = -position.y;
				// The middle piece spans exactly height, from -y to -y + height, joining the two
				// caps without a gap.
				vertices[offset + 1].y = -position.y + height;
				vertices[offset + 2].y = -position.y + height;
				vertices[offset + 3].y = -position.y;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//color
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//UVS
				
				UVs[offset].x = cur_atlas.left_top[tex_index].x;
				UVs[offset + 1].x = cur_atlas.left_top[tex_index].x;
				UVs[offset + 2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[offset + 3].x = cur_atlas.right_bottom[tex_index].x;
	
				// All four middle UV y values sit on the region's vertical midpoint. That single
				// row of texels is stretched over the whole height, so the middle has no vertical
				// texture detail. The x range still covers the full region width.
				UVs[offset + 2].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				
				UVs[offset + 3].y = UVs[offset + 2].y;
				
				UVs[offset].y = UVs[offset + 2].y;
				UVs[offset + 1].y = UVs[offset + 2].y;
				
				quadIndex++;
				
				offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x - size.x;
				vertices[offset + 1].x = position.x - size.x;
				vertices[offset + 2].x = position.x + size.x;
				vertices[offset + 3].x = position.x + size.x;
	
				// y
				vertices[offset].y = -position.y + height;
				// The top cap sits above the middle piece, from -y + height up to -y + height + h.
				vertices[offset + 1].y = -position.y + height + size.y;
				vertices[offset + 2].y = -position.y + height + size.y;
				vertices[offset + 3].y = -position.y + height;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//color
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//UVS
				
				UVs[offset].x = cur_atlas.left_top[tex_index].x;
				UVs[offset + 1].x = cur_atlas.left_top[tex_index].x;
				UVs[offset + 2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[offset + 3].x = cur_atlas.right_bottom[tex_index].x;
	
				
				// The top cap takes the upper half of the region: its upper corners sample
				// left_top.y and its lower corners sample the midpoint. Where it meets the middle
				// piece, it uses the same row that the middle samples.
				UVs[offset + 2].y = cur_atlas.left_top[tex_index].y;
				
				UVs[offset + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				
				UVs[offset].y = UVs[offset + 3].y;
				UVs[offset + 1].y = cur_atlas.left_top[tex_index].y;
				
				quadIndex++;
			}
		}
		
		/// <summary>
		/// Draws a horizontal three-slice bar centred on position: a left cap w wide, a middle
		/// piece middle wide, and a right cap w wide. Unlike the vertical bar, w here is the full
		/// cap width and h is a half-height, since each quad spans y - h to y + h.
		/// </summary>
		public void DrawQuadBarHorizontal(Vector2 position, float w, float h, float middle, Color c, int tex_index)
		{
			// Shifting left by half the middle width centres the middle piece on the original x.
			// With x = 100, middle = 40 and w = 6, the pieces span 74..80, 80..120 and 120..126.
			position.x -= middle * 0.5f;
			// The same three-slot capacity rule as the vertical bar applies.
			if(quadIndex < numTotalQuads - 2)
			{
				int offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x - w;
				// The left cap ends at the shifted x, exactly where the middle piece begins.
				vertices[offset + 1].x = position.x - w;
				vertices[offset + 2].x = position.x;
				vertices[offset + 3].x = position.x;
	
				// y
				vertices[offset].y = -position.y - h;
				vertices[offset + 1].y = -position.y + h;
				vertices[offset + 2].y = -position.y + h;
				vertices[offset + 3].y = -position.y - h;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset].x = cur_atlas.left_top[tex_index].x;
				UVs[offset + 1].x = cur_atlas.left_top[tex_index].x;
				// The left cap samples the left half of the region horizontally and the full
				// region vertically.
				UVs[offset + 2].x = UVs[offset + 3].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				UVs[offset + 2].y = cur_atlas.left_top[tex_index].y;
				
				UVs[offset + 3].y = cur_atlas.right_bottom[tex_index].y;
				
				UVs[offset].y = cur_atlas.right_bottom[tex_index].y;
				
				UVs[offset + 1].y = cur_atlas.left_top[tex_index].y;
				
				quadIndex++;
				
				offset = quadIndex * 4;
				
				
				// x
				vertices[offset].x = position.x;
				vertices[offset + 1].x = position.x;
				// The middle piece spans from the shifted x to x + middle, so a middle of zero
				// gives a zero-width quad rather than skipping it.
				vertices[offset + 2].x = position.x + middle;
				vertices[offset + 3].x = position.x + middle;
	
				// y
				vertices[offset].y = -position.y - h;
				vertices[offset + 1].y = -position.y + h;
				vertices[offset + 2].y = -position.y + h;
				vertices[offset + 3].y = -position.y - h;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset + 3].x = UVs[offset + 2].x = UVs[offset + 1].x = UVs[offset].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				// With every x coordinate set to the horizontal midpoint, one column of texels is
				// stretched across the middle piece's width.
				UVs[offset + 2].y = cur_atlas.left_top[tex_index].y;
				
				UVs[offset + 3].y = cur_atlas.right_bottom[tex_index].y;
				
				UVs[offset].y = cur_atlas.right_bottom[tex_index].y;
				
				UVs[offset + 1].y = cur_atlas.left_top[tex_index].y;
				
				quadIndex++;
				
				offset = quadIndex * 4;
				
				//vertices
				vertices[offset].x = position.x + middle;
				vertices[offset + 1].x = position.x + middle;
				// The right cap starts where the middle piece ends, at x + middle.
				vertices[offset + 2].x = position.x + middle + w;
				vertices[offset + 3].x = position.x + middle + w;
	
				// y
				vertices[offset].y = -position.y - h;
				vertices[offset + 1].y = -position.y + h;
				vertices[offset + 2].y = -position.y + h;
				vertices[offset + 3].y = -position.y - h;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset].x = UVs[offset + 1].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				// The right cap samples from the horizontal midpoint to right_bottom.x, the right
				// half of the region.
				UVs[offset + 2].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[offset + 3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[offset + 2].y = cur_atlas.left_top[tex_index].y;
				
				UVs[offset + 3].y = cur_atlas.right_bottom[tex_index].y;
				
				UVs[offset].y = cur_atlas.right_bottom[tex_index].y;
				
				UVs[offset + 1].y = cur_atlas.left_top[tex_index].y;
				
				quadIndex++;
				
			}
		}
		
		/// <summary>
		/// Draws a nine-slice frame around an empty rectangle of middle_w by middle_h centred on
		/// position. It writes eight quads: four corners plus top, bottom, left and right edges,
		/// with no centre quad. Corner pieces are w wide and h tall, and each corner samples one
		/// quarter of the texture region.
		/// </summary>
		public void DrawFrameEmptyCenter(Vector2 position, float w, float h, float middle_w, float middle_h, Color c, int tex_index)
		{
			// Both shifts centre the hole on the original position. With position (100, 50),
			// middle_w = 40, middle_h = 20, w = 6 and h = 4, the hole spans x 80..120 and world y
			// -60..-40. The top row then spans -40..-36, the bottom row -64..-60, and the side
			// columns 74..80 and 120..126.
			position.x -= middle_w * 0.5f;
			position.y -= middle_h * 0.5f;
			// Eight quads are written, so quadIndex must be at most numTotalQuads - 8 for the last
			// one to fit.
			if(quadIndex < numTotalQuads - 7)
			{
				//left top quad
				int offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x - w;
				// The top-left corner sits left of the hole and above it, sampling the top-left
				// quarter of the region.
				vertices[offset + 1].x = position.x - w;
				vertices[offset + 2].x = position.x;
				vertices[offset + 3].x = position.x;
	
				// y
				vertices[offset].y = -position.y;
				vertices[offset + 1].y = -position.y + h;
				vertices[offset + 2].y = -position.y + h;
				vertices[offset + 3].y = -position.y;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs 
				
				
				UVs[offset].x = UVs[offset + 1].x = cur_atlas.left_top[tex_index].x;
				UVs[offset + 2].x = UVs[offset + 3].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				UVs[offset].y = UVs[offset + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				UVs[offset + 1].y = UVs[offset + 2].y = cur_atlas.left_top[tex_index].y;
				
				quadIndex++;
				
				//UP middle
				offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x;
				vertices[offset + 1].x = position.x;
				// The top edge spans the hole's width and samples the midpoint column across the
				// top half of the region.
				vertices[offset + 2].x = position.x + middle_w;
				vertices[offset + 3].x = position.x + middle_w;
	
				// y
				vertices[offset].y = -position.y;
				vertices[offset + 1].y = -position.y + h;
				vertices[offset + 2].y = -position.y + h;
				vertices[offset + 3].y = -position.y;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset + 3].x = UVs[offset + 2].x = UVs[offset + 1].x = UVs[offset].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				UVs[offset].y = UVs[offset + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				UVs[offset + 1].y = UVs[offset + 2].y = cur_atlas.left_top[tex_index].y;
				
				quadIndex++;
				
				//UP right
				offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x + middle_w;
				// The top-right corner starts at x + middle_w and samples the right half of the
				// region horizontally.
				vertices[offset + 1].x = position.x + middle_w;
				vertices[offset + 2].x = position.x + middle_w + w;
				vertices[offset + 3].x = position.x + middle_w + w;
	
				// y
				vertices[offset].y = -position.y;
				vertices[offset + 1].y = -position.y + h;
				vertices[offset + 2].y = -position.y + h;
				vertices[offset + 3].y = -position.y;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset + 2].x = UVs[offset + 3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[offset].x = UVs[offset + 1].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				UVs[offset].y = UVs[offset + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				UVs[offset + 1].y = UVs[offset + 2].y = cur_atlas.left_top[tex_index].y;
				
				quadIndex++;
				
				//LEFT middle
				
				offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x - w;
				// The left edge runs down the hole's height, from -y - middle_h to -y.
				vertices[offset + 1].x = position.x - w;
				vertices[offset + 2].x = position.x;
				vertices[offset + 3].x = position.x;
	
				// y
				vertices[offset].y = -position.y - middle_h;
				vertices[offset + 1].y = -position.y;
				vertices[offset + 2].y = -position.y;
				vertices[offset + 3].y = -position.y - middle_h;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset].x = UVs[offset + 1].x = cur_atlas.left_top[tex_index].x;
				UVs[offset + 2].x = UVs[offset + 3].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				// Setting all four y coordinates to the midpoint stretches one texel row
				// vertically along the side edge.
				UVs[offset].y = UVs[offset + 1].y = UVs[offset + 2].y = UVs[offset + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				
				
				quadIndex++;
				
				//RIGHT middle
				offset = quadIndex * 4;
				
				// The right edge mirrors the left edge, using the right half of the region
				// horizontally.
				vertices[offset].x = position.x + middle_w;
				vertices[offset + 1].x = position.x + middle_w;
				vertices[offset + 2].x = position.x + middle_w + w;
				vertices[offset + 3].x = position.x + middle_w + w;
	
				// y
				vertices[offset].y = -position.y - middle_h;
				vertices[offset + 1].y = -position.y;
				vertices[offset + 2].y = -position.y;
				vertices[offset + 3].y = -position.y - middle_h;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset + 2].x = UVs[offset + 3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[offset].x = UVs[offset + 1].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				UVs[offset].y = UVs[offset + 1].y = UVs[offset + 2].y = UVs[offset + 3].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				
				quadIndex++;
				
				//BOTTOM LEFT 
				offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x - w;
				// The bottom row lies below the hole, from -y - middle_h - h to -y - middle_h.
				vertices[offset + 1].x = position.x - w;
				vertices[offset + 2].x = position.x;
				vertices[offset + 3].x = position.x;
	
				// y
				vertices[offset].y = -position.y - middle_h - h;
				vertices[offset + 1].y = -position.y - middle_h;
				vertices[offset + 2].y = -position.y - middle_h;
				vertices[offset + 3].y = -position.y - middle_h - h;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset].x = UVs[offset + 1].x = cur_atlas.left_top[tex_index].x;
				UVs[offset + 2].x = UVs[offset + 3].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				UVs[offset + 1].y = UVs[offset + 2].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				// Bottom pieces sample the lower half of the region, from the midpoint down to
				// right_bottom.y.
				UVs[offset].y = UVs[offset + 3].y = cur_atlas.right_bottom[tex_index].y;
				
				quadIndex++;
				
				//DOWN MIDDLE
				offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x;
				// The bottom edge combines the midpoint column with the lower half of the region.
				vertices[offset + 1].x = position.x;
				vertices[offset + 2].x = position.x + middle_w;
				vertices[offset + 3].x = position.x + middle_w;
	
				// y
				vertices[offset].y = -position.y - middle_h - h;
				vertices[offset + 1].y = -position.y - middle_h;
				vertices[offset + 2].y = -position.y - middle_h;
				vertices[offset + 3].y = -position.y - middle_h - h;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset + 3].x = UVs[offset + 2].x = UVs[offset + 1].x = UVs[offset].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				UVs[offset + 1].y = UVs[offset + 2].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				UVs[offset].y = UVs[offset + 3].y = cur_atlas.right_bottom[tex_index].y;
				
				quadIndex++;
				
				//BOTTOM RIGHT
				offset = quadIndex * 4;
				
				// x
				vertices[offset].x = position.x + middle_w;
				// The bottom-right corner samples the bottom-right quarter of the region.
				vertices[offset + 1].x = position.x + middle_w;
				vertices[offset + 2].x = position.x + middle_w + w;
				vertices[offset + 3].x = position.x + middle_w + w;
	
				// y
				vertices[offset].y = -position.y - middle_h - h;
				vertices[offset + 1].y = -position.y - middle_h;
				vertices[offset + 2].y = -position.y - middle_h;
				vertices[offset + 3].y = -position.y - middle_h - h;
				
				// z
				vertices[offset].z = vertices[offset + 1].z = vertices[offset + 2].z = vertices[offset + 3].z = z_offset;
				
				//colors
				colors[offset] = colors[offset + 1] = colors[offset + 2] = colors[offset + 3] = c;
				
				//uvs
				UVs[offset + 2].x = UVs[offset + 3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[offset].x = UVs[offset + 1].x = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
				
				UVs[offset + 1].y = UVs[offset + 2].y = (cur_atlas.left_top[tex_index].y + cur_atlas.right_bottom[tex_index].y) * 0.5f;
				UVs[offset].y = UVs[offset + 3].y = cur_atlas.right_bottom[tex_index].y;
				
				// After this last increment, quadIndex has advanced by eight in total.
				quadIndex++;
			}
		}
	}
}
