// Stand-in for NGUI 3.x helpers: NGUITools (SetActive with NGUI's recursive activation, SetActiveSelf,
// GetActive, AddChild), Localization (no language files: no key Exists) and UILocalize (its key).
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

/// <summary>No language files are shipped: no key exists.</summary>
public static class Localization
{
    public static bool Exists(string key) { return false; }
}

/// <summary>The localisation key of a label (nothing is localised here).</summary>
public class UILocalize : MonoBehaviour
{
    public string key;
}
