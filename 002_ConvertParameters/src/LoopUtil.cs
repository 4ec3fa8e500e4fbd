/*
 * Coroutine helpers meant to be run with StartCoroutine. One calls an action after a delay; the
 * other scales a transform from one scale to another over a duration, then calls an optional
 * action.
 */
using UnityEngine;
using System.Collections;

public class LoopUtil : ScriptableObject
{
    public LoopUtil()
    {
    }

    void Start ()
    {
    }

    void Update ()
    {
    }

    public static IEnumerator DelayLoop(float duration, System.Action action)
    {
        yield return new WaitForSeconds(duration);
        action();
    }

    public static IEnumerator ScaleWindowLoop(Transform window, Vector3 fromScale, Vector3 toScale, float duration, System.Action action = null)
    {
        float waitOpen = 0.01f;
        window.localScale = fromScale;
        // The end time is fixed up front. A duration of 0 skips the loop and jumps straight to
        // toScale.
        float stopTime = Time.time + duration;
        while(true)
        {
            if(Time.time >= stopTime)
                break;

            // This is elapsed time divided by duration. With duration 0.5 and 0.2 s left, the rate
            // is 0.3 / 0.5 = 0.6.
            float lerpRate = (duration - (stopTime - Time.time))/duration;
            Vector3 scale = Vector3.Lerp (fromScale, toScale, lerpRate);
            window.localScale = scale;
            // Steps run about every 0.01 s, so at high frame rates some frames are skipped.
            yield return new WaitForSeconds(waitOpen);
        }

        // The loop stops on a time check, so the exact end scale is set here before the action
        // runs.
        window.localScale = toScale;

        if(action != null)
            action();
        yield return null;
    }
}
