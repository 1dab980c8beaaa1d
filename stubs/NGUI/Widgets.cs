// Stand-in for NGUI 3.x's drawing side (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UI2DSprite,
// UILabel, UIPanel, UIRoot, UICamera): nothing is drawn; each widget keeps the values set on it (text,
// spriteName, color, alpha, width ...) for the scripts and tests to read back.
// ShouldUpdate on UIRect/UIPanel is what the game's modified NGUI copy adds.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>Member of the game's modified NGUI copy: false while the page holding the rect is hidden.</summary>
    public bool ShouldUpdate = true;
}

public class UIWidget : UIRect
{
    protected Color mColor = Color.white;
    protected int mWidth = 100;
    protected Texture mTexture;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public virtual Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally }

    protected Flip mFlip = Flip.Nothing;

    public Flip flip { get { return mFlip; } set { mFlip = value; } }
}

public class UISprite : UIBasicSprite
{
    string mSpriteName = "";
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite { }

public class UI2DSprite : UIBasicSprite
{
    Sprite mSprite;
    public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }
}

public class UILabel : UIWidget
{
    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIPanel : UIRect
{
    /// <summary>Nothing is drawn, so there is nothing to redraw.</summary>
    public void Refresh() { }
}

public class UIRoot : MonoBehaviour { }

/// <summary>NGUI's input camera. Here nothing is touched: a test or the example plays the finger with
/// Notify (NGUI API) or Tap, which sends the messages UICamera sends for a tap on an object.</summary>
public class UICamera : MonoBehaviour
{
    /// <summary>The object the finger is on while a tap is delivered.</summary>
    public static GameObject currentTouch;

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Not NGUI API: what UICamera does for a finger that presses, lifts and does not drag:
    /// OnPress(true), OnPress(false), OnClick on the touched object.</summary>
    public static void Tap(GameObject go)
    {
        currentTouch = go;
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
        currentTouch = null;
    }
}
