using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// One layer of quads that RGame draws into: the vertex, UV and colour buffers it writes, and
    /// the mesh they are handed to each frame. It starts with X_QUADS_MIN quads and, when a frame
    /// fills them all, grows by X_QUADS_STEP, at most X_STEPS times.
    /// </summary>
    public class UnityRenderLayer : MonoBehaviour
    {
        public int X_QUADS_MIN;
        public int X_QUADS_STEP;
        public int X_STEPS;
        public int MXnumQuads;
        public Vector3[] MXvertices;
        public Vector2[] MXUVs;
        public Color[] MXcolors;
        public int atlas_index;
        public int layer;
        public Mesh mesh;
        public Texture2D texture;
        /// <summary>Quads written in the last frame.</summary>
        public int quads_drawn;
        int steps_taken;

        public void InitRenderLayer(int layer_index)
        {
            layer = layer_index;
            atlas_index = 0;
            steps_taken = 0;
            quads_drawn = 0;
            mesh = new Mesh();
            Allocate(X_QUADS_MIN);
        }

        /// <summary>
        /// Sizes the buffers for quads, keeping what they hold, and hands them and the triangles
        /// to the mesh (vertices first, so the triangles never point past them).
        /// </summary>
        void Allocate(int quads)
        {
            MXnumQuads = quads;
            System.Array.Resize(ref MXvertices, quads * 4);
            System.Array.Resize(ref MXUVs, quads * 4);
            System.Array.Resize(ref MXcolors, quads * 4);
            int[] triangles = new int[quads * 6];
            for (int q = 0; q < quads; q++)
            {
                // Two triangles per quad over corners 0-1-2 and 0-2-3.
                triangles[q * 6] = q * 4;
                triangles[q * 6 + 1] = q * 4 + 1;
                triangles[q * 6 + 2] = q * 4 + 2;
                triangles[q * 6 + 3] = q * 4;
                triangles[q * 6 + 4] = q * 4 + 2;
                triangles[q * 6 + 5] = q * 4 + 3;
            }
            mesh.vertices = MXvertices;
            mesh.uv = MXUVs;
            mesh.colors = MXcolors;
            mesh.triangles = triangles;
        }

        /// <summary>
        /// Collapses the quads left over from the last frame and hands the buffers to the mesh.
        /// A frame that filled them all grows them by a step, this frame's quads kept, so the
        /// next frame has room.
        /// </summary>
        public void EndDrawing(int quads)
        {
            for (int i = quads * 4; i < quads_drawn * 4; i++)
            {
                MXvertices[i] = Vector3.zero;
            }
            quads_drawn = quads;
            if (quads >= MXnumQuads && steps_taken < X_STEPS)
            {
                steps_taken++;
                Allocate(MXnumQuads + X_QUADS_STEP);
                return;
            }
            mesh.vertices = MXvertices;
            mesh.uv = MXUVs;
            mesh.colors = MXcolors;
        }
    }
}
