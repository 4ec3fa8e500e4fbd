// Stand-in for NGUI 2.x (a UI library): widgets hold what is set; nothing is drawn.
using UnityEngine;

/// <summary>Base of everything NGUI draws. Holds a colour and a depth.</summary>
public class UIWidget : MonoBehaviour
{
    private Color mColor = new Color(1f, 1f, 1f, 1f);
    private int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    /// <summary>The alpha of <see cref="color"/>.</summary>
    public float alpha
    {
        get { return mColor.a; }
        set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>Nothing is drawn, so there is no size to adjust.</summary>
    public void MakePixelPerfect()
    {
    }
}

/// <summary>A widget showing one sprite of an atlas.</summary>
public class UISprite : UIWidget
{
    private UIAtlas mAtlas;
    private string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    /// <summary>
    /// The atlas entry of the current sprite. No image data is loaded here, so the entry has an
    /// empty outer rectangle (never null, since callers read .outer directly).
    /// </summary>
    public UIAtlas.Sprite GetAtlasSprite()
    {
        return new UIAtlas.Sprite();
    }
}

public class UISlicedSprite : UISprite
{
}

public class UIFilledSprite : UISprite
{
    private float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}

/// <summary>A texture atlas: a set of named sprites in one image.</summary>
public class UIAtlas : MonoBehaviour
{
    /// <summary>One entry of an atlas.</summary>
    public class Sprite
    {
        public Rect outer = new Rect(0f, 0f, 0f, 0f);
    }
}

public class UIFont : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    private string mText = "";
    private UIFont mFont;

    public string text
    {
        get { return mText; }
        set { mText = value; }
    }

    public UIFont font
    {
        get { return mFont; }
        set { mFont = value; }
    }
}

public class UITexture : UIWidget
{
    private Texture mTexture;
    private Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public Rect uvRect
    {
        get { return mRect; }
        set { mRect = value; }
    }
}
