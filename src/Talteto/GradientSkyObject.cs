using UnityEngine;

namespace Talteto
{
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    [ExecuteInEditMode]
    public class GradientSkyObject : GradientSkyCommon
    {
        [HideInInspector]
        public MeshFilter meshFilter;

        /// <summary>
        /// Unity calls this when the component is added or reset, giving a fresh object a default
        /// gradient, its mesh, a vertex-colour material and a 20×10 scale.
        /// </summary>
        void Reset()
        {
            CreateDefaultGradient ();

            // Create mesh and save it
            meshFilter = GetComponent<MeshFilter>();
            meshFilter.sharedMesh = CreateMesh();

            // Create renderer and set color material
            CreateMeshRenderer(null);
            Material material = new Material(Shader.Find("Custom/VertexColorObject"));
            GetComponent<MeshRenderer>().sharedMaterial = material;

            // Set scale to large enough size
            transform.localScale = new Vector3(20, 10, 1);
        }

        /// <summary>
        /// Runs in the editor too. A changed key count alters the mesh shape; otherwise the first
        /// key that differs beyond tolerance triggers a single rebuild.
        /// </summary>
        void Update()
        {
            // Check for new gradient that would change the shape of the mesh
            if (gradient.colorKeys.Length != cacheGradient.colorKeys.Length)
            {
                meshFilter.sharedMesh = CreateMesh();
            }
            else
            {
                for (var i = 0; i < gradient.colorKeys.Length; i++)
                {
                    if (!IsColorKeyApproxEqual(gradient.colorKeys[i], cacheGradient.colorKeys[i]))
                    {
                        meshFilter.sharedMesh = CreateMesh();
                        break;
                    }
                }
            }
        }
    }
}
