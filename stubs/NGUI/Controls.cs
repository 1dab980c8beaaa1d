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
    public enum State { Normal, Hover, Pressed, Disabled }

    /// <summary>The object the button tints and swaps sprites on; its own object when not set.</summary>
    [NonSerialized] public GameObject tweenTarget;

    protected Color mDefaultColor = Color.white;
    protected State mState = State.Normal;

    public Color defaultColor { get { return mDefaultColor; } set { mDefaultColor = value; } }
    public State state { get { return mState; } }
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
    public enum Arrangement { Horizontal, Vertical, CellSnap }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = false;

    public bool sorted { get { return sorting == Sorting.Alphabetic; } set { sorting = value ? Sorting.Alphabetic : Sorting.None; } }

    /// <summary>The children the grid lays out, in NGUI's order (sorted when asked).</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || NGUITools.GetActive(t.gameObject)) list.Add(t);
        }
        if (arrangement != Arrangement.CellSnap)
        {
            if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.Compare(a.name, b.name));
            else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
            else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    void Start()
    {
        Reposition();
        enabled = false;
    }

    /// <summary>Lays the children out cell by cell (cellWidth x cellHeight, maxPerLine per line) from the pivot, as NGUI does.</summary>
    public virtual void Reposition()
    {
        List<Transform> list = GetChildList();
        int x = 0, y = 0, maxX = 0, maxY = 0;
        foreach (Transform t in list)
        {
            Vector3 pos = t.localPosition;
            if (arrangement == Arrangement.CellSnap)
            {
                if (cellWidth > 0) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
                if (cellHeight > 0) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
            }
            else pos = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, pos.z) : new Vector3(cellWidth * y, -cellHeight * x, pos.z);
            t.localPosition = pos;
            maxX = Math.Max(maxX, x);
            maxY = Math.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
        if (pivot == UIWidget.Pivot.TopLeft) return;
        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        float fx, fy;
        if (arrangement == Arrangement.Horizontal)
        {
            fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
            fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
        }
        else
        {
            fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
            fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
        }
        foreach (Transform t in list) t.localPosition = t.localPosition - new Vector3(fx, fy, 0f);
    }
}

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    /// <summary>0..1; a change runs onChange with <see cref="current"/> set.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }
}

public class UIToggle : UIWidgetContainer
{
    public static UIToggle current;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;

    /// <summary>On or off; a change runs onChange with <see cref="current"/> set.</summary>
    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value) return;
            mIsActive = value;
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }
}

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mSelectedItem;

    /// <summary>The selected item (the first item once started, if none was chosen); a change runs onChange with <see cref="current"/> set.</summary>
    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }

    void Start() { if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) value = items[0]; }
}

public class UIInput : MonoBehaviour
{
    string mValue = "";

    /// <summary>The typed text.</summary>
    public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

/// <summary>Named by the game only (it checks whether an object has one).</summary>
public class UIEventTrigger : MonoBehaviour { }
