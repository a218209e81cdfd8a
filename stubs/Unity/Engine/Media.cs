// Stand-in for Unity's media and devices: textures (PNG sizes, blank PNGs), sprites, renderers, audio, microphone, animation, asset bundles, screenshots, camera and ray casts.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        byte[] image;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Takes a PNG: its width and height come from its header; false (texture unchanged) for anything else.</summary>
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!Png.Size(data, out w, out h)) return false;
            width = w;
            height = h;
            image = data;
            return true;
        }

        /// <summary>The PNG it was loaded from, else a blank PNG of its size.</summary>
        public byte[] EncodeToPNG() { return image ?? Png.Blank(width, height); }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        internal Material() { }
    }

    public class Renderer : Component
    {
        Material shown;
        public bool enabled = true;
        public Material material { get { return shown ?? (shown = new Material { name = "Default-Material" }); } set { shown = value; } }
    }

    public class MeshRenderer : Renderer { }

    // A silent clip.
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency == 0 ? 0 : (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            Array.Clear(data, 0, data.Length);
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        double playedAt = -1;
        public AudioClip clip;
        public float volume = 1;
        public bool mute, loop;

        public void Play() { playedAt = clip == null ? -1 : Engine.time; }
        public void Stop() { playedAt = -1; }

        /// <summary>From Play until Stop or the clip's end (never ends when looping).</summary>
        public bool isPlaying { get { return playedAt >= 0 && clip != null && (loop || Engine.time - playedAt < clip.length); } }

        /// <summary>Seconds into the clip.</summary>
        public float time { get { return isPlaying && clip.length > 0 ? (float)((Engine.time - playedAt) % clip.length) : 0; } }
    }

    // One microphone; its recording is a silent clip whose position moves with game time.
    public static class Microphone
    {
        static AudioClip recording;
        static double startedAt;
        static bool looping;

        public static string[] devices { get { return new[] { "Microphone" }; } }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            startedAt = Engine.time;
            looping = loop;
            return recording;
        }

        /// <summary>Until End, or until the clip is full when not looping.</summary>
        public static bool IsRecording(string deviceName)
        {
            return recording != null && (looping || Engine.time - startedAt < recording.length);
        }

        /// <summary>The sample being written: past 0 as soon as the recording starts.</summary>
        public static int GetPosition(string deviceName)
        {
            if (!IsRecording(deviceName) || recording.samples == 0) return 0;
            return (int)((1 + (long)((Engine.time - startedAt) * recording.frequency)) % recording.samples);
        }

        public static void End(string deviceName) { recording = null; }
    }

    // Without a controller the current state is an empty one (length 0); bools are kept.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    public struct AnimatorStateInfo
    {
        public float length { get; }
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; }
    }

    // The blank models here come without clips: an Animation has none to give or play.
    public class Animation : Behaviour
    {
        public AnimationClip GetClip(string name) { return null; }
        public bool Play() { return false; }
    }

    // Whatever its bytes, a bundle holds one blank placeholder model, the asset "model".
    public sealed class AssetBundle : Object
    {
        GameObject model;

        public static AssetBundle LoadFromMemory(byte[] binary) { return binary == null || binary.Length == 0 ? null : Placeholder(); }
        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? Placeholder() : null; }

        static AssetBundle Placeholder()
        {
            AssetBundle b = new AssetBundle { name = "model" };
            Engine.assetBuilding++;
            try { b.model = new GameObject("model"); }
            finally { Engine.assetBuilding--; }
            return b;
        }

        public string[] GetAllAssetNames() { return model != null ? new[] { "model" } : new string[0]; }

        public T LoadAsset<T>(string name) where T : Object { return model != null && name == "model" ? model as T : null; }

        /// <summary>The bundle is closed; with true its loaded model is destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && model != null) DestroyNow(model);
            model = null;
        }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank PNG of the screen's size (a relative name goes under persistentDataPath).</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), Png.Blank(Screen.width, Screen.height));
        }
    }

    // A perspective camera looking along its transform's forward (+z).
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f;

        /// <summary>The first enabled camera on an active object tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.objects)
                    if (go.activeInHierarchy)
                        foreach (Component c in go.components)
                        {
                            Camera cam = c as Camera;
                            if (cam == null || !cam.enabled) continue;
                            if (go.tag == "MainCamera") return cam;
                            if (first == null) first = cam;
                        }
                return first;
            }
        }

        // a screen point at depth z, in the camera's own space
        Vector3 View(float x, float y, float z)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
            return new Vector3((2 * x / Screen.width - 1) * tan * aspect * z, (2 * y / Screen.height - 1) * tan * z, z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 near = transform.rotation * View(pos.x, pos.y, nearClipPlane);
            return new Ray(transform.position + near, near);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * View(position.x, position.y, position.z); }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position), unit = View(Screen.width, Screen.height, 1);
            return new Vector3((v.x / (v.z * unit.x) + 1) / 2 * Screen.width, (v.y / (v.z * unit.y) + 1) / 2 * Screen.height, v.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;

        // distance along the ray to where it enters the box (in the object's space), when it does
        internal bool Hit(Ray ray, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center, d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            double near = double.NegativeInfinity, far = double.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9)
                {
                    if (Math.Abs(os[i]) > hs[i]) { distance = 0; return false; }
                    continue;
                }
                double a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            distance = (float)near;
            return near <= far && near >= 0;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider of an active object that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                    {
                        BoxCollider box = c as BoxCollider;
                        float d;
                        if (box == null || !box.enabled || !box.Hit(ray, out d) || d > maxDistance) continue;
                        maxDistance = d;
                        hitInfo = new RaycastHit { collider = box };
                    }
            return hitInfo.collider != null;
        }
    }

    // PNG headers; blank PNGs.
    static class Png
    {
        static readonly uint[] crcTable = new uint[256];

        static Png()
        {
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                crcTable[n] = c;
            }
        }

        internal static bool Size(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null) return false;
            if (d.Length < 24 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return false;
            w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
            h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
            return true;
        }

        // a fully transparent RGBA image
        internal static byte[] Blank(int w, int h)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            Chunk(png, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w, (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 6, 0, 0, 0 });
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) zs.Write(new byte[(w * 4 + 1) * h]);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            crc ^= 0xFFFFFFFF;
            s.Write(new byte[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length });
            s.Write(body);
            s.Write(new byte[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc });
        }
    }
}
