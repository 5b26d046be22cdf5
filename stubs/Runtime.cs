// A stand-in for the Unity engine, which is not on these machines: time, input, audio, the
// application, logging, JSON (handed on to Newtonsoft.Json) and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// A frame is 1/60 s of real time, scaled by timeScale
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        internal static double realtime;

        public static float deltaTime { get; private set; }

        public static float time { get; private set; }

        internal static void Reset()
        {
            timeScale = 1;
            realtime = 0;
            deltaTime = 0;
            time = 0;
        }

        internal static void Advance()
        {
            realtime += 1.0 / 60;
            deltaTime = timeScale / 60;
            time += deltaTime;
        }
    }

    public static class Input
    {
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        internal static readonly HashSet<string> down = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool anyKeyDown => down.Count > 0;

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out var value) ? value : 0;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, whatever the display, unlike Unity, which reports
        /// the actual screen or window size.
        /// </summary>
        public static int width => 1920;

        public static int height => 1080;
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// A folder kept between runs, named after the program
        /// </summary>
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", Assembly.GetEntryAssembly().GetName().Name)).FullName;

        public static void Quit()
        {
            Engine.Quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            // Newtonsoft writes public properties as well as public fields and skips private
            // fields marked SerializeField, unlike Unity's JsonUtility, which writes public and
            // SerializeField fields but no properties.
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// Ignores channels and stream; the length is samples over frequency, so 44100 samples at
        /// 22050 Hz give 2 s.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays a clip for its length of real time
    /// </summary>
    public class AudioSource : Behaviour
    {
        internal AudioClip clip;
        private double playingUntil;

        public bool isPlaying => Time.realtime < this.playingUntil;

        public void PlayOneShot(AudioClip clip)
        {
            this.clip = clip;
            this.playingUntil = Math.Max(this.playingUntil, Time.realtime + clip.length);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class WaitForSecondsRealtime
    {
        public WaitForSecondsRealtime(float time)
        {
            this.waitTime = time;
        }

        public float waitTime { get; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// A load takes effect at the next frame
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.Scene.name, buildIndex = Engine.Scene.buildIndex };
        }

        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex);
        }
    }
}
