// Stand-in for UnityEngine's Camera, renderers, sprites, materials, textures, TextMesh, ParticleSystem and GUI: plain state, nothing is drawn.
using System;

namespace UnityEngine
{
    // Orthographic only; the view is rect (viewport fraction of the Screen), orthographicSize half-height, looking along its forward.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Camera conversions map between screen pixels, the camera's viewport rect and world space
        /// through its transform, and perspective is never applied even when orthographic is false,
        /// unlike Unity.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        /// <summary>
        /// Read-only here; Unity lets aspect be set to override the ratio.
        /// </summary>
        public float aspect => Screen.width * rect.width / (Screen.height * rect.height);

        public static Camera main
        {
            get
            {
                foreach (Camera cam in FindObjectsOfType<Camera>())
                    if (cam.enabled && cam.gameObject.tag == "MainCamera") return cam;
                return null;
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = orthographicSize, w = h * aspect;
            Vector3 local = new Vector3((v.x * 2f - 1f) * w, (v.y * 2f - 1f) * h, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / (2f * w) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Rect r = rect;
            float vx = (s.x - r.x * Screen.width) / (r.width * Screen.width);
            float vy = (s.y - r.y * Screen.height) / (r.height * Screen.height);
            return ViewportToWorldPoint(new Vector3(vx, vy, s.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            Rect r = rect;
            return new Vector3(r.x * Screen.width + v.x * r.width * Screen.width, r.y * Screen.height + v.y * r.height * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(s.x, s.y, 0f));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public override Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null ? Vector3.zero : sprite.size;
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), size.z * Math.Abs(s.z)));
            }
        }
    }

    // A blank placeholder with a size in world units.
    public class Sprite : Object
    {
        public Vector2 size { get; private set; }
        public static Sprite Create(string name, float width, float height) =>
            new Sprite { name = name, size = new Vector2(width, height) };
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader?.name ?? ""; }
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public Color startColor { get; set; } = Color.white;

        public void Play() => Play(true);
        public void Play(bool withChildren) => Each(withChildren, p => p.isPlaying = true);
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Each(withChildren, p => p.isPlaying = false);
        public void Clear() => Clear(true);
        /// <summary>
        /// Does nothing here; Unity removes the particles already emitted.
        /// </summary>
        public void Clear(bool withChildren) { }

        void Each(bool withChildren, Action<ParticleSystem> a)
        {
            if (!withChildren) { a(this); return; }
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) a(p);
        }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
}
