/*
 * Extension methods on Transform that overwrite a single axis of world position, local position,
 * local scale or local Euler rotation by reading the whole vector, changing one field and
 * assigning it back. The reparenting helpers save the chosen local values before the parent
 * changes and write them back afterwards.
 */
using UnityEngine;

/// <summary>
/// Extension helpers that set one component of a transform and keep the others.
/// SetParentStay* reparent while keeping the local values, not the world ones.
/// </summary>
public static class CSTransform {
    public static void SetX(this Transform t, float x) {
        // Vector3 is a struct and position returns a copy, so t.position.x = x would not compile;
        // the copy is edited and assigned back whole.
        Vector3 v = t.position; v.x = x; t.position = v;
    }

    public static void SetY(this Transform t, float y) {
        Vector3 v = t.position; v.y = y; t.position = v;
    }

    public static void SetZ(this Transform t, float z) {
        Vector3 v = t.position; v.z = z; t.position = v;
    }

    public static void SetLocalX(this Transform t, float x) {
        Vector3 v = t.localPosition; v.x = x; t.localPosition = v;
    }

    public static void SetLocalY(this Transform t, float y) {
        Vector3 v = t.localPosition; v.y = y; t.localPosition = v;
    }

    public static void SetLocalZ(this Transform t, float z) {
        Vector3 v = t.localPosition; v.z = z; t.localPosition = v;
    }

    public static void SetLocalScaleX(this Transform t, float x) {
        Vector3 v = t.localScale; v.x = x; t.localScale = v;
    }

    public static void SetLocalScaleY(this Transform t, float y) {
        Vector3 v = t.localScale; v.y = y; t.localScale = v;
    }

    public static void SetLocalRotationZ(this Transform t, float z) {
        // Euler angles read back are normalised to 0 to 360 (a set -90 reads as 270), but only z
        // is replaced and x and y are written back as read.
        Vector3 v = t.localEulerAngles; v.z = z; t.localEulerAngles = v;
    }

    public static void SetLocalRotationXYZ(this Transform t, float x, float y, float z) {
        t.localEulerAngles = new Vector3(x, y, z);
    }

    public static void SetParentStay(this Transform t, Transform parent) {
        Vector3 position = t.localPosition;
        Quaternion rotation = t.localRotation;
        Vector3 scale = t.localScale;
        // Assigning parent keeps the world pose and so changes the local values; writing the saved
        // values back keeps the same offset relative to the new parent.
        t.parent = parent;
        t.localPosition = position;
        t.localRotation = rotation;
        t.localScale = scale;
    }

    public static void SetParentStayPosition(this Transform t, Transform parent) {
        Vector3 position = t.localPosition;
        t.parent = parent;
        t.localPosition = position;
    }

    public static void SetParentStayScale(this Transform t, Transform parent) {
        Vector3 scale = t.localScale;
        t.parent = parent;
        t.localScale = scale;
    }
}
