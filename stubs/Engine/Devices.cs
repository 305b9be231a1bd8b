// Stand-in for the game engine's device and storage services: PlayerPrefs in a plain text file,
// the speaker (AudioSource prints what it plays), Application, Input, Camera, ParticleSystem,
// QualitySettings, Resources, SceneManager, and blank named Sprite and AudioClip placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StandIn;

namespace UnityEngine
{
    /// <summary>Int, float and string values kept in one text file: Save writes it, the next start reads it.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, (char kind, string text)> values = new Dictionary<string, (char, string)>();
        static string path;

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var parts = line.Split(' ');
                if (parts.Length == 3) values[Uri.UnescapeDataString(parts[1])] = (parts[0][0], Uri.UnescapeDataString(parts[2]));
            }
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in values)
            {
                lines.Add(pair.Value.kind + " " + Uri.EscapeDataString(pair.Key) + " " + Uri.EscapeDataString(pair.Value.text));
            }
            File.WriteAllLines(path, lines);
        }

        static string Get(string key, char kind)
        {
            return values.TryGetValue(key, out var v) && v.kind == kind ? v.text : null;
        }

        public static int GetInt(string key, int defaultValue)
        {
            var text = Get(key, 'i');
            return text == null ? defaultValue : int.Parse(text, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = ('i', value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue)
        {
            var text = Get(key, 'f');
            return text == null ? defaultValue : float.Parse(text, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = ('f', value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = ('s', value);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>Prints the URL that a phone would open.</summary>
        public static void OpenURL(string url)
        {
            Engine.Out.WriteLine("open " + url);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Input
    {
        /// <summary>Typed commands press buttons; there is no pointer.</summary>
        public static Vector3 mousePosition { get { return new Vector3(0, 0, 0); } }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }

        /// <summary>The screen is drawn one to one in world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public sealed class ParticleSystem : Component
    {
        /// <summary>No particles are simulated.</summary>
        public int particleCount { get { return 0; } }
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>Plays on the speaker: a line "♪ clip" on the output.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake;
        public float volume = 1f;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
            Engine.Out.WriteLine("♪ " + (clip == null ? name : clip.name));
        }

        public void Stop()
        {
            playing = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Done at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }
    }
}
