// Stand-in for the Unity engine (UnityEngine): plain, no rendering.
// GameObject: a named node holding components (always a Transform first), active flag, tag,
// Find by name or path suffix, components lookup, AddComponent (Awake at once, Start on the next frame)
// and SendMessage through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every live GameObject, in creation order.
        internal static List<GameObject> allGameObjects = new List<GameObject>();

        internal List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool activeSelf = true;
        internal bool dontDestroyOnLoad;
        private string tagValue = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transformRef = new Transform();
            transformRef.gameObjectRef = this;
            components.Add(transformRef);
            allGameObjects.Add(this);
        }

        public Transform transform
        {
            get { return transformRef; }
        }

        public string tag
        {
            get { return tagValue; }
            // Any string is stored as the tag in this stub, unlike Unity, which raises an error
            // when the tag is not defined in the project's tag list.
            set { tagValue = value; }
        }

        public bool isStatic { get; set; }

        // Unity 3 API: the object's own active flag (activeSelf).
        public bool active
        {
            get { return activeSelf; }
            set
            {
                activeSelf = value;
                if (value)
                {
                    transformRef.AwakePending();
                }
            }
        }

        // True when this object and all its parents are active.
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelf)
                {
                    return false;
                }
                Transform parent = transformRef.parentRef;
                return (object)parent == null || parent.gameObjectRef.activeInHierarchy;
            }
        }

        public void SetActiveRecursively(bool state)
        {
            SetActiveTree(transformRef, state);
            if (state)
            {
                transformRef.AwakePending();
            }
        }

        private static void SetActiveTree(Transform t, bool state)
        {
            t.gameObjectRef.activeSelf = state;
            foreach (Transform child in t.children.ToArray())
            {
                SetActiveTree(child, state);
            }
        }

        // Active objects only. "a/b" finds an object b whose parent is named a; "/a/b" starts at a root object.
        public static GameObject Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in allGameObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.transformRef;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.parentRef;
                    if ((object)t == null || t.name != parts[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (match && fromRoot && (object)t.parentRef != null)
                {
                    match = false;
                }
                if (match)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined just gives an empty array in this stub, unlike Unity,
            // which throws for a tag that is not defined.
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in allGameObjects.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy && go.tag == tag)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        // Matches the component's class name (e.g. "UILabel").
        public Component GetComponent(string type)
        {
            foreach (Component c in components.ToArray())
            {
                if (c.GetType().Name == type)
                {
                    return c;
                }
            }
            return null;
        }

        // This object first, then its descendants; only objects active in the hierarchy.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            T own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in transformRef.children.ToArray())
            {
                T found = child.gameObjectRef.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        // This object and all its descendants that are active in the hierarchy (like Unity's default).
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            CollectComponents(this, found);
            return found.ToArray();
        }

        private static void CollectComponents<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.transformRef.children.ToArray())
            {
                CollectComponents(child.gameObjectRef, found);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponentOfType(typeof(T));
        }

        internal Component AddComponentOfType(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type needed = required.requiredType;
                if (needed != null && FindComponentOfType(needed) == null)
                {
                    AddComponentOfType(needed);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObjectRef = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if ((object)behaviour != null)
            {
                PlayerLoop.behaviours.Add(behaviour);
                if (activeInHierarchy)
                {
                    behaviour.CallAwake();
                }
            }
            return component;
        }

        private Component FindComponentOfType(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Calls methodName (any access, no or one parameter) on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            int received = 0;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if ((object)behaviour == null || behaviour.destroyed)
                {
                    continue;
                }
                if (Messages.SendWithValue(behaviour, methodName, value))
                {
                    received++;
                }
            }
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
            }
        }

        // Destroys the children first, then the components, then this object.
        internal void DestroyTree()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in transformRef.children.ToArray())
            {
                child.gameObjectRef.DestroyTree();
            }
            foreach (Component c in components.ToArray())
            {
                if (c != transformRef)
                {
                    c.DestroyComponent();
                }
            }
            Transform parent = transformRef.parentRef;
            if ((object)parent != null)
            {
                parent.children.Remove(transformRef);
            }
            transformRef.destroyed = true;
            destroyed = true;
            allGameObjects.Remove(this);
        }
    }
}
