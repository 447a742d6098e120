/*
 * Appends textured, coloured quads to shared vertex, colour and UV buffers, and lets callers
 * transform the quads they just added. Each draw method writes four consecutive entries starting
 * at quadIndex * 4, stores y negated, sets every z to z_offset and advances quadIndex once per
 * quad emitted; when the buffer is too full it returns without writing. Arc and ring methods step
 * an angle in fixed increments, placing x with its sine and y with its cosine, and join an inner
 * radius (radius - thickness) to an outer one (radius + thickness). The PreviousQuads methods act
 * on quads old_index through quadIndex - 1, so a caller records quadIndex before drawing a group
 * and passes it afterwards to move, rotate, scale or tint the whole group. UVs mostly come from
 * the cur_atlas cell at tex_index; the tile methods use the full 0..1 texture or coordinates the
 * caller supplies.
 */
using UnityEngine;

namespace Ralvelia
{
    public partial class RGame
    {
        /// <summary>
        /// Draws a dashed ring. The angle advances ARC360_SEGMENTS times in steps of 0.19634955 rad
        /// (pi/16), starting at rot_offset, but a quad is emitted only on even steps, so gaps and
        /// dashes alternate. Angle 0 points along +y, because x uses the sine and y the cosine.
        /// </summary>
        public void DrawArc360Segments(Vector2 position, float radius, float thickness, float rot_offset, Color c, int tex_index)
        {
            float r1, r2, c1, s1, c2, y1;
            int aux = 0;
            // thickness is a half-width. With radius 10 and thickness 2, the band runs from radius
            // 8 to radius 12.
            float cr_mx = radius - thickness;
            float cr_Mx = radius + thickness;
            // Seeds the "previous edge" values, so the first pass of the loop starts its segment
            // at rot_offset.
            r2 = rot_offset;
            c2 = Mathf.Sin(r2);
            y1 = Mathf.Cos(r2);
            // Capacity is checked against all ARC360_SEGMENTS steps, although only the even ones
            // emit a quad. The ring is drawn only when more than that many slots remain, and a
            // ring that does not fit is skipped whole rather than drawn in part.
            if (quadIndex >= numTotalQuads - ARC360_SEGMENTS)
            {
                return;
            }


            // Each pass shifts the end edge of the last step into the start edge (r1, c1, s1) and
            // computes a new end edge, so every sine and cosine is evaluated once.
            for (int q = 0; q < ARC360_SEGMENTS; q++)
            {
                
                r1 = r2;
                c1 = c2;
                s1 = y1;
                // Recomputes the angle from q instead of adding the step to the last one, which
                // keeps rounding error from building up around the ring.
                r2 = (q + 1) * (0.19634955f) + rot_offset;
                c2 = Mathf.Sin(r2);
                y1 = Mathf.Cos(r2);
                // Odd steps only advance the angle. With q = 0..3, quads cover step 0 and step 2,
                // and steps 1 and 3 stay empty.
                if (q % 2 == 0)
                {
                    // Corner order is 3 = outer start, 2 = inner start, 1 = inner end, 0 = outer
                    // end. The UVs below rely on this order.
                    aux = quadIndex * 4;
                    vertices[aux + 3].x = position.x + c1 * cr_Mx;
                    vertices[aux + 3].y = -position.y + s1 * cr_Mx;
                    vertices[aux + 2].x = position.x + c1 * cr_mx;
                    vertices[aux + 2].y = -position.y + s1 * cr_mx;
                    vertices[aux + 1].x = position.x + c2 * cr_mx;
                    vertices[aux + 1].y = -position.y + y1 * cr_mx;
                    vertices[aux + 0].x = position.x + c2 * cr_Mx;
                    vertices[aux + 0].y = -position.y + y1 * cr_Mx;
                    // Every corner gets the same depth and colour, so the quad is flat and
                    // uniformly tinted.
                    vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;
                    colors[aux + 0] = colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = c;
                    // Each dash maps the whole atlas cell: u runs from left_top at the end edge
                    // (corners 0, 1) to right_bottom at the start edge (corners 2, 3).
                    UVs[aux + 0].x = cur_atlas.left_top[tex_index].x;
                    UVs[aux + 1].x = cur_atlas.left_top[tex_index].x;
                    UVs[aux + 2].x = cur_atlas.right_bottom[tex_index].x;
                    UVs[aux + 3].x = cur_atlas.right_bottom[tex_index].x;

                    // v is left_top on the outer corners (0, 3) and right_bottom on the inner ones
                    // (1, 2), so the texture's vertical axis runs across the band.
                    UVs[aux + 0].y = cur_atlas.left_top[tex_index].y;
                    UVs[aux + 1].y = cur_atlas.right_bottom[tex_index].y;
                    UVs[aux + 2].y = cur_atlas.right_bottom[tex_index].y;
                    UVs[aux + 3].y = cur_atlas.left_top[tex_index].y;

                    quadIndex++;

                } 
            }
        }

        /// <summary>
        /// Draws a solid ring of ARC360_SEGMENTS2 quads with no gaps. It starts at angle 0 and
        /// advances DEGREES_ARC3602 per quad, and it samples only one column of the atlas cell.
        /// </summary>
        public void DrawArc360Inverted2(Vector2 position, float radius, float thickness, Color c, int tex_index)
        {
            float r1, r2, c1, s1, c2, y1;
            int aux = 0;
            float cr_mx = radius - thickness;
            float cr_Mx = radius + thickness;
            float u_mid;
            r2 = 0;
            c2 = Mathf.Sin(r2);
            y1 = Mathf.Cos(r2);
            // As in the dashed ring, the ring is drawn only when more than ARC360_SEGMENTS2 quad
            // slots remain; otherwise nothing is written.
            if (quadIndex >= numTotalQuads - ARC360_SEGMENTS2)
            {
                return;
            }

            // Horizontal midpoint of the atlas cell. With left_top.x = 0.25 and right_bottom.x =
            // 0.5, u_mid is 0.375.
            u_mid = (cur_atlas.left_top[tex_index].x + cur_atlas.right_bottom[tex_index].x) * 0.5f;
            


            for (int q = 0; q < ARC360_SEGMENTS2; q++)
            {
                
                r1 = r2;
                c1 = c2;
                s1 = y1;
                // The end angle is recomputed from the segment count each time, so rounding error
                // does not accumulate across the ring.
                r2 = (q + 1) * DEGREES_ARC3602;
                c2 = Mathf.Sin(r2);
                y1 = Mathf.Cos(r2);
                aux = quadIndex * 4;
                vertices[aux + 3].x = position.x + c1 * cr_Mx;
                vertices[aux + 3].y = -position.y + s1 * cr_Mx;
                vertices[aux + 2].x = position.x + c1 * cr_mx;
                vertices[aux + 2].y = -position.y + s1 * cr_mx;
                vertices[aux + 1].x = position.x + c2 * cr_mx;
                vertices[aux + 1].y = -position.y + y1 * cr_mx;
                vertices[aux + 0].x = position.x + c2 * cr_Mx;
                vertices[aux + 0].y = -position.y + y1 * cr_Mx;
                           
                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;
                colors[aux + 0] = colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = c;
                // All four corners share u_mid, so each quad samples a single vertical line of the
                // cell and shows no variation along the arc.
                UVs[aux + 0].x = u_mid;
                UVs[aux + 1].x = u_mid;
                UVs[aux + 2].x = u_mid;
                UVs[aux + 3].x = u_mid;
                // v runs from left_top.y on the outer edge to right_bottom.y on the inner edge, so
                // the texture shows as a gradient across the band's width.
                UVs[aux + 0].y = cur_atlas.left_top[tex_index].y;
                UVs[aux + 1].y = cur_atlas.right_bottom[tex_index].y;
                UVs[aux + 2].y = cur_atlas.right_bottom[tex_index].y;
                UVs[aux + 3].y = cur_atlas.left_top[tex_index].y;

                quadIndex++;
                  

            }
        }

        /// <summary>
        /// Draws a quarter arc as 8 quads starting at angle a1. At 0.19634955 rad (pi/16) per quad,
        /// the sweep is 8 * pi/16 = pi/2.
        /// </summary>
        public void DrawArc90(Vector2 position, float radius, float a1, float thickness, Color c, int tex_index)
        {
            float r1, r2, c1, s1, c2, y1;
            int aux = 0;
            float cr_mx = radius - thickness;
            float cr_Mx = radius + thickness;
            r2 = a1;
            c2 = Mathf.Sin(r2);
            y1 = Mathf.Cos(r2);
            // Drawn only when more than 8 quad slots remain. With numTotalQuads 100, a call at
            // quadIndex 92 returns with nothing drawn.
            if (quadIndex >= numTotalQuads - 8)
            {
                return;
            }
            // Unlike the dashed ring, every step emits a quad, so the arc is continuous.
            for (int q = 0; q < 8; q++)
            {
                r1 = r2;
                c1 = c2;
                s1 = y1;
                // The end angle is offset from a1 and recomputed from q, so the last edge lands
                // exactly at a1 + pi/2.
                r2 = a1 + (q + 1) * (0.19634955f);
                c2 = Mathf.Sin(r2);
                y1 = Mathf.Cos(r2);
                aux = quadIndex * 4;
                vertices[aux + 3].x = position.x + c1 * cr_Mx;
                vertices[aux + 3].y = -position.y + s1 * cr_Mx;

                vertices[aux + 2].x = position.x + c1 * cr_mx;
                vertices[aux + 2].y = -position.y + s1 * cr_mx;
                vertices[aux + 1].x = position.x + c2 * cr_mx;
                vertices[aux + 1].y = -position.y + y1 * cr_mx;
                vertices[aux + 0].x = position.x + c2 * cr_Mx;
                vertices[aux + 0].y = -position.y + y1 * cr_Mx;
                                
                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;
                colors[aux + 0] = colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = c;
                // The UV layout differs from DrawArc360Segments: corner 0 gets (left_top.x,
                // right_bottom.y), 1 gets (left_top.x, left_top.y), 2 gets (right_bottom.x,
                // left_top.y) and 3 gets (right_bottom.x, right_bottom.y). Each quad maps the
                // whole cell.
                UVs[aux + 0].x = cur_atlas.left_top[tex_index].x;
                UVs[aux + 1].x = cur_atlas.left_top[tex_index].x;
                UVs[aux + 2].x = cur_atlas.right_bottom[tex_index].x;
                UVs[aux + 3].x = cur_atlas.right_bottom[tex_index].x;

                UVs[aux + 2].y = cur_atlas.left_top[tex_index].y;
                UVs[aux + 3].y = cur_atlas.right_bottom[tex_index].y;
                UVs[aux + 0].y = cur_atlas.right_bottom[tex_index].y;
                UVs[aux + 1].y = cur_atlas.left_top[tex_index].y;

                quadIndex++;
                
                     
                
            }
        }

        /// <summary>
        /// Draws 2 * segments quads centred on rotation, spanning 2 * segments * pi/16 rad. The
        /// outer edge is coloured c1 and the inner edge c2. Alpha can be tapered toward both ends
        /// through pinch.
        /// </summary>
        public void DrawRingArc(Vector2 position, float rotation, float radius, float thickness, float pinch, int segments, Color c1,Color c2, int tex_index)
        {
            float r1, r2, a1, a2;
            int aux = 0;
            float cr_mx = radius - thickness;  
            float cr_Mx = radius + thickness;
            float x1,y0,x0,y1;
            // The first edge lies segments steps before rotation. With segments 8, it sits pi/2
            // behind rotation and the last edge pi/2 ahead, a half ring in all.
            r1 = rotation - segments * (0.19634955f);
            // a1 holds the alpha factor of the edge the loop is about to start from. It starts at
            // 0 below 16 segments and at 1 from 16 up, where the sweep reaches at least a full
            // circle.
            if (segments < 16)
            {
                a1 = 0;
            } else
            {
                a1 = 1;
            }
            
            x1 = Mathf.Sin(r1);
            y1 = Mathf.Cos(r1);
            // Drawn only when more than 2 * segments slots remain. A segments of 0 or less makes
            // the loop empty.
            if (quadIndex >= numTotalQuads - (segments * 2))
            {
                return;
            }

            // sg runs from -segments to segments - 1, so sg + 1 is the signed step count of each
            // segment's end edge from the centre.
            for (int sg = -segments; sg < segments; sg++)
            {
                a2 = a1;
                r2 = r1;
                x0 = x1;
                y0 = y1;
                // Shifts the start edge's alpha into a2 before a1 is recomputed for the end edge,
                // so neighbouring quads share edge alpha and the fade has no steps.
                if (pinch > 0)
                {
                    // Linear fade: the factor is 0 at the far ends and reaches 1 once the edge is
                    // within (1 - pinch) of the half-span from the centre. With segments 8 and
                    // pinch 0.5, sg = -8 gives a1 = (1 - 7/8) / 0.5 = 0.25, and sg + 1 = -4 gives
                    // 1.
                    a1 = Mathf.Min(1, (1 - Mathf.Abs((float)(sg+1) / (float)segments)) / (pinch));
                }
                r1 = rotation + (sg + 1) * (0.19634955f);
                x1 = Mathf.Sin(r1);
                y1 = Mathf.Cos(r1);
                aux = quadIndex * 4;
                vertices[aux + 3].x = position.x + x0 * cr_Mx;
                vertices[aux + 3].y = -position.y + y0 * cr_Mx;
                vertices[aux + 2].x = position.x + x0 * cr_mx;
                vertices[aux + 2].y = -position.y + y0 * cr_mx;
                vertices[aux + 1].x = position.x + x1 * cr_mx;
                vertices[aux + 1].y = -position.y + y1 * cr_mx;
                vertices[aux + 0].x = position.x + x1 * cr_Mx;
                vertices[aux + 0].y = -position.y + y1 * cr_Mx;

                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;
                // c1 goes on the outer corners (0, 3) and c2 on the inner ones (1, 2), so the
                // colour shifts from outer to inner across the band.
                colors[aux + 0] = colors[aux + 3] = c1;
                colors[aux + 1] = colors[aux + 2] = c2;

                // The end edge (corners 0, 1) takes a1 and the start edge (corners 2, 3) takes a2.
                // Each factor scales the alpha already in c1 or c2 and does not replace it.
                colors[aux + 0].a = colors[aux + 0].a * a1;
                colors[aux + 1].a = colors[aux + 1].a * a1;

                colors[aux + 2].a = colors[aux + 2].a * a2;
                colors[aux + 3].a = colors[aux + 3].a * a2;

                UVs[aux + 0].x = cur_atlas.left_top[tex_index].x;
                UVs[aux + 1].x = cur_atlas.left_top[tex_index].x;
                UVs[aux + 2].x = cur_atlas.right_bottom[tex_index].x;
                UVs[aux + 3].x = cur_atlas.right_bottom[tex_index].x;

                UVs[aux + 2].y = cur_atlas.left_top[tex_index].y;
                UVs[aux + 3].y = cur_atlas.right_bottom[tex_index].y;
                UVs[aux + 0].y = cur_atlas.right_bottom[tex_index].y;
                UVs[aux + 1].y = cur_atlas.left_top[tex_index].y;

                quadIndex++;
              
            }
        }

        
        /// <summary>
        /// Draws a rotated quad that hangs from position instead of centring on it. The edge
        /// through position spans 2 * scale.x, and the quad extends 2 * scale.y away from that
        /// edge.
        /// </summary>
        public void DrawQuadRotatedOffset(Vector2 position, Vector2 scale, float rotation, Color c, int tex_index)
        {
            if (quadIndex < numTotalQuads)
            {
                // After doubling, scale.y is the full length from the anchored edge, not a
                // half-extent.
                scale.y *= 2;
                float cs;
                float sn;
                int aux;
                sn = Mathf.Sin(rotation);
                cs = Mathf.Cos(rotation);
                aux = quadIndex * 4;
                // Corners 1 and 2 lie on the anchored edge, at position ± (cs, -sn) * scale.x in
                // stored space. Corners 0 and 3 are shifted by (-sn, -cs) * scale.y. At rotation 0
                // with position (0, 0) and scale (1, 1), the corners are 1 = (-1, 0), 2 = (1, 0),
                // 0 = (-1, -2) and 3 = (1, -2).
                vertices[aux + 0].x = position.x - cs * scale.x - sn * scale.y;
                vertices[aux + 1].x = position.x - cs * scale.x;
                vertices[aux + 2].x = position.x + cs * scale.x;
                vertices[aux + 3].x = position.x + cs * scale.x - sn * scale.y;
                vertices[aux + 0].y = -position.y - cs * scale.y + sn * scale.x;
                vertices[aux + 1].y = -position.y + sn * scale.x;
                vertices[aux + 2].y = -position.y - sn * scale.x;
                vertices[aux + 3].y = -position.y - cs * scale.y - sn * scale.x;
                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;
                
                colors[aux + 0] = colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = c;
                UVs[aux + 0].x = cur_atlas.left_top[tex_index].x;
                UVs[aux + 1].x = cur_atlas.left_top[tex_index].x;
                UVs[aux + 2].x = cur_atlas.right_bottom[tex_index].x;
                UVs[aux + 3].x = cur_atlas.right_bottom[tex_index].x;

                // This UV layout matches DrawArc90: corner 0 gets (left_top.x, right_bottom.y) and
                // corner 2 gets (right_bottom.x, left_top.y).
                UVs[aux + 2].y = cur_atlas.left_top[tex_index].y;
                UVs[aux + 3].y = cur_atlas.right_bottom[tex_index].y;
                UVs[aux + 0].y = cur_atlas.right_bottom[tex_index].y;
                UVs[aux + 1].y = cur_atlas.left_top[tex_index].y;

                quadIndex++;
                
            }
        }

        /// <summary>
        /// Draws a straight band from position to position2 with half-width thickness. The atlas u
        /// coordinate runs along the line and v across it.
        /// </summary>
        public void DrawQuadLine(Vector2 position, Vector2 position2, float thickness, Color c, int tex_index)
        {
            if (quadIndex < numTotalQuads)
            {
                Vector2 dist;
                Vector2 perp;
                dist = position2 - position;
                // If the two points coincide, Unity's Normalize leaves a zero vector, perp becomes
                // zero and the quad has no area.
                dist.Normalize();
                // perp is dist turned a quarter turn and scaled to thickness. For a line along +x
                // with thickness 1, perp is (0, 1).
                perp.x = -dist.y * thickness;
                perp.y = dist.x * thickness;
                int aux;
                
                aux = quadIndex * 4;
                // The y terms carry the opposite sign to the x terms because stored y is negated.
                // Each corner therefore sits at the caller-space point ±perp from its endpoint,
                // with corners 0 and 1 at position and 2 and 3 at position2.
                vertices[aux + 1].x = position.x - perp.x;
                vertices[aux + 0].x = position.x + perp.x;
                vertices[aux + 3].x = position2.x + perp.x;
                vertices[aux + 2].x = position2.x - perp.x;
                vertices[aux + 1].y = -position.y + perp.y;
                vertices[aux + 0].y = -position.y - perp.y;
                vertices[aux + 3].y = -position2.y - perp.y;
                vertices[aux + 2].y = -position2.y + perp.y;
                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;
                colors[aux + 0] = colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = c;
                // u is left_top at the start point (corners 0, 1) and right_bottom at the end
                // point (corners 2, 3), so the cell's width stretches along the whole line.
                UVs[aux + 0].x = cur_atlas.left_top[tex_index].x;
                UVs[aux + 1].x = cur_atlas.left_top[tex_index].x;
                UVs[aux + 2].x = cur_atlas.right_bottom[tex_index].x;
                UVs[aux + 3].x = cur_atlas.right_bottom[tex_index].x;

                UVs[aux + 2].y = cur_atlas.left_top[tex_index].y;
                UVs[aux + 3].y = cur_atlas.right_bottom[tex_index].y;
                UVs[aux + 0].y = cur_atlas.right_bottom[tex_index].y;
                UVs[aux + 1].y = cur_atlas.left_top[tex_index].y;
                quadIndex++;
            }
        }
        /// <summary>
        /// Subtracts offset from every vertex of quads old_index through quadIndex - 1, so the
        /// group moves by -offset in caller coordinates. An old_index at or above quadIndex leaves
        /// everything unchanged.
        /// </summary>
        public void PreviousQuadsOffset(int old_index, Vector2 offset)
        {
            int aux;
            // Stored y is negated, so the offset's y is negated too before it is applied.
            // Otherwise the vertical shift would go the wrong way.
            offset.y *= -1.0f;
            // Only the x and y of each of the four vertices change; colour, UV and z stay as
            // drawn.
            for (int i = quadIndex - 1; i >= old_index; i--)
            {
                aux = i * 4;
                for (int j = 0; j < 4; j++)
                {
                    vertices[aux + j].x -= offset.x;
                    vertices[aux + j].y -= offset.y;
                }
            }
        }

        /// <summary>
        /// Rotates every vertex of the recorded quads about position by rotation radians. Sine and
        /// cosine are computed once for the whole group.
        /// </summary>
        public void PreviousQuadsRotate(int old_index, Vector2 position, float rotation)
        {
            int aux;
            float tx;
            float ty;
            float s;
            float c;
            s = Mathf.Sin(rotation);
            c = Mathf.Cos(rotation);
            // The pivot is moved into stored (y-negated) space, and the rotation formula below
            // works in that space.
            position.y *= -1.0f;
            for (int i = quadIndex - 1; i >= old_index; i--)
            {
                aux = i * 4;
                for (int j = 0; j < 4; j++)
                {
                    tx = vertices[aux + j].x - position.x;
                    ty = vertices[aux + j].y - position.y;
                    // Standard 2D rotation of the offset (tx, ty). With rotation pi/2, a vertex 1
                    // unit right of the pivot in stored space moves to 1 unit above it in stored
                    // space.
                    vertices[aux + j].x = position.x + c * tx - s * ty;
                    vertices[aux + j].y = position.y + s * tx + c * ty;
                }
            }
        }

        /// <summary>
        /// Uniform scaling of the recorded quads about position. A scale of 2 doubles each vertex's
        /// distance from the pivot, and 0 collapses the group onto it.
        /// </summary>
        public void PreviousQuadsScale(int old_index, Vector2 position, float scale)
        {
            int aux;
            float tx;
            float ty;
            position.y *= -1.0f;
            for (int i = quadIndex - 1; i >= old_index; i--)
            {
                aux = i * 4;
                for (int j = 0; j < 4; j++)
                {
                    tx = vertices[aux + j].x - position.x;
                    ty = vertices[aux + j].y - position.y;
                    vertices[aux + j].x = position.x + scale * tx;
                    vertices[aux + j].y = position.y + scale * ty;
                }
            }
        }

        /// <summary>
        /// Like the uniform overload, but x and y take separate factors. sy acts in stored space,
        /// so a negative sy mirrors the group about the pivot's horizontal line.
        /// </summary>
        public void PreviousQuadsScale(int old_index, Vector2 position, float sx, float sy)
        {
            int aux;
            float tx;
            float ty;
            position.y *= -1.0f;
            for (int i = quadIndex - 1; i >= old_index; i--)
            {
                aux = i * 4;
                for (int j = 0; j < 4; j++)
                {
                    tx = vertices[aux + j].x - position.x;
                    ty = vertices[aux + j].y - position.y;
                    vertices[aux + j].x = position.x + sx * tx;
                    vertices[aux + j].y = position.y + sy * ty;
                }
            }
        }

        /// <summary>
        /// Multiplies the alpha of the recorded quads by alpha. All four corners receive vertex 0's
        /// product, so per-corner alpha, such as DrawRingArc's fade, is flattened to vertex 0's
        /// value.
        /// </summary>
        public void PreviousQuadsAlpha(int old_index, float alpha)
        {
            int aux;
            for (int i = quadIndex - 1; i >= old_index; i--)
            {
                aux = i * 4;
                // The right-hand side is read once, before the chained assignment runs, so vertex
                // 0's alpha is multiplied only once.
                colors[aux + 0].a = colors[aux + 1].a = colors[aux + 2].a = colors[aux + 3].a = colors[aux].a*alpha;
            }
        }

        /// <summary>
        /// Multiplies each recorded quad's vertex 0 colour, channel by channel, by c and copies the
        /// result to the other three corners. Gradients from DrawRingArc or DrawTile4 become vertex
        /// 0's colour.
        /// </summary>
        public void PreviousQuadsColor(int old_index, Color c)
        {
            int aux;
            for (int i = quadIndex - 1; i >= old_index; i--)
            {
                aux = i * 4;
                colors[aux + 0].r *= c.r;
                colors[aux + 0].g *= c.g;
                colors[aux + 0].b *= c.b;
                colors[aux + 0].a *= c.a;
                // Vertex 0 is copied after the multiplication, so every corner ends up with the
                // tinted colour.
                colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = colors[aux];
            }
        }

        /// <summary>
        /// Applies a rotation, a uniform scale about position and an alpha multiply to the recorded
        /// quads in one pass, matching PreviousQuadsRotate, then PreviousQuadsScale, then
        /// PreviousQuadsAlpha.
        /// </summary>
        public void PreviousQuadsModify(int old_index, Vector2 position, float rotation, float scale, float alpha)
        {

            int aux;
            float tx;
            float ty;
            float s;
            float c;
            // Folding scale into the sine and cosine turns rotation and scaling into one matrix.
            // With rotation 0 and scale 2, s is 0 and c is 2, which is a plain doubling.
            s = Mathf.Sin(rotation) * scale;
            c = Mathf.Cos(rotation) * scale;
            position.y *= -1.0f;
            for (int i = quadIndex - 1; i >= old_index; i--)
            {
                aux = i * 4;
                for (int j = 0; j < 4; j++)
                {
                    tx = vertices[aux + j].x - position.x;
                    ty = vertices[aux + j].y - position.y;
                    vertices[aux + j].x = position.x + c * tx - s * ty;
                    vertices[aux + j].y = position.y + s * tx + c * ty;
                }
                // aux still points at this quad after the vertex loop. As in PreviousQuadsAlpha,
                // all corners take vertex 0's alpha times alpha.
                colors[aux + 0].a = colors[aux + 1].a = colors[aux + 2].a = colors[aux + 3].a = colors[aux].a * alpha;
            }
        }

        /// <summary>
        /// Draws a rectangle centred on position with half-extents w and h, rotated by rotation. It
        /// maps the whole texture (0..1) instead of an atlas cell, and the a argument replaces c's
        /// alpha.
        /// </summary>
        public void DrawTileFullRotated(Vector2 position, float w, float h, float rotation, Color c, float a)
        {

            if (quadIndex < numTotalQuads)
            {
                // The alpha argument overrides c.a rather than multiplying it, so c's own alpha is
                // ignored.
                c.a = a;
                float cs;
                float sn;
                int aux;
                sn = Mathf.Sin(rotation);
                cs = Mathf.Cos(rotation);
                aux = quadIndex * 4;
                // Each corner is (±w, ±h) rotated and added to position in stored space. At
                // rotation 0 with position (0, 0), w 2 and h 1, corner 0 is (-2, -1) and corner 2
                // is (2, 1).
                vertices[aux + 0].x = position.x - cs * w - sn * h;
                vertices[aux + 1].x = position.x - cs * w + sn * h;
                vertices[aux + 2].x = position.x + cs * w + sn * h;
                vertices[aux + 3].x = position.x + cs * w - sn * h;

                vertices[aux + 0].y = -position.y - cs * h + sn * w;
                vertices[aux + 1].y = -position.y + cs * h + sn * w;
                vertices[aux + 2].y = -position.y + cs * h - sn * w;
                vertices[aux + 3].y = -position.y - cs * h - sn * w;

                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;

                colors[aux + 0] = colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = c;

                // Full-texture UVs: corner 0 gets (0, 0), 1 gets (0, 1), 2 gets (1, 1) and 3 gets
                // (1, 0). Left and bottom corners in stored space map to u = 0 and v = 0.
                UVs[aux + 0].x = 0;
                UVs[aux + 1].x = 0;
                UVs[aux + 2].x = 1;
                UVs[aux + 3].x = 1;

                UVs[aux + 2].y = 1;
                UVs[aux + 3].y = 0;
                UVs[aux + 0].y = 0;
                UVs[aux + 1].y = 1;
                quadIndex++;

            }
        }

        /// <summary>
        /// Unrotated form of DrawTileFullRotated, with the same corner order and full 0..1 UVs,
        /// without the sine and cosine.
        /// </summary>
        public void DrawTileFull(Vector2 position, float w, float h, Color c, float a)
        {

            if (quadIndex < numTotalQuads)
            {
                c.a = a;
                int aux;
                aux = quadIndex * 4;
                vertices[aux + 0].x = position.x - w;
                vertices[aux + 1].x = position.x - w;
                vertices[aux + 2].x = position.x + w;
                vertices[aux + 3].x = position.x + w;

                vertices[aux + 0].y = -position.y - h;
                vertices[aux + 1].y = -position.y + h;
                vertices[aux + 2].y = -position.y + h;
                vertices[aux + 3].y = -position.y - h;

                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;

                colors[aux + 0] = colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = c;

                UVs[aux + 0].x = 0;
                UVs[aux + 1].x = 0;
                UVs[aux + 2].x = 1;
                UVs[aux + 3].x = 1;

                UVs[aux + 2].y = 1;
                UVs[aux + 3].y = 0;
                UVs[aux + 0].y = 0;
                UVs[aux + 1].y = 1;

                quadIndex++;

            }
        }

        /// <summary>
        /// Axis-aligned rectangle with UVs taken from uv, which must hold at least four entries.
        /// Each corner's u comes from the matching uv entry, but v is taken from a rotated index.
        /// </summary>
        public void DrawTileUV(Vector2 position, float w, float h, Color c, float a, Vector2[] uv)
        {
            if (quadIndex < numTotalQuads)
            {
                c.a = a;
                int aux;
                aux = quadIndex * 4;
                vertices[aux + 0].x = position.x - w;
                vertices[aux + 1].x = position.x - w;
                vertices[aux + 2].x = position.x + w;
                vertices[aux + 3].x = position.x + w;

                vertices[aux + 0].y = -position.y - h;
                vertices[aux + 1].y = -position.y + h;
                vertices[aux + 2].y = -position.y + h;
                vertices[aux + 3].y = -position.y - h;

                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;

                colors[aux + 0] = colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = c;

                // u is read straight from uv[i].x for corner i.
                UVs[aux + 0].x = uv[0].x;
                UVs[aux + 1].x = uv[1].x;
                UVs[aux + 2].x = uv[2].x;
                UVs[aux + 3].x = uv[3].x;

                // v is taken two entries round: corners 2, 3, 0 and 1 take uv[0].y, uv[1].y,
                // uv[2].y and uv[3].y. With uv = (0,0), (0,1), (1,1), (1,0), corner 0 ends up with
                // (0, 1) and corner 1 with (0, 0).
                UVs[aux + 2].y = uv[0].y;
                UVs[aux + 3].y = uv[1].y;
                UVs[aux + 0].y = uv[2].y;
                UVs[aux + 1].y = uv[3].y;
                quadIndex++;

            }
        }

        /// <summary>
        /// Rotated rectangle like DrawTileFullRotated, with UVs taken from uv, which must hold at
        /// least four entries. The v convention differs from DrawTileUV.
        /// </summary>
        public void DrawTileUVRotated(Vector2 position, float w, float h, float rotation, Color c, float a, Vector2[] uv)
        {

            if (quadIndex < numTotalQuads)
            {
                c.a = a;
                float cs;
                float sn;
                int aux;
                sn = Mathf.Sin(rotation);
                cs = Mathf.Cos(rotation);
                aux = quadIndex * 4;
                vertices[aux + 0].x = position.x - cs * w - sn * h;
                vertices[aux + 1].x = position.x - cs * w + sn * h;
                vertices[aux + 2].x = position.x + cs * w + sn * h;
                vertices[aux + 3].x = position.x + cs * w - sn * h;

                vertices[aux + 0].y = -position.y - cs * h + sn * w;
                vertices[aux + 1].y = -position.y + cs * h + sn * w;
                vertices[aux + 2].y = -position.y + cs * h - sn * w;
                vertices[aux + 3].y = -position.y - cs * h - sn * w;

                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;

                colors[aux + 0] = colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = c;

                UVs[aux + 0].x = uv[0].x;
                UVs[aux + 1].x = uv[1].x;
                UVs[aux + 2].x = uv[2].x;
                UVs[aux + 3].x = uv[3].x;

                // v is taken from the same index as u and flipped as 1 - y, with no index
                // rotation. The same uv array therefore maps differently here than in DrawTileUV.
                UVs[aux + 0].y = 1 - uv[0].y;
                UVs[aux + 1].y = 1 - uv[1].y;
                UVs[aux + 2].y = 1 - uv[2].y;
                UVs[aux + 3].y = 1 - uv[3].y;
                quadIndex++;

            }
        }

        /// <summary>
        /// Draws a rotated atlas quad whose placement point is set by pivot, given in units of
        /// scale. With pivot (0, 0) the quad is centred on position, and the centre is shifted by
        /// -pivot * scale at rotation 0.
        /// </summary>
        public void DrawQuadWithPivot(Vector2 position, Vector2 scale, Vector2 pivot, float rotation, Color c, int tex_index, bool h_flip, bool v_flip)
        {

            if (quadIndex < numTotalQuads)
            {
                // Scales pivot into world units so that p1 and p2 can be taken as the distances
                // from position to the two sides.
                pivot.x = pivot.x * scale.x;
                pivot.y = pivot.y * scale.y;
                Vector2 p1 = scale;
                Vector2 p2 = scale;
                // p1 holds the distances to the right and bottom sides, p2 those to the left and
                // top, in stored space. With scale (2, 1) and pivot (0.5, 0), pivot.x becomes 1,
                // so the quad reaches 3 to the left and 1 to the right.
                p1.x = p1.x - pivot.x;
                p1.y = p1.y - pivot.y;
                p2.x = p2.x + pivot.x;
                p2.y = p2.y + pivot.y;
                float sn = Mathf.Sin(rotation);
                float cs = Mathf.Cos(rotation);
                int aux = quadIndex * 4;
                // Corners are rotated exactly as in DrawTileFullRotated, but the half-extents
                // differ per side, taken from p1 and p2.
                vertices[aux + 0].x = position.x - cs * p2.x - sn * p1.y;
                vertices[aux + 1].x = position.x - cs * p2.x + sn * p2.y;
                vertices[aux + 2].x = position.x + cs * p1.x + sn * p2.y;
                vertices[aux + 3].x = position.x + cs * p1.x - sn * p1.y;

                vertices[aux + 0].y = -position.y - cs * p1.y + sn * p2.x;
                vertices[aux + 1].y = -position.y + cs * p2.y + sn * p2.x;
                vertices[aux + 2].y = -position.y + cs * p2.y - sn * p1.x;
                vertices[aux + 3].y = -position.y - cs * p1.y - sn * p1.x;

                // h_flip keeps the corners and swaps u, which mirrors the cell horizontally.
                if (h_flip)
                {
                    UVs[aux + 2].x = cur_atlas.left_top[tex_index].x;
                    UVs[aux + 3].x = cur_atlas.left_top[tex_index].x;
                    UVs[aux + 0].x = cur_atlas.right_bottom[tex_index].x;
                    UVs[aux + 1].x = cur_atlas.right_bottom[tex_index].x;
                }
                else
                {
                    UVs[aux + 0].x = cur_atlas.left_top[tex_index].x;
                    UVs[aux + 1].x = cur_atlas.left_top[tex_index].x;
                    UVs[aux + 2].x = cur_atlas.right_bottom[tex_index].x;
                    UVs[aux + 3].x = cur_atlas.right_bottom[tex_index].x;
                }

                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;

                colors[aux + 0] = colors[aux + 1] = colors[aux + 2] = colors[aux + 3] = c;

                // v_flip chooses between two v layouts. The default puts right_bottom.y on corners
                // 0 and 3, while flipped gives them left_top.y, which mirrors the cell vertically.
                if (v_flip)
                {
                    UVs[aux + 0].y = cur_atlas.left_top[tex_index].y;
                    UVs[aux + 1].y = cur_atlas.right_bottom[tex_index].y;
                    UVs[aux + 2].y = cur_atlas.right_bottom[tex_index].y;
                    UVs[aux + 3].y = cur_atlas.left_top[tex_index].y;
                    
                }
                else
                {
                    UVs[aux + 2].y = cur_atlas.left_top[tex_index].y;
                    UVs[aux + 3].y = cur_atlas.right_bottom[tex_index].y;
                    UVs[aux + 0].y = cur_atlas.right_bottom[tex_index].y;
                    UVs[aux + 1].y = cur_atlas.left_top[tex_index].y;
                    
                }
                
                quadIndex++;
            }
        }

        /// <summary>
        /// Writes one quad from caller-supplied corners, per-corner colours and UVs. Each array
        /// must hold at least four entries, and unlike the other methods this one keeps per-corner
        /// colours, so gradients are possible.
        /// </summary>
        public void DrawTile4(Vector2[] v, Color[] c, Vector2[] uv)
        {
            if (quadIndex < numTotalQuads)
            {
                int aux;
                aux = quadIndex * 4;
                vertices[aux + 0].x = v[0].x;
                vertices[aux + 1].x = v[1].x;
                vertices[aux + 2].x = v[2].x;
                vertices[aux + 3].x = v[3].x;

                // Only the corner y values are negated into stored space; the UVs are copied as
                // given.
                vertices[aux + 0].y = -v[0].y;
                vertices[aux + 1].y = -v[1].y;
                vertices[aux + 2].y = -v[2].y;
                vertices[aux + 3].y = -v[3].y;

                vertices[aux + 0].z = vertices[aux + 1].z = vertices[aux + 2].z = vertices[aux + 3].z = z_offset;

                colors[aux + 0] = c[0];
                colors[aux + 1] = c[1];
                colors[aux + 2] = c[2];
                colors[aux + 3] = c[3];

                UVs[aux + 0].x = uv[0].x;
                UVs[aux + 1].x = uv[1].x;
                UVs[aux + 2].x = uv[2].x;
                UVs[aux + 3].x = uv[3].x;

                UVs[aux + 0].y = uv[0].y;
                UVs[aux + 1].y = uv[1].y;
                UVs[aux + 2].y = uv[2].y;
                UVs[aux + 3].y = uv[3].y;
                quadIndex++;
            }
        }
    }


    

    
}
