// Stand-in for the Unity engine (UnityEngine): PlayerPrefs in memory, Debug, Screen, Application, Input (keys
// pressed by the host), Resources, the audio device (it prints what it plays), mesh pieces, Sprite, ParticleSystem.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, and DeleteAll empties
        /// it; Unity's PlayerPrefs keeps them on disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> d = new();
        public static int GetInt(string key, int defaultValue = 0) => d.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => d[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => d.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => d[key] = value;
        public static string GetString(string key, string defaultValue = "") => d.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => d[key] = value;
        public static void DeleteAll() => d.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    /// The host sets dpi.
    public static class Screen { public static float dpi { get; set; } }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    /// The host sets internetReachability.
    public static class Application { public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork; }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static HashSet<KeyCode> next = new(), down = new();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// Stand-in's own: the host presses a key; GetKeyDown sees it during the next frame only.
        public static void PressKey(KeyCode key) => next.Add(key);
        internal static void Frame() { (down, next) = (next, down); next.Clear(); }
        internal static void Clear(bool all = true) { down.Clear(); if (all) next.Clear(); }
    }

    public class TextAsset : Object { public string text { get; internal set; } }

    /// TextAsset reads <base>/Resources/<path>.* (null when missing); art is a blank placeholder named after the path.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(TextAsset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
                return file == null ? null : (T)(Object)new TextAsset { name = name, text = File.ReadAllText(file) };
            }
            // Any type other than TextAsset yields a fresh object even when no asset exists at the
            // path, whereas Unity's Resources.Load returns null for a missing asset.
            var o = Activator.CreateInstance<T>();
            o.name = name;
            return o;
        }
    }

    public class AudioClip : Object { }

    /// The audio device: prints what it plays, at what volume, and when it stops.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float v = 1;
        public float volume { get => v; set => v = Mathf.Clamp01(value); }
        public bool loop;
        bool playing;

        public void Play() { playing = true; Print(clip, volume, loop); }
        public void Stop() { if (playing) Console.WriteLine("[audio] stop " + clip?.name); playing = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Print(clip, volume * volumeScale, false);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) => Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[audio] play {0} vol {1:0.00} at {2}", clip?.name, volume, position));
        static void Print(AudioClip c, float v, bool l) => Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[audio] play {0} vol {1:0.00}{2}", c?.name, v, l ? " loop" : ""));
    }

    public class Mesh : Object
    {
        int[] t = [];
        public Vector3[] vertices = [], normals = [];
        public Vector2[] uv = [];
        public BoneWeight[] boneWeights = [];
        public Matrix4x4[] bindposes = [];
        public int[] triangles
        {
            get => t;
            // Only the index range is checked here; Unity also rejects an index array whose length
            // is not a multiple of three.
            set { if (value.Any(i => i < 0 || i >= vertices.Length)) Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices."); else t = value; }
        }
    }

    public struct BoneWeight { public float weight0; public int boneIndex0; }
    public class Material : Object { }
    public class Sprite : Object { }
    public class MeshFilter : Component { public Mesh mesh; }
    public class Renderer : Component { public bool enabled = true; public Material material; }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform[] bones; }

    /// Particles have no output here.
    public class ParticleSystem : Component { public void Play() { } }
}
