// Stand-in for Unity's Texture, Texture2D, Sprite and Material: a Texture2D holds real pixels
// (get and set them, Apply is a no-op); a Sprite is a rectangle of a texture; a Material keeps
// its colour and main texture.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            base.width = width; base.height = height; this.format = format;
            pixels = Enumerable.Repeat(new Color32(205, 205, 205, 255), width * height).ToArray();
        }
        public TextureFormat format { get; private set; }
        public override int width { get { return base.width; } set { } }
        public override int height { get { return base.height; } set { } }
        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
        public Color[] GetPixels() { return pixels.Select(p => (Color)p).ToArray(); }
        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            pixels = (Color32[])colors.Clone();
        }
        public void SetPixels(Color[] colors) { SetPixels32(colors.Select(c => (Color32)c).ToArray()); }
        /// <summary>
        /// Out-of-range coordinates always clamp to the edge here, whatever wrapMode says; Unity
        /// repeats them when wrapMode is Repeat.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        /// <summary>
        /// Nearest pixel here, with no blending: u 0.6 on a width of 4 reads x 2; Unity
        /// interpolates between neighbouring pixels.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * width), (int)(v * height)); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds
        {
            get
            {
                Vector2 size = new Vector2(rect.width, rect.height) / pixelsPerUnit;
                Vector2 centre = (new Vector2(rect.width, rect.height) * 0.5f - pivot) / pixelsPerUnit;
                return new Bounds(centre, size);
            }
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Never null here, unlike Unity for a shader name it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        /// <summary>
        /// Only _Color is kept here, and GetColor ignores its name; Unity stores each colour
        /// property separately.
        /// </summary>
        public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
        public Color GetColor(string name) { return color; }
        public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; }
        public void SetFloat(string name, float value) { }
        public void SetTextureOffset(string name, Vector2 value) { mainTextureOffset = value; }
    }
}
