// Stand-in for the Unity engine (UnityEngine): plain, no rendering.
// Object.Instantiate: copies a whole GameObject tree. Every GameObject and component is copied
// field by field (MemberwiseClone); fields that point inside the copied tree are re-pointed to the
// copies, lists and arrays get their own copy. The copy is a root object with the original's world
// position, rotation and scale (or the given position and rotation); Awake runs on the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject rootOriginal = original as GameObject;
            Component component = original as Component;
            if ((object)rootOriginal == null && (object)component != null)
            {
                rootOriginal = component.gameObjectRef;
            }
            if ((object)rootOriginal == null)
            {
                // A plain asset-like object (material, ScriptableObject...): a field copy.
                return original.ShallowCopy();
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> originals = new List<GameObject>();
            Collect(rootOriginal.transformRef, originals);
            foreach (GameObject go in originals)
            {
                map[go] = go.ShallowCopy();
                foreach (Component c in go.components)
                {
                    map[c] = c.ShallowCopy();
                }
            }
            foreach (Object copy in map.Values)
            {
                Remap(copy, map);
            }

            GameObject rootCopy = (GameObject)map[rootOriginal];
            Transform rootTransform = rootCopy.transformRef;
            rootTransform.parentRef = null;
            Transform originalTransform = rootOriginal.transformRef;
            rootTransform.localPosition = placed ? position : originalTransform.position;
            rootTransform.localRotation = placed ? rotation : originalTransform.rotation;
            rootTransform.localScale = originalTransform.lossyScale;
            rootCopy.name = rootOriginal.name + "(Clone)";

            foreach (GameObject go in originals)
            {
                GameObject copy = (GameObject)map[go];
                copy.dontDestroyOnLoad = false;
                GameObject.allGameObjects.Add(copy);
                foreach (Component c in copy.components)
                {
                    MonoBehaviour behaviour = c as MonoBehaviour;
                    if ((object)behaviour != null)
                    {
                        behaviour.awakeCalled = false;
                        behaviour.startCalled = false;
                        PlayerLoop.behaviours.Add(behaviour);
                    }
                }
            }
            rootTransform.AwakePending();
            return map[original];
        }

        private static void Collect(Transform t, List<GameObject> into)
        {
            into.Add(t.gameObjectRef);
            foreach (Transform child in t.children)
            {
                Collect(child, into);
            }
        }

        // Re-points every field of the copy that refers to an object of the copied tree.
        private static void Remap(object copy, Dictionary<Object, Object> map)
        {
            // Every instance field is copied and re-pointed here, private and non-serialized ones
            // included, whereas Unity's Instantiate carries over only serialized data.
            for (Type t = copy.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(AllFields))
                {
                    object value = field.GetValue(copy);
                    if (value == null || field.FieldType.IsPrimitive || field.FieldType.IsEnum)
                    {
                        continue;
                    }
                    object replaced = RemapValue(value, map);
                    if (!ReferenceEquals(replaced, value))
                    {
                        field.SetValue(copy, replaced);
                    }
                }
            }
        }

        private static object RemapValue(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if ((object)obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType && array.Rank == 1)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        object element = copy.GetValue(i);
                        Object elementObject = element as Object;
                        Object mapped;
                        if ((object)elementObject != null && map.TryGetValue(elementObject, out mapped))
                        {
                            copy.SetValue(mapped, i);
                        }
                    }
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object element in list)
                {
                    Object elementObject = element as Object;
                    Object mapped;
                    if ((object)elementObject != null && map.TryGetValue(elementObject, out mapped))
                    {
                        copy.Add(mapped);
                    }
                    else
                    {
                        copy.Add(element);
                    }
                }
                return copy;
            }
            return value;
        }
    }
}
