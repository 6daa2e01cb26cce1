// Engine stand-in: UnityEngine.Renderer, LineRenderer, Material, Texture, Texture2D and Sprite.
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public sealed class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;

        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];

        public bool enabled { get; set; } = true;

        /// <summary>
        /// The renderer's own materials (Unity hands out a copy of the array).
        /// </summary>
        public Material[] materials
        {
            get { return _materials.ToArray(); }
            set { _materials = value.ToArray(); }
        }

        public Material material
        {
            // Returns the stored first material itself, or null when there are none, and has no
            // setter; Unity's material instead instantiates a copy for this renderer on first
            // access and can be assigned.
            get { return _materials.Length > 0 ? _materials[0] : null; }
        }

    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public int positionCount
        {
            get { return _positions.Length; }
            set { System.Array.Resize(ref _positions, value); }
        }

        [System.Obsolete("Use positionCount instead.")]
        public void SetVertexCount(int count) => positionCount = count;

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;

        public Vector3 GetPosition(int index) => _positions[index];

        [System.Obsolete("Use startColor, endColor instead.")]
        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }
}
