// Stand-in for the Unity engine (UnityEngine): plain, no rendering.
// Application (platform Android, level loading with the levelLoaded hook, OpenURL recorded),
// Resources (no assets: Load returns null), Screen, SystemInfo, Profiler, GUI, Debug (console),
// Input (touches settable by tests) and Touch.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        // Test/start hook: called after each level load with the level name, to create that scene's objects.
        public static Action<string> levelLoaded;

        // Test hook: every URL passed to OpenURL, in order.
        public static List<string> openedURLs = new List<string>();

        private static string loadedLevel = "";
        private static List<KeyValuePair<string, AsyncOperation>> pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static string loadedLevelName
        {
            get { return loadedLevel; }
        }

        public static int targetFrameRate { get; set; }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        // Loads at once: destroys every root object not kept by DontDestroyOnLoad, then calls levelLoaded.
        public static void LoadLevel(string name)
        {
            DoLoad(name);
        }

        // The load happens on the next frame; the operation is done from then on.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, operation));
            return operation;
        }

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
        }

        private static void DoLoad(string name)
        {
            foreach (GameObject go in GameObject.allGameObjects.ToArray())
            {
                if (!go.destroyed && (object)go.transformRef.parentRef == null && !go.dontDestroyOnLoad)
                {
                    go.DestroyTree();
                }
            }
            loadedLevel = name;
            if (levelLoaded != null)
            {
                levelLoaded(name);
            }
        }

        internal static void FinishPendingLoads()
        {
            KeyValuePair<string, AsyncOperation>[] loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (KeyValuePair<string, AsyncOperation> load in loads)
            {
                DoLoad(load.Key);
                load.Value.isDone = true;
            }
        }

        internal static void ResetState()
        {
            loadedLevel = "";
            openedURLs.Clear();
            // A load cut off by a reset counts as done, so no one waits for it forever.
            foreach (KeyValuePair<string, AsyncOperation> load in pendingLoads)
            {
                load.Value.isDone = true;
            }
            pendingLoads.Clear();
            levelLoaded = null;
        }
    }

    public static class Resources
    {
        // No art is shipped: nothing can be loaded.
        public static Object Load(string path)
        {
            return null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation operation = new AsyncOperation();
            operation.isDone = true;
            return operation;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 960;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize
        {
            get { return 1024; }
        }
    }

    public static class Profiler
    {
        public static bool enabled
        {
            get { return false; }
        }

        public static uint usedHeapSize
        {
            get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); }
        }
    }

    public static class GUI
    {
        // Nothing is drawn and nothing is clicked.
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }

    // Prints to the console. (The game's own global Debug class forwards here.)
    public static class Debug
    {
        public static void Break()
        {
        }

        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void Log(object message, Object context)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + Text(message));
        }

        public static void LogWarning(object message, Object context)
        {
            Console.WriteLine("Warning: " + Text(message));
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + Text(message));
        }

        public static void LogError(object message, Object context)
        {
            Console.Error.WriteLine("Error: " + Text(message));
        }

        internal static void LogException(Exception e)
        {
            PlayerLoop.exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }

    public static class Input
    {
        private static Touch[] current = new Touch[0];

        // Settable by tests and the start code.
        public static Touch[] touches
        {
            get { return current; }
            set { current = value == null ? new Touch[0] : value; }
        }
    }

    public struct Touch
    {
        public Touch(TouchPhase phase, Vector2 position)
        {
            this.phase = phase;
            this.position = position;
        }

        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
}
