// Stand-in for the Pokkt ad SDK's Unity handler (offer wall), which the game reaches as
// MBSingleton<PokktHandler>.Instance: it records and prints the calls and answers as an empty service
// does: no offer wall is ever available.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PokktHandler : MonoBehaviour
{
    /// <summary>Every call made into Pokkt, in order (what a test reads).</summary>
    public static readonly List<string> Calls = new List<string>();

    static void Record(string call)
    {
        Calls.Add(call);
        Console.WriteLine("[Pokkt] " + call);
    }

    public bool IsOfferWallAvailable()
    {
        Record("IsOfferWallAvailable -> false");
        return false;
    }

    public void GetOfferWall() { Record("GetOfferWall (no offer wall filled)"); }
}
