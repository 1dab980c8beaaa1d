/*
 * Ties the CGameFSM singleton's start and stop to this component's lifetime.
 */
using UnityEngine;

public class CGameFSMController : CObjectBehaviourSingleton<CGameFSMController>
{
    void Start()
    {
        CGameFSM.Instance.OnStart();
    }

    void OnDestroy()
    {
        CGameFSM.Instance.OnStop();
    }
}
