// Stand-in for the rest of the Unity engine that the game's scripts call: time, logging, mouse input,
// PlayerPrefs (in memory), animation parameters, audio (remembered, not heard), blank art assets,
// coroutine waits, scene loading progress and the social platform registry.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The scaled length of this frame.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        internal static float time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Input
    {
        internal static bool down, held, up;

        /// <summary>In pixels, the origin at the bottom left.</summary>
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>True in the frame of the press.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools;

        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => bools != null && bools.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>What this source has played, in order.</summary>
        public List<AudioClip> played;

        public void PlayOneShot(AudioClip clip) => (played ??= new List<AudioClip>()).Add(clip);
        public void Play() => PlayOneShot(clip);
    }

    public class AudioClip : Object { }

    public class Material : Object { }

    public class Sprite : Object { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal int sceneBuildIndex;

        /// <summary>Climbs to 0.9 over a few frames; then the scene loads and isDone is true.</summary>
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}
