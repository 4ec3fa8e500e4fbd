// Stand-in for NGUI 2.x (a UI library): tweens change a value linearly over time, frame by frame,
// then tell eventReceiver by sending it callWhenFinished.
using UnityEngine;

/// <summary>
/// Base of the tweens. Each Update moves the value by the time since the start (Time.time); when
/// duration has passed it sets the end value, disables itself and sends callWhenFinished to
/// eventReceiver. A zero duration finishes on the next frame.
/// </summary>
public class UITweener : MonoBehaviour
{
    public GameObject eventReceiver;
    public string callWhenFinished;
    public float duration = 1f;

    private float mStartTime;

    /// <summary>Starts over from the beginning.</summary>
    protected void Restart()
    {
        mStartTime = Time.time;
        enabled = true;
    }

    void Update()
    {
        float factor = 1f;
        if (duration > 0f)
        {
            factor = (Time.time - mStartTime) / duration;
        }

        if (factor < 1f)
        {
            OnUpdate(factor < 0f ? 0f : factor);
            return;
        }

        OnUpdate(1f);
        enabled = false;
        // Read now, not at Begin: callers set both after Begin returns.
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
        {
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>Sets the value for factor 0 (start) to 1 (end).</summary>
    protected virtual void OnUpdate(float factor)
    {
    }
}

/// <summary>Tweens the object's localPosition.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenPosition>();
        }
        tween.from = tween.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.Restart();
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Tweens the colour of the widget on the object. Without a widget it only keeps the value
/// (readable as color).
/// </summary>
public class TweenColor : UITweener
{
    public Color from;
    public Color to;

    private Color mColor = new Color(1f, 1f, 1f, 1f);

    /// <summary>The current colour: the widget's if there is one.</summary>
    public Color color
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();
            return widget != null ? widget.color : mColor;
        }
        set
        {
            mColor = value;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.color = value;
            }
        }
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = go.GetComponent<TweenColor>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenColor>();
        }
        tween.from = tween.color;
        tween.to = color;
        tween.duration = duration;
        tween.Restart();
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        color = new Color(
            from.r + (to.r - from.r) * factor,
            from.g + (to.g - from.g) * factor,
            from.b + (to.b - from.b) * factor,
            from.a + (to.a - from.a) * factor);
    }
}

/// <summary>Tweens localScale; the game only declares fields of this type.</summary>
public class TweenScale : UITweener
{
}
