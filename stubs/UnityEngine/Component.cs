// Stand-in for the Unity engine (UnityEngine): plain, no rendering.
// Component (part of a GameObject), Behaviour (enabled flag) and MonoBehaviour (Awake/Start/Update
// called by PlayerLoop, coroutines), plus the reflection helper that calls message methods by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject
        {
            get { return gameObjectRef; }
        }

        public Transform transform
        {
            get { return (object)gameObjectRef == null ? null : gameObjectRef.transformRef; }
        }

        public string tag
        {
            get { return gameObjectRef.tag; }
            set { gameObjectRef.tag = value; }
        }

        // Unity 3 API: sets the GameObject active.
        public bool active
        {
            set { gameObjectRef.active = value; }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public GUIText guiText
        {
            get { return GetComponent<GUIText>(); }
        }

        public T GetComponent<T>()
        {
            return (object)gameObjectRef == null ? default(T) : gameObjectRef.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return (object)gameObjectRef == null ? default(T) : gameObjectRef.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return (object)gameObjectRef == null ? new T[0] : gameObjectRef.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            gameObjectRef.SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            gameObjectRef.SendMessage(methodName, value, options);
        }

        // Removes this component from its GameObject.
        internal virtual void DestroyComponent()
        {
            if (destroyed)
            {
                return;
            }
            if ((object)gameObjectRef != null)
            {
                gameObjectRef.components.Remove(this);
            }
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        private bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            // Only the flag is stored here. Unity calls OnEnable or OnDisable when a behaviour on
            // an active object is switched on or off, and this stub calls neither.
            set { enabledValue = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakeCalled;
        internal bool startCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(this, routine, null);
        }

        // Finds an IEnumerator method without parameters by name (any access) and runs it as a coroutine.
        public Coroutine StartCoroutine(string methodName)
        {
            // Only a method with no parameters is found. This class also lacks the overload that
            // passes one argument, which Unity's StartCoroutine by name accepts.
            MethodInfo method = Messages.Find(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, null);
            return PlayerLoop.StartCoroutine(this, routine, methodName);
        }

        // Stops the coroutines of this behaviour started with StartCoroutine(methodName).
        public void StopCoroutine(string methodName)
        {
            PlayerLoop.StopCoroutines(this, methodName);
        }

        // Stops every coroutine of this behaviour, a Start that is a coroutine too.
        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(this, null);
        }

        internal void CallAwake()
        {
            if (awakeCalled)
            {
                return;
            }
            awakeCalled = true;
            Messages.Invoke(this, "Awake");
        }

        internal void CallStart()
        {
            startCalled = true;
            object result = Messages.Invoke(this, "Start");
            IEnumerator routine = result as IEnumerator;
            if (routine != null && !destroyed)
            {
                PlayerLoop.StartCoroutine(this, routine, "Start");
            }
        }

        internal override void DestroyComponent()
        {
            if (destroyed)
            {
                return;
            }
            base.DestroyComponent();
            PlayerLoop.StopCoroutines(this, null);
            PlayerLoop.behaviours.Remove(this);
            if (awakeCalled)
            {
                Messages.Invoke(this, "OnDestroy");
            }
        }
    }

    // Calls message methods (Awake, Start, Update, SendMessage targets...) through reflection.
    internal static class Messages
    {
        private static Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The most derived method with this name that takes no parameter, or null. Cached per type.
        internal static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> methods;
            if (!cache.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                cache[type] = methods;
            }
            MethodInfo found;
            if (methods.TryGetValue(name, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                {
                    if (m.Name == name && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methods[name] = found;
            return found;
        }

        // Calls a parameterless method by name if the object's class has one; returns what it returned.
        internal static object Invoke(object target, string name)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null)
            {
                return null;
            }
            return Call(method, target, null);
        }

        // SendMessage: a method with no parameter or one parameter (value, or its default when null).
        internal static bool SendWithValue(object target, string name, object value)
        {
            MethodInfo chosen = null;
            for (Type t = target.GetType(); t != null && t != typeof(object) && chosen == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                {
                    if (m.Name != name || m.ContainsGenericParameters)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        chosen = m;
                        break;
                    }
                    if (ps.Length == 0 && chosen == null)
                    {
                        chosen = m;
                    }
                }
            }
            if (chosen == null)
            {
                return false;
            }
            ParameterInfo[] parameters = chosen.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                object arg = value;
                Type pt = parameters[0].ParameterType;
                if (arg == null && pt.IsValueType)
                {
                    arg = Activator.CreateInstance(pt);
                }
                args = new object[] { arg };
            }
            Call(chosen, target, args);
            return true;
        }

        // Like Unity, an exception thrown by a script is logged and the loop goes on.
        internal static object Call(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException != null ? e.InnerException : e);
                return null;
            }
        }
    }
}
