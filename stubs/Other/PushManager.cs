// Stand-in for the push-notification plugin's Unity manager, which the game reaches as
// MBSingleton<PushManager>.Instance: it prints the calls; no device is registered.
using System;
using UnityEngine;

public class PushManager : MonoBehaviour
{
    public void ReInitialize() { Console.WriteLine("[Push] ReInitialize (no push service)"); }
}
