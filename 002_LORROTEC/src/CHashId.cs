/*
 * Each field holds Animator.StringToHash of one controller name, computed by a field initializer
 * whenever a CHashId is constructed, so every new instance hashes all of them again and callers
 * share one instance instead of hashing strings each frame. Nothing ties a stored hash back to the
 * controller: renaming a state or parameter there leaves the matching field naming something that
 * no longer exists, so these string literals must stay equal to the controller's names.
 */
using UnityEngine;

/// <summary>
/// The animator hashes of the fielders' and the wicket keeper's animation controller
/// (Resources "AnimationController/FielderAnimationController"), hashed once so that the players
/// pass ints to the Animator. CGameFSM holds one (AnimationHashIDs). Each hash is that of the name
/// after its prefix (WK_ = wicket keeper, FL_ = fielder): Play states, float weights of the blend
/// trees, and bool parameters.
/// </summary>
public class CHashId
{
	#region Fielder states
	/// <summary>
	/// The only fielder hash; every other field here is for the wicket keeper.
	/// </summary>
	public readonly int FL_sfielder_idle = Animator.StringToHash("sfielder_idle");
	#endregion

	#region Wicket keeper states
	public readonly int WK_StateStart = Animator.StringToHash("StateStart");
	public readonly int WK_bRun = Animator.StringToHash("bRun");
	#endregion

	#region Wicket keeper blend tree weights
	/// <summary>
	/// These names are hashed the same way as the states and bools; only the Animator call a caller
	/// passes the int to decides that they are floats.
	/// </summary>
	public readonly int WK_BlendTreeWeight = Animator.StringToHash("BlendTreeWeight");
	public readonly int WK_WaitingForThrowWeight = Animator.StringToHash("WaitingForThrowWeight");
	public readonly int WK_BlendTreeMovementWeight = Animator.StringToHash("BlendTreeMovementWeight");
	#endregion

	#region Wicket keeper bool parameters
	public readonly int WK_bIdle = Animator.StringToHash("bIdle");
	public readonly int WK_bStandAlert = Animator.StringToHash("bStandAlert");
	/// <summary>
	/// Six spinner catch flags, H11 to H32, are matched one for one by the six pacer flags below,
	/// with the same H codes in both sets.
	/// </summary>
	public readonly int WK_H11_Wicketkeeper_Spinner_Catch = Animator.StringToHash("H11_Wicketkeeper_Spinner_Catch");
	public readonly int WK_H12_Wicketkeeper_Spinner_Catch = Animator.StringToHash("H12_Wicketkeeper_Spinner_Catch");
	public readonly int WK_H21_Wicketkeeper_Spinner_Catch = Animator.StringToHash("H21_Wicketkeeper_Spinner_Catch");
	public readonly int WK_H22_Wicketkeeper_Spinner_Catch = Animator.StringToHash("H22_Wicketkeeper_Spinner_Catch");
	public readonly int WK_H31_Wicketkeeper_Spinner_Catch = Animator.StringToHash("H31_Wicketkeeper_Spinner_Catch");
	public readonly int WK_H32_Wicketkeeper_Spinner_Catch = Animator.StringToHash("H32_Wicketkeeper_Spinner_Catch");
	public readonly int WK_H11_Wicketkeeper_Pacer_Catch = Animator.StringToHash("H11_Wicketkeeper_Pacer_Catch");
	public readonly int WK_H12_Wicketkeeper_Pacer_Catch = Animator.StringToHash("H12_Wicketkeeper_Pacer_Catch");
	public readonly int WK_H21_Wicketkeeper_Pacer_Catch = Animator.StringToHash("H21_Wicketkeeper_Pacer_Catch");
	public readonly int WK_H22_Wicketkeeper_Pacer_Catch = Animator.StringToHash("H22_Wicketkeeper_Pacer_Catch");
	public readonly int WK_H31_Wicketkeeper_Pacer_Catch = Animator.StringToHash("H31_Wicketkeeper_Pacer_Catch");
	public readonly int WK_H32_Wicketkeeper_Pacer_Catch = Animator.StringToHash("H32_Wicketkeeper_Pacer_Catch");
	public readonly int WK_Appeal = Animator.StringToHash("Appeal");
	/// <summary>
	/// The Runout_alert and Stumping names keep the controller's exact casing and underscores, and
	/// Animator.StringToHash is case-sensitive, so changing either breaks the match.
	/// </summary>
	public readonly int WK_Runout_alert_backright_left = Animator.StringToHash("Runout_alert_backright_left");
	public readonly int WK_Runout_alert_front_backleft_right = Animator.StringToHash("Runout_alert_front_backleft_right");
	public readonly int WK_Stumping_back_left = Animator.StringToHash("Stumping_back_left");
	public readonly int WK_Stumping_back_right = Animator.StringToHash("Stumping_back_right");
	public readonly int WK_Stumping_front_right = Animator.StringToHash("Stumping_front_right");
	public readonly int WK_Stumping_left = Animator.StringToHash("Stumping_left");
	public readonly int WK_RelaxIdle = Animator.StringToHash("RelaxIdle");
	public readonly int WK_Celebration = Animator.StringToHash("Celebration");
	public readonly int WK_Moving = Animator.StringToHash("Moving");
	public readonly int WK_bRunExit = Animator.StringToHash("bRunExit");
	public readonly int WK_bCatchRightAndStump = Animator.StringToHash("bCatchRightAndStump");
	#endregion
}
