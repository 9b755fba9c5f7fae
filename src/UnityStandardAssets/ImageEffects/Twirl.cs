/*
 * Builds and caches grids of zero-area triangles, one per cell, split across meshes to keep each
 * within 16-bit indices, and defines the Twirl camera effect, which hands its angle, center and
 * radius to a shared distortion routine each rendered frame.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    class Triangles {

        static int currentTris = 0;

        static Mesh[] meshes = null;
        static bool HasMeshes() {
            if (meshes == null) {
                return false;
            }
            for (var i = 0; i < meshes.Length; i++) {
                if (null == meshes[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Destroys each cached mesh immediately and clears the cache so the next GetMeshes call
        /// rebuilds it.
        /// </summary>
        static void Cleanup() {
            if (meshes == null)
                return;

            for (int i = 0; i < meshes.Length; i++) {
                if (null != meshes[i]) {
                    Object.DestroyImmediate(meshes[i]);
                    meshes[i] = null;
                }
            }
            meshes = null;
        }

        static Mesh[] GetMeshes(int totalWidth, int totalHeight ) {
            // Reuses the cache only when every mesh exists and the cell count matches, so a
            // different width and height with the same product also reuses it.
            if (HasMeshes() && currentTris == (totalWidth * totalHeight)) {
                return meshes;
            }

            // 65535 / 3 = 21845 triangles, so a mesh's three indices per triangle stay within
            // 65535.
            int maxTrisPerMesh = 65535 / 3;

            int totalTris = totalWidth * totalHeight;
            currentTris = totalTris;

            // For example, 200 x 150 = 30000 triangles needs ceil(30000 / 21845) = 2 meshes.
            int meshCount = Mathf.CeilToInt((1.0f * totalTris)/(1.0f * maxTrisPerMesh));

            meshes = new Mesh[meshCount];

            int tris = 0;
            int meshIndex = 0;

            for (tris = 0; tris < (totalTris); ) {
                // The last mesh takes the remainder: with 30000 triangles, mesh 0 holds 21845 and
                // mesh 1 holds 8155.
                int trisInThisMesh = Mathf.FloorToInt(Mathf.Clamp(totalTris - tris, 0, maxTrisPerMesh));
                meshes[meshIndex] = GetMesh(trisInThisMesh, tris, totalWidth, totalHeight);
                meshIndex++;
                tris += maxTrisPerMesh;
            }

            return meshes;
        }

        static Mesh GetMesh(int triCount, int triOffset, int totalWidth, int totalHeight) {
            var mesh = new Mesh();
            mesh.hideFlags = HideFlags.DontSave;

            Vector3[] vertices = new Vector3[triCount * 3];
            Vector2[] uvs = new Vector2[triCount * 3];
            Vector2[] uv1s = new Vector2[triCount * 3];
            int[] indices = new int[triCount * 3];
            for (int i = 0; i < triCount; i++) {
                int i3 = i * 3;

                int index = triOffset + i;
                // With totalWidth 200, index 450 gives x = 50 / 200 = 0.25 and y = 2 /
                // totalHeight, using integer division for the row.
                float x = Mathf.Floor(index % totalWidth) / totalWidth;
                float y = Mathf.Floor(index / totalWidth) / totalHeight;

                // The cell position maps from 0..1 to -1..1 with z = 1; all three vertices share
                // it, so only their uv values tell them apart.
                Vector3 center = new Vector3(x * 2.0f - 1, y * 2.0f - 1, 1.0f);
                vertices[i3 + 0] = center;
                vertices[i3 + 1] = center;
                vertices[i3 + 2] = center;

                //This encodes the triangle vertex number in the texture coordinates
                uvs[i3 + 0] = new Vector2(0.0f, 0.0f);
                uvs[i3 + 1] = new Vector2(1.0f, 0.0f);
                uvs[i3 + 2] = new Vector2(0.0f, 1.0f);

                // uv2 carries the cell's 0..1 grid position on all three vertices.
                uv1s[i3 + 0] = new Vector2(x, y);
                uv1s[i3 + 1] = new Vector2(x, y);
                uv1s[i3 + 2] = new Vector2(x, y);

                indices[i3 + 0] = i3 + 0;
                indices[i3 + 1] = i3 + 1;
                indices[i3 + 2] = i3 + 2;
            }

            mesh.vertices = vertices;
            mesh.triangles = indices;
            mesh.uv = uvs;
            mesh.uv2 = uv1s;

            return mesh;
        }
    }

    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Displacement/Twirl")]
    public class Twirl : ImageEffectBase {
        public Vector2 radius = new Vector2(0.3f,0.3f);
        public float angle = 50;
        public Vector2 center = new Vector2(0.5f, 0.5f);

        // Called by camera to apply image effect
        void OnRenderImage (RenderTexture source, RenderTexture destination) {
            ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
        }
    }
}
