// Stand-in for NGUI 3.x's controls (UIWidgetContainer, UIButtonColor, UIButton, UIGrid, UIProgressBar,
// UIToggle, UIPopupList, UIInput, UIEventTrigger): they keep their values, and UIButton runs its onClick
// EventDelegates on OnClick with UIButton.current set. Input reaches them as the messages NGUI's UICamera
// sends (OnPress(bool), OnClick, OnDragOver, OnDragOut), see UICamera.Notify/Tap.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Pressed, Disabled }

    /// <summary>The object the button tints and swaps sprites on; its own object when not set.</summary>
    [NonSerialized] public GameObject tweenTarget;

    protected Color mDefaultColor = Color.white;
    protected State mState = State.Normal;

    public Color defaultColor { get { return mDefaultColor; } set { mDefaultColor = value; } }
    public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

    protected GameObject Target { get { return tweenTarget != null ? tweenTarget : gameObject; } }

    protected virtual void OnPress(bool isPressed) { if (isEnabled) mState = isPressed ? State.Pressed : State.Normal; }
    protected virtual void OnDragOver() { if (isEnabled) mState = State.Pressed; }
    protected virtual void OnDragOut() { if (isEnabled) mState = State.Normal; }
}

public class UIButton : UIButtonColor
{
    /// <summary>The button whose onClick list is running.</summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    string mNormalSprite;

    /// <summary>As NGUI: with a collider, the collider's enabled state; without one, the component's.</summary>
    public override bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            mState = value ? State.Normal : State.Disabled;
        }
    }

    /// <summary>The sprite of the normal state, put on the target's UISprite.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = Target.GetComponent<UISprite>();
            if (sprite != null && mState == State.Normal) sprite.spriteName = value;
        }
    }

    protected override void OnDragOver() { if (UICamera.currentTouch == gameObject) base.OnDragOver(); }
    protected override void OnDragOut() { if (UICamera.currentTouch == gameObject) base.OnDragOut(); }

    /// <summary>Runs the onClick list with <see cref="current"/> set to this button.</summary>
    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIGrid : UIWidgetContainer
{
    /// <summary>The child at <paramref name="index"/>; null past the last one.</summary>
    public Transform GetChild(int index) { return index < transform.childCount ? transform.GetChild(index) : null; }

    /// <summary>Lays the children out in one row, a cell (200) apart, as NGUI's default grid does.</summary>
    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            t.localPosition = new Vector3(200f * i, 0f, t.localPosition.z);
        }
    }
}

public class UIProgressBar : UIWidgetContainer
{
    float mValue = 1f;

    /// <summary>0..1.</summary>
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIToggle : UIWidgetContainer
{
    /// <summary>On or off.</summary>
    public bool value { get; set; }
}

public class UIPopupList : UIWidgetContainer
{
    public List<string> items = new List<string>();

    /// <summary>The selected item (none: nothing is chosen here).</summary>
    public string value { get { return null; } }
}

public class UIInput : MonoBehaviour
{
    /// <summary>The typed text (none: nothing is typed here).</summary>
    public string value { get { return ""; } }
}

/// <summary>Named by the game only (it checks whether an object has one).</summary>
public class UIEventTrigger : MonoBehaviour { }
