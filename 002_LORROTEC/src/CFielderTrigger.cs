/*
 * Forwards a ball entering a fielder's trigger zone to that fielder, tagged with this zone's side.
 * It does so only while the ball state machine's current state carries the ThirdProjectile
 * transition event.
 */
using UnityEngine;

public class CFielderTrigger : MonoBehaviour
{
	public enum eSide
	{
		None,
		Left,
		Right
	} // End of enum

	public CFielder 			m_Target 		= null;
	public eSide				m_Side			= eSide.None;

	/// <summary>
	/// Deactivates the whole GameObject, not just its collider, so any child objects stop as well.
	/// </summary>
	public void DisableCollider() {
		gameObject.SetActive(false);
	} // End of DisableCollider	
	
	public void EnableCollider() {
		gameObject.SetActive(true);
	} // End of EnableCollider
	
	void OnTriggerEnter(Collider aCollider) {		
		if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallFSM == null || CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallFSM.CurrentState == null) {
			return;
		}
		if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallFSM.CurrentState.TransitionEvent == CBallState.StateEvents.ThirdProjectile) {
			m_Target.BallInAttemptRegion(m_Side);
		}
	}
} // End of class CFielderTrigger
