// Stand-in for the Unity engine, not the engine itself: its value types, the device (screen, pointer,
// saved preferences), the camera, and the components the scripts touch. No physics world, renderer or
// audio is rebuilt.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Quaternion
    {
        /// <summary>
        /// The default value is all zeros, whereas Unity's identity has w equal to 1; this struct
        /// has no components at all.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component { }

    /// <summary>No physics world: a ray hits nothing, and triggers are delivered with SendMessage by whoever plays the physics.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    /// <summary>A fixed phone screen in portrait.</summary>
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>The pointer and the buttons held, set by whoever plays the device.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static readonly HashSet<string> buttonsHeld = new HashSet<string>();
        public static bool GetButton(string buttonName) => buttonsHeld.Contains(buttonName);
    }

    /// <summary>An orthographic camera looking along z.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
        }

        public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = ScreenToWorldPoint(pos), direction = new Vector3(0, 0, 1) };
    }

    /// <summary>Saved integers, kept in PlayerPrefs.txt in the working directory.</summary>
    public static class PlayerPrefs
    {
        const string FilePath = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Writes the file on every SetInt, whereas Unity keeps changes in memory until Save or
        /// quit. Only integers are stored.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            File.Delete(FilePath);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
    }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class Animator : Component
    {
        /// <summary>The triggers set, in order; the stand-in plays no animation.</summary>
        public readonly List<string> triggersSet = new List<string>();
        public void SetTrigger(string name) => triggersSet.Add(name);
    }

    public class ParticleSystem : Component
    {
        public bool isStopped { get; private set; } = true;
        public void Play() => isStopped = false;
        public void Stop() => isStopped = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>The clips asked for, in order; the stand-in plays no sound.</summary>
        public readonly List<AudioClip> oneShotsPlayed = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => oneShotsPlayed.Add(clip);
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect textureRect { get; internal set; }
        public Texture2D texture { get; internal set; }
    }

    public class Font : Object { }

    public static class Resources
    {
        /// <summary>The PNG files in Resources/path/ under the working directory, each a sprite of its image's size.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine("Resources", path);
            if (!Directory.Exists(folder)) return new Object[0];
            return Directory.GetFiles(folder, "*.png").OrderBy(f => f).Select(f =>
            {
                byte[] header = File.ReadAllBytes(f);
                Texture2D texture = new Texture2D(BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)));
                texture.name = Path.GetFileNameWithoutExtension(f);
                return (Object)new Sprite { name = texture.name, texture = texture, textureRect = new Rect(0, 0, texture.width, texture.height) };
            }).ToArray();
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute { }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Always returns true and stores any name, whereas Unity's SetFloat returns false for a
        /// parameter the mixer does not expose. GetFloat here returns false until SetFloat has set
        /// that name.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
