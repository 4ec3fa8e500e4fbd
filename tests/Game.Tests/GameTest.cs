using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from an empty world, no save data and nothing recorded by the Android bridge.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        static GameTest()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH",
                Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs"));
        }

        protected GameTest()
        {
            PlayerLoop.Reset();
            AndroidBridge.Reset();
            AppDataManager.DeleteAllSaveData();
            UnityEngine.Random.seed = 1;
        }

        public virtual void Dispose()
        {
            PlayerLoop.Reset();
        }

        /// <summary>Drops AppDataManager's instance and PlayerPrefs' copy, as a restart of the app does.</summary>
        protected static void Restart()
        {
            typeof(AppDataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            PlayerPrefs.Reload();
        }

        /// <summary>The AudioManager of the first scene, with one blank clip a sound as the inspector sets them.</summary>
        protected static void AddAudioManager()
        {
            GameObject audio = Make("AudioManager");
            audio.active = false;
            AudioClip[] clips = new AudioClip[Enum.GetValues(typeof(AudioManager.SE)).Length];
            for (int i = 0; i < clips.Length; i++)
            {
                clips[i] = new AudioClip();
            }
            typeof(AudioManager).GetField("_clips", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(audio.AddComponent<AudioManager>(), clips);
            audio.active = true;
        }

        /// <summary>The ScreenFader with the two sprites its Awake looks up.</summary>
        protected static void AddScreenFader()
        {
            Transform fader = Make("ScreenFader").transform;
            Add<UISprite>("ImageScreen", fader);
            Add<UISprite>("ImageLoading", fader);
            fader.gameObject.AddComponent<ScreenFader>();
        }

        /// <summary>Creates the objects of a path such as "Panel/Dialog/BtnOK" that don't exist yet under parent.</summary>
        protected static GameObject Make(string path, Transform parent = null)
        {
            Transform t = parent;
            foreach (string name in path.Split('/'))
            {
                Transform child = t == null ? null : t.Find(name);
                if (child == null)
                {
                    child = new GameObject(name).transform;
                    child.parent = t;
                }
                t = child;
            }
            return t.gameObject;
        }

        /// <summary>Wires an object's UIButtonMessage (got or added) to a target's function, as the inspector does.</summary>
        protected static void Button(GameObject gameObject, GameObject target, string functionName)
        {
            UIButtonMessage button = gameObject.GetComponent<UIButtonMessage>();
            if (button == null)
            {
                button = gameObject.AddComponent<UIButtonMessage>();
            }
            button.target = target;
            button.functionName = functionName;
        }

        protected static GameObject Button(string path, Transform parent, GameObject target, string functionName)
        {
            GameObject gameObject = Make(path, parent);
            Button(gameObject, target, functionName);
            return gameObject;
        }

        /// <summary>A tap as NGUI delivers it.</summary>
        protected static void Tap(GameObject button)
        {
            button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        protected static void Tap(string path)
        {
            Tap(GameObject.Find(path));
        }

        /// <summary>Gets or adds a component on the object of a path.</summary>
        protected static T Add<T>(string path, Transform parent = null) where T : Component
        {
            GameObject go = Make(path, parent);
            T c = go.GetComponent<T>();
            return c != null ? c : go.AddComponent<T>();
        }
    }
}
