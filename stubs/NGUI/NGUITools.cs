// Stand-in for NGUI 3.x helpers: NGUITools (SetActive with NGUI's recursive activation, SetActiveSelf,
// GetActive, AddChild), NGUIMath.GetPivotOffset, Localization (no language files: Get returns the key,
// nothing Exists) and UILocalize.
using UnityEngine;

public static class NGUITools
{
    /// <summary>As NGUI: activating an object whose children are all inactive activates them too (recursively).</summary>
    public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

    public static void SetActive(GameObject go, bool state, bool compatibilityMode)
    {
        if (!go) return;
        if (state) Activate(go.transform, compatibilityMode);
        else go.SetActive(false);
    }

    static void Activate(Transform t, bool compatibilityMode)
    {
        t.gameObject.SetActive(true);
        if (!compatibilityMode) return;
        for (int i = 0; i < t.childCount; ++i) if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i), true);
    }

    public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }

    public static bool GetActive(GameObject go) { return go && go.activeInHierarchy; }

    /// <summary>A new empty child of <paramref name="parent"/> on its layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        if (parent != null) Attach(go, parent);
        return go;
    }

    /// <summary>A copy of <paramref name="prefab"/> made a child of <paramref name="parent"/>, with a reset
    /// local transform and the parent's layer, as NGUI does.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null) Attach(go, parent);
        return go;
    }

    static void Attach(GameObject go, GameObject parent)
    {
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }
}

public static class NGUIMath
{
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }
}

/// <summary>No language files are shipped: every key is its own text and no key exists.</summary>
public static class Localization
{
    public static string Get(string key) { return key; }
    public static bool Exists(string key) { return false; }
}

/// <summary>Puts Localization.Get(key) on the label of its object when it starts and when enabled again.</summary>
public class UILocalize : MonoBehaviour
{
    public string key;
    bool mStarted;

    public string value
    {
        set
        {
            if (string.IsNullOrEmpty(value)) return;
            UILabel label = GetComponent<UILabel>();
            if (label != null) label.text = value;
        }
    }

    void OnEnable() { if (mStarted) OnLocalize(); }
    void Start() { mStarted = true; OnLocalize(); }
    void OnLocalize() { if (!string.IsNullOrEmpty(key)) value = Localization.Get(key); }
}
