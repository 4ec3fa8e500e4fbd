// Stand-in for the Unity engine (UnityEngine): plain, no rendering.
// Colliders are axis-aligned boxes (rotation ignored); Physics.Raycast / OverlapSphere test them.
// Camera is orthographic: its position is the screen centre, orthographicSize half the screen height.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        // World-space box: centre and half sizes. Only a BoxCollider has one.
        internal virtual bool GetBox(out Vector3 centre, out Vector3 half)
        {
            centre = Vector3.zero;
            half = Vector3.zero;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        private Vector3 sizeValue = Vector3.one;

        public Vector3 size
        {
            get { return sizeValue; }
            set { sizeValue = value; }
        }

        internal override bool GetBox(out Vector3 centre, out Vector3 half)
        {
            Vector3 scale = transform.lossyScale;
            // The box is always centred on the transform's position, because this stub has no
            // center offset, unlike Unity's BoxCollider.center.
            centre = transform.position;
            Vector3 s = Vector3.Scale(sizeValue, scale);
            half = new Vector3(Math.Abs(s.x) / 2f, Math.Abs(s.y) / 2f, Math.Abs(s.z) / 2f);
            return true;
        }
    }

    public struct RaycastHit
    {
        private Collider colliderValue;
        /// <summary>
        /// Here distance is internal and collider is the only public member, while Unity's
        /// RaycastHit also exposes distance, point, normal and transform publicly.
        /// </summary>
        internal float distance;

        internal RaycastHit(Collider collider, float distance)
        {
            colliderValue = collider;
            this.distance = distance;
        }

        public Collider collider
        {
            get { return colliderValue; }
        }
    }

    public static class Physics
    {
        private static List<Collider> ActiveColliders()
        {
            List<Collider> result = new List<Collider>();
            foreach (GameObject go in GameObject.allGameObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    Collider collider = c as Collider;
                    if ((object)collider != null && collider.enabled)
                    {
                        result.Add(collider);
                    }
                }
            }
            return result;
        }

        // The nearest box the ray enters within distance (a ray starting inside a box does not hit it, like Unity).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            float best = float.MaxValue;
            Vector3 o = ray.origin;
            Vector3 d = ray.direction;
            foreach (Collider collider in ActiveColliders())
            {
                Vector3 centre;
                Vector3 half;
                if (!collider.GetBox(out centre, out half))
                {
                    continue;
                }
                float tMin = float.NegativeInfinity;
                float tMax = float.PositiveInfinity;
                if (!Slab(o.x, d.x, centre.x - half.x, centre.x + half.x, ref tMin, ref tMax)
                    || !Slab(o.y, d.y, centre.y - half.y, centre.y + half.y, ref tMin, ref tMax)
                    || !Slab(o.z, d.z, centre.z - half.z, centre.z + half.z, ref tMin, ref tMax))
                {
                    continue;
                }
                if (tMin < 0f || tMin > distance || tMin >= best)
                {
                    continue;
                }
                best = tMin;
                hitInfo = new RaycastHit(collider, tMin);
                hit = true;
            }
            return hit;
        }

        private static bool Slab(float origin, float dir, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(dir) < 1e-8f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / dir;
            float t2 = (max - origin) / dir;
            if (t1 > t2)
            {
                float swap = t1;
                t1 = t2;
                t2 = swap;
            }
            tMin = Math.Max(tMin, t1);
            tMax = Math.Min(tMax, t2);
            return tMin <= tMax;
        }

        // Colliders whose box touches the sphere.
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider collider in ActiveColliders())
            {
                Vector3 centre;
                Vector3 half;
                if (!collider.GetBox(out centre, out half))
                {
                    continue;
                }
                float dx = Math.Max(Math.Abs(position.x - centre.x) - half.x, 0f);
                float dy = Math.Max(Math.Abs(position.y - centre.y) - half.y, 0f);
                float dz = Math.Max(Math.Abs(position.z - centre.z) - half.z, 0f);
                if (dx * dx + dy * dy + dz * dz <= radius * radius)
                {
                    result.Add(collider);
                }
            }
            return result.ToArray();
        }
    }

    public class Camera : Behaviour
    {
        private float orthographicSizeValue = 5f;
        private Rect rectValue = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.allGameObjects.ToArray())
                {
                    if (go.destroyed || !go.activeInHierarchy || go.tag != "MainCamera")
                    {
                        continue;
                    }
                    Camera camera = go.GetComponent<Camera>();
                    if ((object)camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public static Camera mainCamera
        {
            get { return main; }
        }

        public float orthographicSize
        {
            get { return orthographicSizeValue; }
            set { orthographicSizeValue = value; }
        }

        // Viewport rectangle, as fractions of the screen.
        public Rect rect
        {
            get { return rectValue; }
            set { rectValue = value; }
        }

        // World units per screen pixel, and the pixel at the centre of the viewport.
        private float UnitsPerPixel()
        {
            float pixelHeight = rectValue.height * Screen.height;
            return pixelHeight <= 0f ? 0f : 2f * orthographicSizeValue / pixelHeight;
        }

        private Vector2 PixelCentre()
        {
            return new Vector2((rectValue.x + rectValue.width / 2f) * Screen.width,
                               (rectValue.y + rectValue.height / 2f) * Screen.height);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Only the camera's position is used and its rotation is ignored, so z is the world z
            // difference; Unity's WorldToScreenPoint gives the distance along the camera's own
            // forward axis, which is the same only when the camera faces +z.
            Vector3 cam = transform.position;
            float upp = UnitsPerPixel();
            Vector2 c = PixelCentre();
            if (upp == 0f)
            {
                return new Vector3(c.x, c.y, position.z - cam.z);
            }
            return new Vector3(c.x + (position.x - cam.x) / upp, c.y + (position.y - cam.y) / upp, position.z - cam.z);
        }

        // Starts at the screen point's world x, y and the camera's z; points along the camera's forward.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 cam = transform.position;
            float upp = UnitsPerPixel();
            Vector2 c = PixelCentre();
            // The x and y offsets go along the world axes, whatever the camera's rotation; Unity
            // offsets along the camera's own right and up axes and starts an orthographic ray at
            // the near clip plane rather than at the camera's z.
            Vector3 origin = new Vector3(cam.x + (position.x - c.x) * upp, cam.y + (position.y - c.y) * upp, cam.z);
            return new Ray(origin, transform.forward);
        }
    }
}
