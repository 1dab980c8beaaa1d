// Stand-in for NGUI 3.x tweens (UITweener, TweenScale, TweenPosition, TweenVolume): a tween moves its value
// linearly from `from` to `to` over `duration` seconds in Update, one frame at a time, then disables itself
// and runs onFinished once (one-shot delegates are dropped, the others kept for the next run), as NGUI
// does. TweenScale/TweenPosition.Begin(go, duration, to) adds the tween to the object or reuses the one
// there and restarts it; a TweenVolume is played forward from the values set on it.
// Time is unscaled (NGUI's default ignoreTimeScale = true), so buttons still animate while the game is
// paused with timeScale 0.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>The tween whose onFinished list is running.</summary>
    public static UITweener current;

    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;
    List<EventDelegate> mTemp;

    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    protected virtual void Update()
    {
        mFactor += amountPerDelta * Time.unscaledDeltaTime;
        if (duration != 0f && mFactor <= 1f && mFactor >= 0f)
        {
            Sample(mFactor, false);
            return;
        }
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor, true);
        enabled = false;
        if (current != null) return;
        current = this;
        try
        {
            mTemp = onFinished;
            onFinished = new List<EventDelegate>();
            EventDelegate.Execute(mTemp);
            foreach (EventDelegate ed in mTemp)
                if (ed != null && !ed.oneShot) EventDelegate.Add(onFinished, ed, ed.oneShot);
            mTemp = null;
        }
        finally { current = null; }
    }

    /// <summary>Removes a delegate equal to <paramref name="del"/> (same target and method), also while the list runs.</summary>
    public void RemoveOnFinished(EventDelegate del)
    {
        if (onFinished != null) onFinished.Remove(del);
        if (mTemp != null) mTemp.Remove(del);
    }

    public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

    /// <summary>Plays on from where the tween is (it does not rewind, as in NGUI).</summary>
    public void PlayForward()
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        enabled = true;
        Update();
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Adds the tween to <paramref name="go"/> or reuses the one there, and restarts it from 0.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.enabled = true;
        return comp;
    }

    /// <summary>For a zero duration NGUI samples the end inside Begin and disables the tween, so an onFinished
    /// added after Begin would never run; here the end is sampled at once and the tween stays enabled, so
    /// its next Update finishes it and runs onFinished.</summary>
    protected void SampleEndIfInstant()
    {
        if (duration <= 0f) Sample(1f, true);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        comp.SampleEndIfInstant();
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        comp.SampleEndIfInstant();
        return comp;
    }
}

/// <summary>Fades the volume of the AudioSource on its object (or below it).</summary>
public class TweenVolume : UITweener
{
    public float from = 1f;
    public float to = 1f;

    AudioSource Source
    {
        get { return GetComponent<AudioSource>() ?? GetComponentInChildren<AudioSource>(); }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        AudioSource s = Source;
        if (s == null) return;
        s.volume = from * (1f - factor) + to * factor;
        s.enabled = s.volume > 0.01f;
    }
}
