// Stand-in for UnityEngine's renderers, camera, screen, scene name, debug lines, audio and
// PlayerPrefs. Nothing is drawn or heard; AudioSource.Played lets the host report a sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 size;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Sprite : Object { }

    /// <summary>A quad of its object's size.</summary>
    public class Renderer : Component
    {
        Material own;
        internal bool visible;
        public int sortingOrder;
        public Bounds bounds => new Bounds { size = transform.lossyScale };
        public Material material => own ??= new Material();
        internal override void Cloned() { own = null; visible = false; }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => Engine.Objects.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        public static string loadedLevelName = "";
    }

    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Told of every Play, so that the host can report it.</summary>
        public static event Action<AudioSource> Played;
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Played?.Invoke(this); }
        public void Stop() => isPlaying = false;
    }

    /// <summary>Kept in a file, so that a second run reads what the first saved.</summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static int GetInt(string key) => Read().TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
        }
        public static void DeleteAll() => File.Delete(path);
    }
}
