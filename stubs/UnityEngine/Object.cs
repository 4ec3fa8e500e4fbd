// Stand-in for the Unity engine (UnityEngine): plain, no rendering.
// Object is the base of every engine object: name, instance id, Unity's "fake null" for destroyed
// objects, Destroy / DontDestroyOnLoad / Instantiate (deep copy of a GameObject tree) / FindObjectsOfType.
// Also holds ScriptableObject, the small enums and the attributes the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId = 1;

        private int instanceId;
        private string nameValue = "";
        internal bool destroyed;

        public Object()
        {
            instanceId = nextInstanceId++;
        }

        // A component shares the name of its GameObject, like in Unity.
        public string name
        {
            get
            {
                Component component = this as Component;
                if (component != null && (object)component.gameObjectRef != null)
                {
                    return component.gameObjectRef.name;
                }
                return nameValue;
            }
            set
            {
                Component component = this as Component;
                if (component != null && (object)component.gameObjectRef != null)
                {
                    component.gameObjectRef.name = value;
                    return;
                }
                nameValue = value;
            }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        // True for a real null reference and for an object that has been destroyed.
        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && (object)o == null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        // Destroying takes effect at once. Destroying a GameObject destroys its children and components.
        public static void Destroy(Object obj)
        {
            // Here destruction is immediate, so code later in the same frame already sees the
            // object as null; Unity instead waits until after the current frame's Update loop
            // before it destroys an object.
            if (IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                go.DestroyTree();
                return;
            }
            Transform t = obj as Transform;
            if ((object)t != null)
            {
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'. Destroy the GameObject instead.");
                return;
            }
            Component component = obj as Component;
            if ((object)component != null)
            {
                component.DestroyComponent();
                return;
            }
            obj.destroyed = true;
        }

        // Marks the GameObject (or the GameObject of a component) to survive Application.LoadLevel.
        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target))
            {
                return;
            }
            GameObject go = target as GameObject;
            Component component = target as Component;
            if ((object)go == null && (object)component != null)
            {
                go = component.gameObjectRef;
            }
            if ((object)go != null)
            {
                go.dontDestroyOnLoad = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, true, position, rotation);
        }

        // Components (and GameObjects) of objects active in the hierarchy; the array has the element type asked for.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.allGameObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            Object[] result;
            if (typeof(Object).IsAssignableFrom(type))
            {
                result = (Object[])Array.CreateInstance(type, found.Count);
            }
            else
            {
                result = new Object[found.Count];
            }
            for (int i = 0; i < found.Count; i++)
            {
                result[i] = found[i];
            }
            return result;
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = nextInstanceId++;
            copy.destroyed = false;
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            // Only Awake is sent here, while Unity's CreateInstance also sends OnEnable to the new
            // object.
            Messages.Invoke(instance, "Awake");
            return instance;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    /// <summary>
    /// Holds only four of Unity's RuntimePlatform members; Unity also lists the standalone players
    /// and its other platforms.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor,
        WindowsEditor,
        IPhonePlayer,
        Android
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type requiredType;

        public RequireComponent(Type requiredComponent)
        {
            requiredType = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
