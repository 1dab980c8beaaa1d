/*
 * Its Awake and trigger-enter handlers are empty, so entering the trigger does nothing.
 */
using UnityEngine;

public class CThirdProjectileTrigger : MonoBehaviour
{
    void Awake()
    {
    }

    void OnTriggerEnter(Collider aCollider)
    {


    }
}
