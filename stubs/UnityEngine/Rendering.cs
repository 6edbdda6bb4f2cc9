// Stand-in for the Unity engine: Shader, Material, MaterialPropertyBlock and the renderers (MeshRenderer,
// SkinnedMeshRenderer, LineRenderer). State only (materials, their properties, property blocks, shadow
// options, line points); nothing is drawn. Renderer.material gives the renderer its own copy, as in the engine.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>Stand-in only: the named values of a material or a property block.</summary>
    [Serializable]
    internal sealed class PropertySheet
    {
        internal enum Kind { Float, Color, Texture }

        [Serializable]
        internal sealed class Entry
        {
            public string Name;
            public Kind Kind;
            public float Float;
            public Color Color;
            public Texture Texture;
        }

        List<Entry> m_Entries = new List<Entry>();

        internal Entry Find(string name, Kind kind)
        {
            foreach (var e in m_Entries) if (e.Kind == kind && e.Name == name) return e;
            return null;
        }

        internal Entry Set(string name, Kind kind)
        {
            var e = Find(name, kind);
            if (e == null) m_Entries.Add(e = new Entry { Name = name, Kind = kind });
            return e;
        }

        internal void Clear() { m_Entries.Clear(); }

        internal void CopyFrom(PropertySheet other)
        {
            m_Entries.Clear();
            foreach (var e in other.m_Entries)
                m_Entries.Add(new Entry { Name = e.Name, Kind = e.Kind, Float = e.Float, Color = e.Color, Texture = e.Texture });
        }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        Shader() { }

        /// <summary>Every shader exists in the stand-in: the same object comes back for the same name.</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            // Unity's Shader.Find returns null when no shader of that name can be found, while
            // here any name that is not null makes and keeps a shader.
            if (!s_Shaders.TryGetValue(name, out var shader)) s_Shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Material : Object
    {
        Shader m_Shader;
        PropertySheet m_Properties = new PropertySheet();

        Material() { }

        public Material(Shader shader)
        {
            m_Shader = shader;
            SetColor("_Color", Color.white);
        }

        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            m_Properties.CopyFrom(source.m_Properties);
            name = source.name;
        }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string propertyName, Color color) { m_Properties.Set(propertyName, PropertySheet.Kind.Color).Color = color; }
        public Color GetColor(string propertyName) { return m_Properties.Find(propertyName, PropertySheet.Kind.Color)?.Color ?? Color.clear; }
        public void SetTexture(string propertyName, Texture texture) { m_Properties.Set(propertyName, PropertySheet.Kind.Texture).Texture = texture; }
        public Texture GetTexture(string propertyName) { return m_Properties.Find(propertyName, PropertySheet.Kind.Texture)?.Texture; }
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly PropertySheet m_Properties = new PropertySheet();

        public void Clear() { m_Properties.Clear(); }

        public void SetTexture(string name, Texture value) { m_Properties.Set(name, PropertySheet.Kind.Texture).Texture = value; }
        public Texture GetTexture(string name) { return m_Properties.Find(name, PropertySheet.Kind.Texture)?.Texture; }
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] m_Materials = new Material[0];
        /// <summary>Which slots hold this renderer's own copy (made by the material getters); a clone makes its own.</summary>
        [NoClone] bool[] m_Owned;
        [NoClone] PropertySheet m_Block;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public bool useLightProbes { get; set; } = true;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;

        /// <summary>
        /// This box is centred on the transform's position and sized by its lossy scale; Unity's
        /// bounds enclose the drawn mesh or line in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set
            {
                m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
                m_Owned = null;
            }
        }

        public Material material
        {
            get { return m_Materials.Length > 0 ? Own(0) : null; }
            set { SetSlot(0, value); }
        }

        public Material[] materials
        {
            get
            {
                for (var i = 0; i < m_Materials.Length; i++) Own(i);
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        void SetSlot(int index, Material value)
        {
            if (m_Materials.Length <= index) Array.Resize(ref m_Materials, index + 1);
            m_Materials[index] = value;
            if (m_Owned != null && m_Owned.Length > index) m_Owned[index] = false;
        }

        Material Own(int index)
        {
            if (m_Owned == null || m_Owned.Length != m_Materials.Length) Array.Resize(ref m_Owned, m_Materials.Length);
            var shared = m_Materials[index];
            if (shared == null || m_Owned[index]) return shared;
            var copy = new Material(shared) { name = shared.name + " (Instance)" };
            m_Materials[index] = copy;
            m_Owned[index] = true;
            return copy;
        }

        /// <summary>Keeps a copy of the block's values; null clears them.</summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null) { m_Block = null; return; }
            m_Block = new PropertySheet();
            m_Block.CopyFrom(properties.m_Properties);
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            if (m_Block == null) dest.m_Properties.Clear();
            else dest.m_Properties.CopyFrom(m_Block);
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index) { return index >= 0 && index < m_Positions.Length ? m_Positions[index] : Vector3.zero; }

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }
}
