/*
 * Stand-in for Unity's assets and their components: Resources, TextAsset, Material, Texture,
 * Sprite, Mesh, MeshFilter, Renderer, AudioClip and AudioSource. Missing art is a blank
 * placeholder; audio keeps state only.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_prefabs = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();

        internal static void Clear()
        {
            s_prefabs.Clear();
            s_placeholders.Clear();
        }

        // A registered prefab; else a TextAsset from Resources/<path>.* beside the program (null
        // when there is no such file); else one blank placeholder of the type per path.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (s_prefabs.TryGetValue(path, out Object prefab) && systemTypeInstance.IsInstanceOfType(prefab))
            {
                return prefab;
            }
            string name = Path.GetFileName(path);
            if (systemTypeInstance == typeof(TextAsset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*") : new string[0];
                return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0])) { name = name };
            }
            string key = systemTypeInstance.FullName + ":" + path;
            if (!s_placeholders.TryGetValue(key, out Object blank))
            {
                blank = systemTypeInstance == typeof(GameObject) ? Engine.CreatePrefab(name) : (Object)Activator.CreateInstance(systemTypeInstance, true);
                blank.name = name;
                s_placeholders[key] = blank;
            }
            return blank;
        }
    }

    public class TextAsset : Object
    {
        private readonly string m_text;

        public TextAsset(string text)
        {
            m_text = text;
        }

        public string text
        {
            get { return m_text; }
        }

        public override string ToString()
        {
            return m_text;
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class AudioClip : Object
    {
    }

    public class Mesh : Object
    {
        private Vector3[] m_vertices = new Vector3[0];
        private Vector3[] m_normals = new Vector3[0];

        // Like Unity, the arrays are handed out and taken in as copies.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_vertices.Clone(); }
            set { m_vertices = (Vector3[])value.Clone(); }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_normals.Clone(); }
            set { m_normals = (Vector3[])value.Clone(); }
        }

        // The vertices of every input, moved through its matrix, in order.
        public void CombineMeshes(CombineInstance[] combine)
        {
            List<Vector3> vertices = new List<Vector3>();
            List<Vector3> normals = new List<Vector3>();
            foreach (CombineInstance ci in combine)
            {
                foreach (Vector3 v in ci.mesh.m_vertices)
                {
                    vertices.Add(ci.transform.MultiplyPoint3x4(v));
                }
                foreach (Vector3 n in ci.mesh.m_normals)
                {
                    normals.Add(ci.transform.MultiplyVector(n));
                }
            }
            m_vertices = vertices.ToArray();
            m_normals = normals.ToArray();
        }

        public void RecalculateBounds()
        {
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class MeshFilter : Component
    {
        private Mesh m_mesh;

        public Mesh mesh
        {
            get { return m_mesh; }
            set { m_mesh = value; }
        }

        public Mesh sharedMesh
        {
            get { return m_mesh; }
            set { m_mesh = value; }
        }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
        TwoSided,
        ShadowsOnly
    }
}
