// Stand-in for the Unity engine (not Unity's code): time, input, screen, application, log,
// random numbers, immediate-mode labels, coroutine yields and scene loading.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time
        {
            get { return (float)Engine.Time; }
        }

        /// <summary>
        /// As in the engine, reading it inside FixedUpdate gives the fixed step.
        /// </summary>
        public static float deltaTime
        {
            get { return Engine.isInFixedStep ? fixedDeltaTime : unscaledDeltaTime; }
        }

        /// <summary>
        /// The frame's real length, which timeScale does not touch.
        /// </summary>
        public static float unscaledDeltaTime
        {
            get { return 1f / Engine.FramesPerSecond; }
        }

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        public static float timeScale
        {
            get { return 1f; }
        }
    }

    public enum TouchPhase
    {
        Began,

        Moved,

        Stationary,

        Ended,

        Canceled,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// The touches are set by the start for its swipe and pinch commands.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches { get; set; } = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }
    }

    public static class Screen
    {
        public static int width { get; set; }

        public static int height { get; set; }
    }

    public static class Application
    {
        private static string dataPath;

        /// <summary>
        /// Set by the start or a test; the folder is made when missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static int targetFrameRate { get; set; }

        /// <summary>
        /// There is no browser or store here: the address that would open is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("Log: " + message);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>
        /// From minInclusive up to but not including maxExclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    /// <summary>
    /// Keeps the labels drawn in this frame's OnGUI, for the screen print.
    /// </summary>
    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>();

        public static IReadOnlyList<string> Labels
        {
            get { return labels; }
        }

        public static void Label(Rect position, string text)
        {
            labels.Add(text);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal bool isDone;
        internal bool isStopped;
        internal bool waitsForEndOfFrame;
        internal long resumeFrame;
        internal double resumeTime;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>
        /// Stand-in only: the start registers how each scene is built, as the engine reads it from
        /// its scene files.
        /// </summary>
        public static void RegisterScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        /// <summary>
        /// At the start of the next frame every root not kept by DontDestroyOnLoad is destroyed
        /// and the scene is built.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
