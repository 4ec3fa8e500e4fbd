// Stand-in for the Unity engine (UnityEngine): plain, no rendering.
// The player loop (test/start hook): each frame advances Time, finishes pending level loads, calls
// Start, FixedUpdate (fixed 0.02 s steps), Update, resumes coroutines, then LateUpdate.
// Also Time, Coroutine, WaitForSeconds and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// Each frame advances Time.time by exactly this value, whereas Unity measures the real
        /// time that has elapsed between frames.
        /// </summary>
        public static float FrameTime = 1f / 30f;

        private const float FixedStep = 0.02f;

        // Every live MonoBehaviour that belongs to a GameObject, in creation order.
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        private static double clock;
        private static double fixedClock;

        public static void RunFrame()
        {
            Time.frameCount++;
            clock += FrameTime;
            Time.time = (float)clock;
            Time.deltaTime = FrameTime;

            Application.FinishPendingLoads();
            RunPendingStarts();

            while (fixedClock + FixedStep <= clock + 1e-6)
            {
                fixedClock += FixedStep;
                Time.deltaTime = FixedStep;
                CallOnRunning("FixedUpdate");
            }
            Time.deltaTime = FrameTime;

            CallOnRunning("Update");
            AdvanceCoroutines();
            CallOnRunning("LateUpdate");
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4));
        }

        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            if (condition())
            {
                return true;
            }
            int frames = (int)Math.Ceiling(maxSeconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
                if (condition())
                {
                    return true;
                }
            }
            return false;
        }

        // Exceptions thrown by scripts, logged and kept here for the tests; cleared by Reset.
        public static List<Exception> exceptions = new List<Exception>();

        // Sends OnApplicationQuit to every live behaviour, as the engine does when the player quits.
        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed)
                {
                    Messages.Invoke(b, "OnApplicationQuit");
                }
            }
        }

        // Destroys every object (DontDestroyOnLoad ones too) and clears the engine's state.
        public static void Reset()
        {
            exceptions.Clear();
            foreach (GameObject go in GameObject.allGameObjects.ToArray())
            {
                if ((object)go.transformRef.parentRef == null)
                {
                    go.DestroyTree();
                }
            }
            foreach (GameObject go in GameObject.allGameObjects.ToArray())
            {
                go.DestroyTree();
            }
            GameObject.allGameObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            clock = 0;
            fixedClock = 0;
            Time.time = 0f;
            Time.deltaTime = FrameTime;
            Time.frameCount = 0;
            Application.ResetState();
            Input.touches = new Touch[0];
        }

        private static bool IsRunning(MonoBehaviour b)
        {
            return !b.destroyed && b.startCalled && b.enabled && b.gameObjectRef.activeInHierarchy;
        }

        private static void CallOnRunning(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (IsRunning(b))
                {
                    Messages.Invoke(b, message);
                }
            }
        }

        // Start runs before a behaviour's first Update, once it is enabled and active in the hierarchy.
        private static void RunPendingStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.destroyed || b.startCalled || !b.enabled || !b.gameObjectRef.activeInHierarchy)
                    {
                        continue;
                    }
                    b.CallAwake();
                    if (!b.destroyed)
                    {
                        any = true;
                        b.CallStart();
                    }
                }
                if (!any)
                {
                    break;
                }
            }
        }

        // Runs the first step at once, like Unity.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null.");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.methodName = methodName;
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // methodName null: all coroutines of the owner.
        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if ((object)c.owner == (object)owner && (methodName == null || c.methodName == methodName))
                {
                    Finish(c);
                }
            }
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        private static void Step(Coroutine c)
        {
            c.lastStepFrame = Time.frameCount;
            c.waitingFor = null;
            while (!c.done)
            {
                if (c.owner.destroyed)
                {
                    Finish(c);
                    return;
                }
                if (c.stack.Count == 0)
                {
                    Finish(c);
                    ResumeWaiters(c);
                    return;
                }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.done)
                {
                    return;
                }
                if (c.owner.destroyed)
                {
                    Finish(c);
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingFor = yielded;
                WaitForSeconds wait = yielded as WaitForSeconds;
                if (wait != null)
                {
                    c.resumeTime = Time.time + wait.seconds;
                }
                return;
            }
        }

        // Coroutines waiting on a finished coroutine go on at once, in the same frame.
        private static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine w in coroutines.ToArray())
            {
                if (!w.done && w.waitingFor == finished && !w.owner.destroyed)
                {
                    Step(w);
                }
            }
        }

        private static bool IsReady(Coroutine c)
        {
            if (c.lastStepFrame == Time.frameCount)
            {
                return false;
            }
            object w = c.waitingFor;
            if (w is WaitForSeconds)
            {
                return Time.time + 1e-5f >= c.resumeTime;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).done;
            }
            if (w is WWW)
            {
                return ((WWW)w).isDone;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            return true;
        }

        private static void AdvanceCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                // Here only destruction ends a coroutine; Unity also stops a behaviour's
                // coroutines when its GameObject is deactivated, while disabling the behaviour
                // alone leaves them running.
                if (c.owner.destroyed)
                {
                    Finish(c);
                    continue;
                }
                if (IsReady(c))
                {
                    Step(c);
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 30f;
        /// <summary>
        /// Internal here, unlike Unity's public Time.frameCount.
        /// </summary>
        internal static int frameCount;
    }

    // Returned by StartCoroutine; `yield return` it to wait until that coroutine finishes.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitingFor;
        internal float resumeTime;
        internal int lastStepFrame;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// This stub offers only isDone; Unity's AsyncOperation also has progress, priority and
        /// allowSceneActivation.
        /// </summary>
        public bool isDone { get; internal set; }

        internal AsyncOperation()
        {
        }
    }
}
