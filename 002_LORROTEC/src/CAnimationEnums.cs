/// <summary>
/// The animations of the gameplay avatars. The names are the animator states they play.
/// </summary>
public class CAnimationEnums
{
	#region Fielder
	/// <summary>
	/// Values run 0 to 12 in declaration order, so fielder_idle is 0 and fielder_cup_celebration is
	/// 12; code that stores or compares the number depends on this order.
	/// </summary>
	public enum FielderAnimation
	{
		fielder_idle = 0,
		fielder_alert,
		fielder_run,
		fielder_slow_down,
		fielder_pick_and_throw,
		fielder_catch,
		fielder_run_catch,
		fielder_jump_catch,
		fielder_skid,
		fielder_dive_left,
		fielder_dive_right,
		fielder_celebration,
		fielder_cup_celebration
	}
	#endregion

	#region Wicket keeper
	/// <summary>
	/// Values run 0 to 31: the spinner catch entries H11 to H32 take 4 to 9, the pacer ones 10 to
	/// 15, and wicket_keeper_moving is 31.
	/// </summary>
	public enum WicketKeeperAnimation
	{
		wicket_keeper_idle = 0,
		wicket_keeper_stand_alert,
		wicket_keeper_catch_right_and_stump,
		wicketkeeper_run,
		H11_Wicketkeeper_Spinner_Catch,
		H12_Wicketkeeper_Spinner_Catch,
		H21_Wicketkeeper_Spinner_Catch,
		H22_Wicketkeeper_Spinner_Catch,
		H31_Wicketkeeper_Spinner_Catch,
		H32_Wicketkeeper_Spinner_Catch,
		H11_Wicketkeeper_Pacer_Catch,
		H12_Wicketkeeper_Pacer_Catch,
		H21_Wicketkeeper_Pacer_Catch,
		H22_Wicketkeeper_Pacer_Catch,
		H31_Wicketkeeper_Pacer_Catch,
		H32_Wicketkeeper_Pacer_Catch,
		wicketkeeper_a2_spinner_stump,
		wicketkeeper_b2_spinner_stump,
		wicketkeeper_c2_spinner_stump,
		wicketkeeper_a2_pacer_stump,
		wicketkeeper_b2_pacer_stump,
		wicketkeeper_c2_pacer_stump,
		wicketkeeper_appeal,
		wicketkeeper_taking_position_for_stumping_alert_front_backleft_left,
		wicketkeeper_taking_position_for_stumping_alert_backright_right,
		wicketkeeper_stumping_backleftside,
		wicketkeeper_stumping_backrightside,
		wicketkeeper_stumping_frontside_n_rightside,
		wicketkeeper_stumping_leftside,
		wicket_keeper_relax_idle,
		wicket_keeper_celebration,
		wicket_keeper_moving
	}
	#endregion

	#region Stumps
	/// <summary>
	/// Idle is 0, the value an unassigned field of this type holds; Bowled is 1 and DirectHit is 2.
	/// </summary>
	public enum StumpsAnimation
	{
		Idle = 0,
		Bowled,
		DirectHit
	}
	#endregion

	#region Batsman
	public enum BatsmanAnimation
	{
		batsman_idle = 0,
		batsman_walk_in,
		batsman_walk_out,
		batsman_stance,
		batsman_shot,
		batsman_run,
		batsman_run_back,
		batsman_out,
		/// <summary>
		/// The non-striker states share this enum with the striker's, at 8 to 10, so one batsman
		/// value can hold either role's animation.
		/// </summary>
		non_striker_idle,
		non_striker_alert,
		non_striker_ready_to_run
	}
	#endregion
}
