// Stand-in for the renderers, materials, sprites, textures, Camera and Canvas: they keep the values set on them, draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
    }

    public sealed class Sprite : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return textures.TryGetValue(name, out t) ? t : null; }
    }

    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;

        /// <summary>The renderer's material (shared, not instanced per renderer); a blank one if none was set.</summary>
        public Material material
        {
            get
            {
                if (mat == null) mat = new Material { name = "Default" };
                return mat;
            }
            set { mat = value; }
        }

        /// <summary>True while the renderer is enabled and its object is active (no camera culling here).</summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class Camera : Behaviour
    {
    }

    public sealed class Canvas : Behaviour
    {
    }
}
