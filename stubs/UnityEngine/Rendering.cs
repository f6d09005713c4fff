// Stand-in for Unity's rendering and audio components. Nothing is drawn or played: they keep
// their values (materials, meshes, renderer settings, clips and volume).
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }

    public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
}

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class Mesh : Object
    {
        Vector3[] mNormals = new Vector3[0];
        readonly List<int[]> mTriangles = new List<int[]>();

        public Vector3[] normals { get { return (Vector3[])mNormals.Clone(); } set { mNormals = (Vector3[])value.Clone(); } }

        public int subMeshCount
        {
            get { return mTriangles.Count; }
            set { while (mTriangles.Count < value) mTriangles.Add(new int[0]); while (mTriangles.Count > value) mTriangles.RemoveAt(mTriangles.Count - 1); }
        }

        public int[] GetTriangles(int submesh) { return (int[])mTriangles[submesh].Clone(); }

        public void SetTriangles(int[] triangles, int submesh) { mTriangles[submesh] = (int[])triangles.Clone(); }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        [SerializeField]
        bool mEnabled = true;
        public Material material;

        public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

        /// <summary>True while the renderer is enabled on an active object.</summary>
        public bool isVisible { get { return mEnabled && gameObject.activeInHierarchy; } }
    }

    public class MeshRenderer : Renderer
    {
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;
        public bool useLightProbes = true;
        public Rendering.ReflectionProbeUsage reflectionProbeUsage = Rendering.ReflectionProbeUsage.BlendProbes;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>No sound is made: the source keeps its clip and volume.</summary>
        public void Play() { }

        /// <summary>
        /// The clip argument is ignored and nothing plays, whereas Unity plays the given clip once
        /// over this source without replacing clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }
}
