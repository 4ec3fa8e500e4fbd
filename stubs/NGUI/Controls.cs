// Stand-in for NGUI 2.x (a UI library): buttons and sliders hold what is set; nothing is drawn and
// there is no touch input. UIButtonMessage.OnClick delivers its message as a tap would.
using UnityEngine;

/// <summary>Shifts a button a little while pressed (no input here, so it does nothing).</summary>
public class UIButtonOffset : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
    /// <summary>0 to 1.</summary>
    public float sliderValue = 1f;
}

/// <summary>A button that swaps the sprite of its target by state (normal, hover).</summary>
public class UIImageButton : MonoBehaviour
{
    private UISprite mTarget;

    public string normalSprite;
    public string hoverSprite;

    /// <summary>The sprite it changes; if none was set, the first UISprite on it or below it.</summary>
    public UISprite target
    {
        get
        {
            if (mTarget == null)
            {
                mTarget = GetComponentInChildren<UISprite>();
            }
            return mTarget;
        }
        set { mTarget = value; }
    }
}

/// <summary>
/// On a tap (OnClick) sends functionName to target, or to its own object if target is null,
/// passing its own GameObject.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName))
        {
            return;
        }
        GameObject receiver = target != null ? target : gameObject;
        receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
