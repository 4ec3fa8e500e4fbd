// Stand-in for the Unity engine (UnityEngine): plain, no rendering.
// Transform: the hierarchy (parent, children, Find by path) and the local/world position, rotation
// and scale. World values are computed from the parents' local values; setting parent keeps the
// world position, rotation and scale, like Unity 4.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal List<Transform> children = new List<Transform>();
        private Vector3 localPositionValue = Vector3.zero;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentRef; }
            set
            {
                if ((object)value == (object)parentRef)
                {
                    return;
                }
                for (Transform t = value; (object)t != null; t = t.parentRef)
                {
                    if ((object)t == (object)this)
                    {
                        Debug.LogError("Can't make a transform a child of itself or of its descendants.");
                        return;
                    }
                }
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                if ((object)parentRef != null)
                {
                    parentRef.children.Remove(this);
                }
                parentRef = value;
                if ((object)value != null)
                {
                    value.children.Add(this);
                }
                rotation = worldRotation;
                position = worldPosition;
                Vector3 parentScale = (object)value == null ? Vector3.one : value.lossyScale;
                localScaleValue = new Vector3(SafeDivide(worldScale.x, parentScale.x),
                                              SafeDivide(worldScale.y, parentScale.y),
                                              SafeDivide(worldScale.z, parentScale.z));
                AwakePending();
            }
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        // Local rotation as Euler angles in degrees (0 to 360), used by the game's CSTransform helpers.
        public Vector3 localEulerAngles
        {
            get { return localRotationValue.ToEuler(); }
            set { localRotationValue = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 position
        {
            get { return (object)parentRef == null ? localPositionValue : parentRef.TransformPoint(localPositionValue); }
            set { localPositionValue = (object)parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)parentRef == null ? localRotationValue : parentRef.rotation * localRotationValue; }
            set { localRotationValue = (object)parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }

        // World scale (the product of the local scales, rotation ignored).
        public Vector3 lossyScale
        {
            get
            {
                // Unity takes rotation into account too, so under a rotated parent with uneven
                // scale its lossyScale can differ from this plain product.
                if ((object)parentRef == null)
                {
                    return localScaleValue;
                }
                return Vector3.Scale(parentRef.lossyScale, localScaleValue);
            }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0f, 0f, 1f); }
        }

        // Turns the transform so that forward points at the target, world up (0,1,0) kept up when possible.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.Magnitude() < 1e-6f)
            {
                return;
            }
            rotation = Quaternion.LookRotation(direction);
        }

        // Moves along the transform's own axes (Space.Self).
        public void Translate(float x, float y, float z)
        {
            position = position + rotation * new Vector3(x, y, z);
        }

        public int GetChildCount()
        {
            return children.Count;
        }

        // Searches the children by path ("a/b"), inactive ones included.
        public Transform Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (!child.destroyed && child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if ((object)next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        // Enumerates a snapshot of the children, so the loop body may destroy or reparent them.
        public IEnumerator GetEnumerator()
        {
            // Unity's enumerator instead reads the live child list by index, so there, reparenting
            // children inside the loop can skip some of them.
            return children.ToArray().GetEnumerator();
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, point);
            return (object)parentRef == null ? p : parentRef.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = (object)parentRef == null ? point : parentRef.InverseTransformPoint(point);
            Vector3 q = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
            return new Vector3(SafeDivide(q.x, localScaleValue.x), SafeDivide(q.y, localScaleValue.y), SafeDivide(q.z, localScaleValue.z));
        }

        private static float SafeDivide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        // Calls Awake on behaviours in this subtree that became active in the hierarchy.
        internal void AwakePending()
        {
            GameObject go = gameObjectRef;
            if ((object)go == null || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if ((object)behaviour != null && !behaviour.destroyed && !behaviour.awakeCalled)
                {
                    behaviour.CallAwake();
                }
            }
            foreach (Transform child in children.ToArray())
            {
                child.AwakePending();
            }
        }
    }
}
