// Stand-in for Unity's built-in components and assets: GUITexture, GUIText, TextMesh, Renderer, Material,
// textures, audio, Animation, CanvasGroup, Collider, TextAsset, Physics. No renderer: they hold the state.
// Renderer and Collider are abstract, as in Unity: a MeshRenderer or BoxCollider is added.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }
    public enum TextureFormat { ARGB32 }

    public class Texture2D : Texture
    {
        Color[] Pixels;
        int Width;
        public Texture2D(int W, int H, TextureFormat Format, bool MipMaps) { Width = W; Pixels = new Color[W * H]; }
        public void SetPixel(int X, int Y, Color C) { Pixels[Y * Width + X] = C; }
        public void Apply() { }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture;

        // Whether a screen point falls on the texture: its transform places it on the screen, the inset offsets it.
        public bool HitTest(Vector3 Point)
        {
            var Place = transform.position;
            var Scale = transform.lossyScale;
            float X = Place.x * Screen.width + pixelInset.x, Y = Place.y * Screen.height + pixelInset.y;
            float W = Scale.x * Screen.width + pixelInset.width, H = Scale.y * Screen.height + pixelInset.height;
            return Point.x >= Math.Min(X, X + W) && Point.x < Math.Max(X, X + W) && Point.y >= Math.Min(Y, Y + H) && Point.y < Math.Max(Y, Y + H);
        }
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
        public Material material = new Material();
        public float lineSpacing = 1;
        public Vector2 pixelOffset;
        public int fontSize;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public float lineSpacing = 1;
        public int fontSize;
    }

    public abstract class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;
        public void Play() { isPlaying = true; Engine.Report("Sound: " + (clip == null ? "none" : clip.name) + " at volume " + volume); }
        public void Stop() { isPlaying = false; Engine.Report("Sound stopped: " + (clip == null ? "none" : clip.name)); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animation : Behaviour
    {
        public void Play() { Engine.Report("Animation: " + name); }
    }

    public class CanvasGroup : Component { public bool blocksRaycasts = true; }
    public class CanvasRenderer : Component { }
    public abstract class Collider : Component { }
    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        // The ray against the box of each active object that has a Collider: centred on its position, sized by its scale.
        public static bool Raycast(Ray Ray, out RaycastHit Hit, float MaxDistance)
        {
            Hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (var Object in GameObject.All.Where(g => g.activeInHierarchy).ToList())
            {
                var Box = Object.GetComponent<Collider>();
                if (Box == null) continue;
                var Centre = Object.transform.position;
                var Half = Object.transform.lossyScale / 2;
                float Near = 0, Far = MaxDistance;
                var Missed = false;
                for (var Axis = 0; Axis < 3 && !Missed; Axis++)
                {
                    float O = Pick(Ray.origin, Axis), D = Pick(Ray.direction, Axis), C = Pick(Centre, Axis), H = Math.Abs(Pick(Half, Axis));
                    if (Math.Abs(D) < 1e-9) { Missed = O < C - H || O > C + H; continue; }
                    float T1 = (C - H - O) / D, T2 = (C + H - O) / D;
                    Near = Math.Max(Near, Math.Min(T1, T2));
                    Far = Math.Min(Far, Math.Max(T1, T2));
                    Missed = Near > Far;
                }
                if (!Missed && Near < Hit.distance)
                    Hit = new RaycastHit { collider = Box, point = Ray.origin + Ray.direction * Near, distance = Near };
            }
            return Hit.collider != null;
        }

        static float Pick(Vector3 V, int Axis) { return Axis == 0 ? V.x : Axis == 1 ? V.y : V.z; }
    }
}
