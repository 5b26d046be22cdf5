// A stand-in for the Unity engine, which is not on these machines: textures, sprites, renderers
// and cameras, as data that the text screen shows. It renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    /// <summary>
    /// Pixels stored row by row from the bottom
    /// </summary>
    public class Texture2D : Texture
    {
        private readonly Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            this.pixels = new Color32[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            this.pixels[x + y * this.width] = color;
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])this.pixels.Clone();
        }

        public void Apply()
        {
        }
    }

    /// <summary>
    /// A texture's picture, its bounds centred on the pivot
    /// </summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit);
            var center = new Vector3(size.x * (0.5f - pivot.x), size.y * (0.5f - pivot.y));
            return new Sprite { name = texture.name, texture = texture, bounds = new Bounds(center, size) };
        }
    }

    public class Renderer : Component
    {
        internal MaterialPropertyBlock block;

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            this.block = properties;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
        public bool flipY;

        public Bounds bounds => new Bounds(this.transform.position + this.sprite.bounds.center, this.sprite.bounds.size);
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetTexture(string name, Texture value)
        {
            this.values[name] = value;
        }

        public void SetInt(string name, int value)
        {
            this.values[name] = value;
        }

        public void SetVectorArray(string name, List<Vector4> values)
        {
            this.values[name] = values;
        }
    }

    /// <summary>
    /// Shows the layers of its culling mask in its viewport
    /// </summary>
    public class Camera : Behaviour
    {
        public int cullingMask;
        public Rect rect = new Rect(0, 0, 1, 1);
    }
}

namespace UnityEngine.U2D
{
    public class PixelPerfectCamera : MonoBehaviour
    {
        public void SetViewport(Rect rect)
        {
            this.GetComponent<Camera>().rect = rect;
        }
    }
}
