// Stand-in for the gradient sky asset's base class: it builds the sky's mesh, coloured from its gradient.
using UnityEngine;

namespace Talteto
{
    public class GradientSkyCommon : MonoBehaviour
    {
        private const float c_Tolerance = 0.001f;

        public Gradient gradient;
        [HideInInspector]
        public Gradient cacheGradient;

        // Light at the horizon, blue above.
        protected void CreateDefaultGradient()
        {
            gradient = new Gradient();
            gradient.colorKeys = new[] { new GradientColorKey(new Color(0.9f, 0.95f, 1f), 0), new GradientColorKey(new Color(0.3f, 0.6f, 1f), 1) };
        }

        // A strip one unit wide: a row of two vertices for each colour key, at the key's height and in its
        // colour. The gradient it was made from is kept in cacheGradient.
        protected Mesh CreateMesh()
        {
            GradientColorKey[] keys = (GradientColorKey[])gradient.colorKeys.Clone();
            Vector3[] vertices = new Vector3[keys.Length * 2];
            Color[] colors = new Color[keys.Length * 2];
            int[] triangles = new int[(keys.Length - 1) * 6];
            for (int i = 0; i < keys.Length; i++)
            {
                vertices[2 * i] = new Vector3(-0.5f, keys[i].time - 0.5f, 0);
                vertices[2 * i + 1] = new Vector3(0.5f, keys[i].time - 0.5f, 0);
                colors[2 * i] = keys[i].color;
                colors[2 * i + 1] = keys[i].color;
                if (i > 0)
                {
                    new[] { 2 * i - 2, 2 * i, 2 * i - 1, 2 * i - 1, 2 * i, 2 * i + 1 }.CopyTo(triangles, (i - 1) * 6);
                }
            }
            cacheGradient = new Gradient();
            cacheGradient.colorKeys = keys;
            Mesh mesh = new Mesh();
            mesh.vertices = vertices;
            mesh.colors = colors;
            mesh.triangles = triangles;
            return mesh;
        }

        protected void CreateMeshRenderer(Material material)
        {
            GetComponent<MeshRenderer>().sharedMaterial = material;
        }

        protected bool IsColorKeyApproxEqual(GradientColorKey a, GradientColorKey b)
        {
            return Mathf.Abs(a.time - b.time) < c_Tolerance && Mathf.Abs(a.color.r - b.color.r) < c_Tolerance
                && Mathf.Abs(a.color.g - b.color.g) < c_Tolerance && Mathf.Abs(a.color.b - b.color.b) < c_Tolerance
                && Mathf.Abs(a.color.a - b.color.a) < c_Tolerance;
        }
    }
}
