// Stand-in for UnityEngine.Renderer, MeshRenderer, Material, Texture, Texture2D, TextureFormat, Mesh, MeshFilter, Light
// (Unity 4 engine API): they keep their state; nothing is drawn. Assets are blank placeholders shared by reference.
namespace UnityEngine
{
    public class Material : Object { public Color color = Color.white; }
    public class Mesh : Object { }
    public class Texture : Object { public Texture() { Engine.textures.Add(this); } }

    public enum TextureFormat { Alpha8, ARGB4444, RGB24, RGBA32, ARGB32, RGB565, DXT1, RGBA4444, PVRTC_RGB4, PVRTC_RGBA2, PVRTC_RGBA4, ETC_RGB4 }

    public class Texture2D : Texture
    {
        public int width, height;
        public TextureFormat format = TextureFormat.ARGB32;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        // A unit box through the transform (position, rotation, lossyScale).
        public Bounds bounds => BoxCollider.WorldBox(transform, Vector3.zero, Vector3.one);
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { public Mesh mesh; }

    public class Light : Behaviour { public float intensity = 1; }
}
