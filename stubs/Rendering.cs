// Stand-in for Unity's cameras, textures, sprites, particles and canvases. Nothing is drawn: pixels
// are plain arrays, and the screen is a fixed 1920x1080.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        internal const float ScreenWidth = 1920f, ScreenHeight = 1080f;
        const float OrthographicSize = 5f;

        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        float UnitsPerPixel => 2f * OrthographicSize / ScreenHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - ScreenWidth / 2f) * UnitsPerPixel, c.y + (p.y - ScreenHeight / 2f) * UnitsPerPixel, c.z + p.z);
        }

        /// <summary>Host-side: where a world point is on the screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + ScreenWidth / 2f, (p.y - c.y) / UnitsPerPixel + ScreenHeight / 2f, p.z - c.z);
        }
    }

    public enum TextureFormat
    {
        RGBA32
    }

    public enum FilterMode
    {
        Bilinear
    }

    public sealed class Texture2D : Object
    {
        readonly Color[] pixels;

        public readonly int width, height;
        public bool isReadable = true;
        public FilterMode filterMode = FilterMode.Bilinear;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                System.Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);

        /// <summary>Uploads to the GPU in Unity; nothing is drawn here.</summary>
        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>The pivot is given from 0 to 1 and kept in pixels.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite
        {
            texture = texture,
            textureRect = rect,
            pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
            pixelsPerUnit = pixelsPerUnit,
            name = ""
        };
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public sealed class ParticleSystem : Component
    {
        const float Duration = 5f;
        float playedAt = float.NegativeInfinity;

        public bool isPlaying => gameObject.activeInHierarchy && Time.time < playedAt + Duration;

        public void Play() => playedAt = Time.time;
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint);
            return true;
        }
    }
}
