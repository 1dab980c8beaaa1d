/*
 * Declares an empty behaviour type deriving from CObjectBehaviour, with no members.
 */
using UnityEngine;

public class CFielderCollisionHandler : CObjectBehaviour {
}
