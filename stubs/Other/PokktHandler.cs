// Stand-in for the Pokkt ad SDK's Unity handler (offer wall), which the game reaches as
// MBSingleton<PokktHandler>.Instance: it prints the calls and answers as an empty service does: no offer
// wall is ever available.
using System;
using UnityEngine;

public class PokktHandler : MonoBehaviour
{
    static void Record(string call) { Console.WriteLine("[Pokkt] " + call); }

    public bool IsOfferWallAvailable()
    {
        Record("IsOfferWallAvailable -> false");
        return false;
    }

    public void GetOfferWall() { Record("GetOfferWall (no offer wall filled)"); }
}
