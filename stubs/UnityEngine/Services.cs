// Stands in for the Unity engine (not Unity's code): saved settings, and plain stand-ins for the
// leaderboard and the sound device that print what they do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Saved settings, kept in PlayerPrefs.txt in the current directory, one "key=value" a line.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FileName)
                        ? File.ReadAllLines(FileName).Where(line => line.Contains('=')).ToDictionary(line => line.Split('=')[0], line => line.Split('=')[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    /// <summary>
    /// Stands in for the leaderboard service: keeps each board's score, prints it and answers
    /// success.
    /// </summary>
    public static class Social
    {
        static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            boards[board] = score;
            Console.WriteLine("[leaderboard] " + board + ": " + score);
            callback(true);
        }
    }

    /// <summary>
    /// A blank sound: a name only.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Stands in for the sound device: Play and PlayOneShot print the clip and the volume.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play()
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[sound] {0} at volume {1:0.##}{2}", clip?.name, volume, loop ? ", looped" : ""));
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[sound] {0} at volume {1:0.##}", clip?.name, volume * volumeScale));
        }
    }
}
