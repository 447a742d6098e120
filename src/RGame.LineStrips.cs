/*
 * Writes line strips and single tiles as quads into the shared vertices, colors and UVs arrays,
 * four slots per quad, starting at quadIndex, which every written quad advances by one. Each
 * method first compares quadIndex with numTotalQuads and writes nothing when there is no room.
 * Every stored position has its y negated and takes the shared z_offset as depth. The strip
 * methods turn count points into count - 1 quads, using per-point corner offsets for the strip's
 * width. They differ in which side of the points that width lies on and in how colors and texture
 * coordinates are spread.
 */
using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// Gameobject made up of many quads (polys)
    /// </summary>
    public partial class RGame
    {
        /// <summary>
        /// a general draw method for quads with a custom
        /// position map and uv map
        /// </summary>
        /// <param name="v">triangle for position, clockwise</param>
        /// <param name="c">color for triangle at corresponding vert</param>
        /// <param name="uv">uv texture corner</param>
        public void DrawTile3(Vector2[] v, Color[] c, Vector2[] uv)
        {
            // quadIndex is the next free quad, so once it reaches numTotalQuads the call is
            // dropped silently instead of writing past the arrays.
            if (quadIndex >= numTotalQuads)
            {
                return;
            }
            // Each quad owns four consecutive slots; quad 3 starts at slot 12.
            int index = quadIndex * 4;

            // Only three input points are used: slots 1 and 2 both take v[2], so the quad
            // collapses to the triangle v[1], v[2], v[0] while keeping the four-slot layout.
            vertices[index + 0].x = v[1].x;
            vertices[index + 1].x = v[2].x;
            vertices[index + 2].x = v[2].x;
            vertices[index + 3].x = v[0].x;

            // The input y axis is flipped before storage, so a point at y = 10 lands at -10.
            vertices[index + 0].y = -v[1].y;
            vertices[index + 1].y = -v[2].y;
            vertices[index + 2].y = -v[2].y;
            vertices[index + 3].y = -v[0].y;

            vertices[index].z = vertices[index + 1].z = vertices[index + 2].z = vertices[index + 3].z = z_offset;

            // Colors follow the same slot mapping as the positions, so each corner keeps its own
            // point's color.
            colors[index] = c[1];
            colors[index + 1] = c[2];
            colors[index + 2] = c[2];
            colors[index + 3] = c[0];

            // UVs follow the same mapping too, so uv[k] stays paired with v[k].
            UVs[index + 0].x = uv[1].x;
            UVs[index + 1].x = uv[2].x;
            UVs[index + 2].x = uv[2].x;
            UVs[index + 3].x = uv[0].x;

            UVs[index + 0].y = uv[1].y;
            UVs[index + 1].y = uv[2].y;
            UVs[index + 2].y = uv[2].y;
            UVs[index + 3].y = uv[0].y;

            quadIndex++;

        }
        /// <summary>
        /// Draws a line strip from an array of verts
        /// based on inner_size 
        /// </summary>
        /// <param name="count">vertex count </param>
        /// <param name="position">vertex position</param>
        /// <param name="corner">corner vertices</param>
        /// <param name="c">vertex color</param>
        /// <param name="uv">texture corner</param>
        public void DrawLineStripColorInner(int count, Vector2[] position, Vector2[] corner, Color[] c, Vector2 uv)
        {
            // The whole strip is checked up front and dropped, not cut short, when it may not fit.
            // With 100 quads and count 5, it is accepted only while quadIndex is at most 94, so it
            // ends at quad 98 or lower. A count of 0 or 1 writes no quads.
            if (quadIndex >= numTotalQuads - count)
            {
                return;
            }
            int index;
            for (int i = 0; i < count - 1; i++)
            {
                index = quadIndex * 4;

                // Slots 3 and 0 sit on points i and i + 1 themselves, while slots 2 and 1 sit at
                // position - corner before the flip. For point (10,5) and corner (2,1), slot 3 is
                // (10,-5) and slot 2 is (8,-4).
                vertices[index + 3].x = position[i].x;
                vertices[index + 3].y = -position[i].y;

                vertices[index + 2].x = position[i].x - corner[i].x;
                vertices[index + 2].y = -position[i].y + corner[i].y;

                vertices[index + 0].x = position[i + 1].x;
                vertices[index + 0].y = -position[i + 1].y;

                vertices[index + 1].x = position[i + 1].x - corner[i + 1].x;
                vertices[index + 1].y = -position[i + 1].y + corner[i + 1].y;
                
                vertices[index].z = vertices[index + 1].z = vertices[index + 2].z = 
                    vertices[index + 3].z = z_offset;

                // Point i + 1's color goes to slots 0 and 1 and point i's to slots 2 and 3, so
                // colors blend along the strip's length.
                colors[index] = c[i + 1];
                colors[index + 1] = c[i + 1];
                colors[index + 2] = c[i];
                colors[index + 3] = c[i];

                // Only the offset side (slots 1 and 2) is darkened to 90% in r, g and b, with
                // alpha unchanged; r = 0.5 becomes 0.45. Color is a struct, so this changes the
                // stored copies and not the caller's array c.
                colors[index + 1].r *= 0.9f;
                colors[index + 1].g *= 0.9f;
                colors[index + 1].b *= 0.9f;
                colors[index + 2].r *= 0.9f;
                colors[index + 2].g *= 0.9f;
                colors[index + 2].b *= 0.9f;

                // All four corners sample the same uv point, so the strip shows one texture sample
                // tinted by the vertex colors.
                UVs[index + 0].x = uv.x;
                UVs[index + 1].x = uv.x;
                UVs[index + 2].x = uv.x;
                UVs[index + 3].x = uv.x;

                UVs[index + 0].y = uv.y;
                UVs[index + 1].y = uv.y;
                UVs[index + 2].y = uv.y;
                UVs[index + 3].y = uv.y;

                quadIndex++;
            }
        }
        /// <summary>
        /// Draws a line strip from an array of verts
        /// based on outer_size 
        /// </summary>
        /// <param name="count">vertex count </param>
        /// <param name="position">vertex position</param>
        /// <param name="corner">corner vertices</param>
        /// <param name="c">vertex color</param>
        /// <param name="uv">texture corner</param>
        public void DrawLineStripColorOuter(int count, Vector2[] position, Vector2[] corner, Color[] c, Vector2 uv)
        {
            if (quadIndex >= numTotalQuads - count)
            {
                return;
            }
            int index;
            for (int i = 0; i < count - 1; i++)
            {
                index = quadIndex * 4;

                // The width lies on the other side here: slots 3 and 0 are pushed out by +corner
                // before the flip, and slots 2 and 1 sit on the points. For point (10,5) and
                // corner (2,1), slot 3 is (12,-6) and slot 2 is (10,-5). An inner and an outer
                // strip built from the same data therefore share the edge through the points.
                vertices[index + 3].x = position[i].x + corner[i].x;
                vertices[index + 3].y = -position[i].y - corner[i].y;

                vertices[index + 2].x = position[i].x;
                vertices[index + 2].y = -position[i].y;

                vertices[index + 0].x = position[i + 1].x + corner[i + 1].x;
                vertices[index + 0].y = -position[i + 1].y - corner[i + 1].y;

                vertices[index + 1].x = position[i + 1].x;
                vertices[index + 1].y = -position[i + 1].y;

                vertices[index].z = vertices[index + 1].z = vertices[index + 2].z = 
                    vertices[index + 3].z = z_offset;

                // Colors are laid out as in the inner strip, but neither side is darkened.
                colors[index] = c[i + 1];
                colors[index + 1] = c[i + 1];
                colors[index + 2] = c[i];
                colors[index + 3] = c[i];

                UVs[index + 0].x = uv.x;
                UVs[index + 1].x = uv.x;
                UVs[index + 2].x = uv.x;
                UVs[index + 3].x = uv.x;

                UVs[index + 0].y = uv.y;
                UVs[index + 1].y = uv.y;
                UVs[index + 2].y = uv.y;
                UVs[index + 3].y = uv.y;

                quadIndex++;
            }
        }

        /// <summary>
        /// Draws a line based on vertex position and corner with one color
        /// </summary>
        /// <param name="count">vertex count</param>
        /// <param name="position">vertex position</param>
        /// <param name="corner">corner vertices</param>
        /// <param name="c">vertex color</param>
        /// <param name="uv">texture corner</param>
        public void DrawLineStrip1Color(int count, Vector2[] position, Vector2[] corner, Color c, Vector2 uv)
        {
            if (quadIndex >= numTotalQuads - count)
            {
                return;
            }
            int index;
            // Like the other strips, each segment from point i to i + 1 becomes one quad, so count
            // points give count - 1 quads.
            for (int i = 0; i < count - 1; i++)
            {
                index = quadIndex * 4;

                // The strip is centered on the points, spanning position ± corner, so its full
                // width is twice corner. For (10,5) and (2,1), the corners are (12,-6) and (8,-4).
                // Unlike the other strips, slots 3 and 1 share the + side and slots 2 and 0 the −
                // side.
                vertices[index + 3].x = position[i].x + corner[i].x;
                vertices[index + 3].y = -position[i].y - corner[i].y;

                vertices[index + 2].x = position[i].x - corner[i].x;
                vertices[index + 2].y = -position[i].y + corner[i].y;

                vertices[index + 1].x = position[i + 1].x + corner[i + 1].x;
                vertices[index + 1].y = -position[i + 1].y - corner[i + 1].y;

                vertices[index + 0].x = position[i + 1].x - corner[i + 1].x;
                vertices[index + 0].y = -position[i + 1].y + corner[i + 1].y;

                vertices[index].z = vertices[index + 1].z = vertices[index + 2].z = 
                    vertices[index + 3].z = z_offset;

                // One color fills every corner, so the strip has no gradient.
                colors[index] = colors[index + 1] = colors[index + 2] = colors[index + 3] = c;
                
                UVs[index + 0].x = uv.x;
                UVs[index + 1].x = uv.x;
                UVs[index + 2].x = uv.x;
                UVs[index + 3].x = uv.x;

                UVs[index + 0].y = uv.y;
                UVs[index + 1].y = uv.y;
                UVs[index + 2].y = uv.y;
                UVs[index + 3].y = uv.y;

                quadIndex++;
            }
        }
        /// <summary>
        /// Draws a line with a texture uv set per length
        /// </summary>
        /// <param name="count">vertex count</param>
        /// <param name="position">vertex position</param>
        /// <param name="corner">corner vertices</param>
        /// <param name="uv_tiles">uv tiling value for each vertex</param>
        /// <param name="c">vertex colors</param>
        /// <param name="tex_index">texture index</param>
        public void DrawLineStripUV(int count, Vector2[] position, Vector2[] corner, float[] uv_tiles, Color[] c, int tex_index)
        {
            if (quadIndex >= numTotalQuads - count)
            {
                return;
            }

            // quad_u is the width in u of the atlas cell for tex_index; uv_tiles values scale it
            // per segment.
            float quad_u = cur_atlas.right_bottom[tex_index].x - cur_atlas.left_top[tex_index].x;

            int index;
            for (int i = 0; i < count - 1; i++)
            {
                index = quadIndex * 4;

                // The + side moves out by only a fifth of corner while the − side uses all of it,
                // so most of the width lies on the − side. For (10,5) and corner (2,1), slot 3 is
                // (10.4,-5.2) and slot 2 is (8,-4).
                vertices[index + 3].x = position[i].x + corner[i].x * 0.2f;
                vertices[index + 3].y = -position[i].y - corner[i].y * 0.2f;

                vertices[index + 2].x = position[i].x - corner[i].x;
                vertices[index + 2].y = -position[i].y + corner[i].y;


                vertices[index + 0].x = position[i + 1].x + corner[i + 1].x * 0.2f;
                vertices[index + 0].y = -position[i + 1].y - corner[i + 1].y * 0.2f;

                vertices[index + 1].x = position[i + 1].x - corner[i + 1].x;
                vertices[index + 1].y = -position[i + 1].y + corner[i + 1].y;
                
                vertices[index].z = vertices[index + 1].z = vertices[index + 2].z = 
                    vertices[index + 3].z = z_offset;

                colors[index + 2] = colors[index + 3] = c[i];
                colors[index] = colors[index + 1] = c[i + 1];

                // U starts at the cell's left edge at point i + 1 and reaches left + quad_u *
                // uv_tiles[i] at point i. With left 0.25, quad_u 0.25 and uv_tiles[i] = 0.5, point
                // i gets u = 0.375.
                UVs[index + 0].x = cur_atlas.left_top[tex_index].x;
                UVs[index + 1].x = cur_atlas.left_top[tex_index].x;
                UVs[index + 2].x = cur_atlas.left_top[tex_index].x + quad_u * uv_tiles[i];
                UVs[index + 3].x = cur_atlas.left_top[tex_index].x + quad_u * uv_tiles[i];

                // Slots 0 and 3 take the cell's top v and slots 1 and 2 its bottom, so the
                // texture's height runs across the strip's width.
                UVs[index + 0].y = cur_atlas.left_top[tex_index].y;
                UVs[index + 1].y = cur_atlas.right_bottom[tex_index].y;
                UVs[index + 2].y = cur_atlas.right_bottom[tex_index].y;
                UVs[index + 3].y = cur_atlas.left_top[tex_index].y;

                quadIndex++;
            }
        }
        /// <summary>
        /// Draws a line with an offset outer edge and a texture uv set per length
        /// </summary>
        /// <param name="count">vertex count</param>
        /// <param name="position">vertex position</param>
        /// <param name="corner">corner vertices</param>
        /// <param name="corner2">corner vertices offset</param>
        /// <param name="uv_tiles">uv tiling value for each vertex</param>
        /// <param name="c">vertex colors</param>
        /// <param name="tex_index">texture index</param>
        public void DrawLineStripUV2(int count, Vector2[] position, Vector2[] corner, Vector2[] corner2, float[] uv_tiles, Color[] c, int tex_index)
        {
            if (quadIndex >= numTotalQuads - count)
            {
                return;
            }

            float quad_u = cur_atlas.right_bottom[tex_index].x - cur_atlas.left_top[tex_index].x;

            int index;
            for (int i = 0; i < count - 1; i++)
            {
                index = quadIndex * 4;

                // corner2 holds absolute outer-edge positions, not offsets, and only has its y
                // flipped. The inner edge still uses position - corner.
                vertices[index + 3].x = corner2[i].x;
                vertices[index + 3].y = -corner2[i].y;

                vertices[index + 2].x = position[i].x - corner[i].x;
                vertices[index + 2].y = -position[i].y + corner[i].y;


                vertices[index + 0].x = corner2[i + 1].x;
                vertices[index + 0].y = -corner2[i + 1].y;

                vertices[index + 1].x = position[i + 1].x - corner[i + 1].x;
                vertices[index + 1].y = -position[i + 1].y + corner[i + 1].y;

                vertices[index].z = vertices[index + 1].z = vertices[index + 2].z =
                    vertices[index + 3].z = z_offset;

                colors[index + 2] = colors[index + 3] = c[i];
                colors[index] = colors[index + 1] = c[i + 1];

                // The sign of uv_tiles[i] picks which end starts at the cell's left edge; either
                // way the span is |uv_tiles[i]| * quad_u. With left 0.4, quad_u 0.2 and
                // uv_tiles[i] = 0.5, point i gets 0.4 and point i + 1 gets 0.5. With -0.5, point i
                // gets 0.5 and point i + 1 gets 0.4.
                if (uv_tiles[i] >= 0)
                {
                    UVs[index + 2].x = cur_atlas.left_top[tex_index].x;
                    UVs[index + 3].x = cur_atlas.left_top[tex_index].x;
                    UVs[index + 0].x = cur_atlas.left_top[tex_index].x + quad_u * uv_tiles[i];
                    UVs[index + 1].x = cur_atlas.left_top[tex_index].x + quad_u * uv_tiles[i];
                }
                else
                {
                    UVs[index + 2].x = cur_atlas.left_top[tex_index].x - quad_u * uv_tiles[i];
                    UVs[index + 3].x = cur_atlas.left_top[tex_index].x - quad_u * uv_tiles[i];
                    UVs[index + 0].x = cur_atlas.left_top[tex_index].x;
                    UVs[index + 1].x = cur_atlas.left_top[tex_index].x;
                }

                // V is laid out as in DrawLineStripUV: top on the corner2 side (slots 0 and 3) and
                // bottom on the inner side.
                UVs[index + 0].y = cur_atlas.left_top[tex_index].y;
                UVs[index + 1].y = cur_atlas.right_bottom[tex_index].y;
                UVs[index + 2].y = cur_atlas.right_bottom[tex_index].y;
                UVs[index + 3].y = cur_atlas.left_top[tex_index].y;

                quadIndex++;
            }
        }
        /// <summary>
        /// Draws a line with a repeating texture tiled along its length
        /// </summary>
        /// <param name="count">vertex count</param>
        /// <param name="position">vertex position</param>
        /// <param name="corner">corner vertices</param>
        /// <param name="corner2">corner vertices offset</param>
        /// <param name="uv_tiles">uv tiling value for each vertex</param>
        /// <param name="c">vertex colors</param>
        public void DrawLineStripTiled(int count, Vector2[] position, Vector2[] corner, Vector2[] corner2, float[] uv_tiles, Color[] c)
        {
            if (quadIndex >= numTotalQuads - count)
            {
                return;
            }

            // u_start holds the u at which the next segment begins, so the pattern continues
            // across joints instead of restarting at 0 for each segment.
            float u_start = 0;

            int index;
            for (int i = 0; i < count - 1; i++)
            {
                index = quadIndex * 4;

                vertices[index + 3].x = corner2[i].x;
                vertices[index + 3].y = -corner2[i].y;

                vertices[index + 2].x = position[i].x - corner[i].x;
                vertices[index + 2].y = -position[i].y + corner[i].y;

                vertices[index + 0].x = corner2[i + 1].x;
                vertices[index + 0].y = -corner2[i + 1].y;

                vertices[index + 1].x = position[i + 1].x - corner[i + 1].x;
                vertices[index + 1].y = -position[i + 1].y + corner[i + 1].y;

                vertices[index].z = vertices[index + 1].z = vertices[index + 2].z =
                    vertices[index + 3].z = z_offset;

                colors[index + 2] = colors[index + 3] = c[i];
                colors[index] = colors[index + 1] = c[i + 1];

                // These UVs are in whole-texture space, not an atlas cell, and u can exceed 1. How
                // values past 1 sample depends on the texture's wrap setting.
                UVs[index + 2].x = u_start;
                UVs[index + 3].x = u_start;
                UVs[index].x = u_start + uv_tiles[i];
                UVs[index + 1].x = u_start + uv_tiles[i];

                // The next segment starts where this one ended, folded back into [0,1). With
                // uv_tiles 0.7 then 0.6, segment 0 spans 0 to 0.7 and segment 1 spans 0.7 to 1.3,
                // after which u_start becomes 0.3.
                u_start = (u_start + uv_tiles[i]) % 1;

                // v is 1 on the corner2 side (slots 0 and 3) and 0.005 on the inner side (slots 1
                // and 2).
                UVs[index + 0].y = 1f;
                UVs[index + 1].y = 0.005f;
                UVs[index + 2].y = 0.005f;
                UVs[index + 3].y = 1f;

                quadIndex++;
            }
        }
    }
}
