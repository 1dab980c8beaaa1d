// Stand-in for NGUI 3.x EventDelegate: a callback, or a target MonoBehaviour and a method name called by
// reflection with Parameters whose values are read from obj.field when the delegate runs. Two delegates
// with the same target and method are equal, so RemoveOnFinished(new EventDelegate(cb)) works.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public Parameter() { }
        public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }

        /// <summary>The value handed to the method: obj.field (property or field) read now, else obj.</summary>
        public object value
        {
            get
            {
                if (!ReferenceEquals(obj, null) && !string.IsNullOrEmpty(this.field))
                {
                    Type type = obj.GetType();
                    PropertyInfo p = type.GetProperty(this.field);
                    if (p != null) return p.GetValue(obj, null);
                    FieldInfo f = type.GetField(this.field);
                    if (f != null) return f.GetValue(obj);
                }
                if (!ReferenceEquals(obj, null)) return obj;
                return null;
            }
        }
    }

    MonoBehaviour mTarget;
    string mMethodName;
    Parameter[] mParameters;
    public bool oneShot = false;

    [NonSerialized] Callback mCachedCallback;
    [NonSerialized] bool mRawDelegate;
    [NonSerialized] bool mCached;
    [NonSerialized] MethodInfo mMethod;

    public EventDelegate() { }
    public EventDelegate(Callback call) { Set(call); }
    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public MonoBehaviour target { get { return mTarget; } }
    public string methodName { get { return mMethodName; } }

    /// <summary>One slot per parameter of the target method (null when it takes none), as NGUI sizes it.</summary>
    public Parameter[] parameters { get { if (!mCached) Cache(); return mParameters; } }

    public bool isValid { get { if (!mCached) Cache(); return (mRawDelegate && mCachedCallback != null) || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

    static string GetMethodName(Callback callback) { return callback.Method.Name; }
    static bool IsValid(Callback callback) { return callback != null && callback.Method != null; }

    public void Set(Callback call)
    {
        Clear();
        if (call != null && IsValid(call))
        {
            mTarget = call.Target as MonoBehaviour;
            if (mTarget == null)
            {
                mRawDelegate = true;
                mCachedCallback = call;
                mMethodName = null;
            }
            else
            {
                mMethodName = GetMethodName(call);
                mRawDelegate = false;
                mCachedCallback = call;
            }
        }
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        Clear();
        mTarget = target;
        mMethodName = methodName;
    }

    public void Clear()
    {
        mTarget = null;
        mMethodName = null;
        mRawDelegate = false;
        mCachedCallback = null;
        mParameters = null;
        mCached = false;
        mMethod = null;
    }

    void Cache()
    {
        mCached = true;
        if (mRawDelegate) return;
        if (mCachedCallback != null && ReferenceEquals(mCachedCallback.Target, mTarget) && GetMethodName(mCachedCallback) == mMethodName) return;
        if (ReferenceEquals(mTarget, null) || string.IsNullOrEmpty(mMethodName)) return;

        mMethod = null;
        for (Type type = mTarget.GetType(); type != null && mMethod == null; type = type.BaseType)
        {
            try { mMethod = type.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly); }
            catch (AmbiguousMatchException) { }
        }
        if (mMethod == null)
        {
            Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
            return;
        }
        if (mMethod.ReturnType != typeof(void))
        {
            Debug.LogError(mTarget.GetType() + "." + mMethodName + " must have a 'void' return type.");
            mMethod = null;
            return;
        }
        int count = mMethod.GetParameters().Length;
        if (count == 0)
        {
            mCachedCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mMethod);
            mParameters = null;
            return;
        }
        mCachedCallback = null;
        if (mParameters == null || mParameters.Length != count)
        {
            mParameters = new Parameter[count];
            for (int i = 0; i < mParameters.Length; ++i) mParameters[i] = new Parameter();
        }
    }

    /// <summary>Runs the delegate; true if there was something to run.</summary>
    public bool Execute()
    {
        if (!mCached) Cache();
        if (mCachedCallback != null)
        {
            mCachedCallback();
            return true;
        }
        if (mMethod != null)
        {
            object[] args = null;
            if (mParameters != null && mParameters.Length > 0)
            {
                args = new object[mParameters.Length];
                for (int i = 0; i < mParameters.Length; ++i) args[i] = mParameters[i] == null ? null : mParameters[i].value;
            }
            try { mMethod.Invoke(mTarget, args); }
            catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return !isValid;
        if (obj is Callback callback)
        {
            if (callback.Equals(mCachedCallback)) return true;
            MonoBehaviour mb = callback.Target as MonoBehaviour;
            return mTarget == mb && mb != null && string.Equals(mMethodName, GetMethodName(callback));
        }
        if (obj is EventDelegate del)
        {
            if (mRawDelegate || del.mRawDelegate) return mCachedCallback != null && Equals(mCachedCallback, del.mCachedCallback);
            return mTarget == del.mTarget && string.Equals(mMethodName, del.mMethodName);
        }
        return false;
    }

    public override int GetHashCode() { return mMethodName == null ? 0 : mMethodName.GetHashCode(); }

    public override string ToString()
    {
        if (mTarget != null) return mTarget.GetType().Name + "/" + mMethodName;
        return mRawDelegate && mCachedCallback != null ? "[delegate]" : null;
    }

    #region list helpers

    /// <summary>Runs every delegate of the list; one-shot ones are removed after they ran. An exception is
    /// logged and the rest still run, as NGUI does.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                try { del.Execute(); }
                catch (Exception e) { Debug.LogException(e); }
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            ++i;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate existing in list) if (existing != null && existing.Equals(callback)) return existing;
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (ev.mRawDelegate || ev.target == null || string.IsNullOrEmpty(ev.methodName))
        {
            Add(list, ev.mCachedCallback, oneShot);
            return;
        }
        if (list == null) return;
        foreach (EventDelegate existing in list) if (existing != null && existing.Equals(ev)) return;
        EventDelegate copy = new EventDelegate(ev.target, ev.methodName);
        copy.oneShot = oneShot;
        if (ev.mParameters != null && ev.mParameters.Length > 0)
        {
            copy.mParameters = new Parameter[ev.mParameters.Length];
            for (int i = 0; i < ev.mParameters.Length; ++i) copy.mParameters[i] = ev.mParameters[i];
        }
        list.Add(copy);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    #endregion
}
