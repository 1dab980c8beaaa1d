// Stand-in for the push-notification plugin's Unity manager, which the game reaches as
// MBSingleton<PushManager>.Instance: it records and prints the calls; no device is registered.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PushManager : MonoBehaviour
{
    /// <summary>Every call made into the push service, in order (what a test reads).</summary>
    public static readonly List<string> Calls = new List<string>();

    public void ReInitialize()
    {
        Calls.Add("ReInitialize");
        Console.WriteLine("[Push] ReInitialize (no push service)");
    }
}
