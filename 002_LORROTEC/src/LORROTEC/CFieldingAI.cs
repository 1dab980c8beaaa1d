/*
 * Predicts where a struck or keeper-missed ball will be at fixed time steps and picks which
 * fielder reaches it and how: straight or running catch, jump catch, normal pick-up, skid, or a
 * four or six at the boundary. StartAICalculations resets the per-delivery state, copies fielder
 * stats into a list and starts FindNearestFielder. FindNearestFielder samples the ball position
 * step by step and tests each fielder's reachable distance against it. The first step that yields
 * a candidate, or carries the ball past the boundary radius, is packed into a CFieldingAIData.
 * FieldingChangeStateToAfterFilderFound then adjusts its collision time and fires the fielding
 * state change. Fielder IDs throughout are indices into the attributes list built at the start of
 * each run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using LORROTEC;

public class CFieldingAI : CObjectBehaviour
{
	/// <summary>
	/// Per-run record of one fielder: its Transform plus speed and catch stats copied from the
	/// CFielder. IsCatch is decided once, here, by a CUtilities helper with the fixed arguments 30
	/// and 150, and the number it drew is kept in catchRandomNo for the debug HUD. The catch
	/// outcome therefore stays the same for the whole run.
	/// </summary>
	public class FielderAttributes
	{
		public Transform m_Transform;
		public float dexterity;
		public float runningspeed;
		public float catchProbability;
		public bool  IsCatch;
		public float catchRandomNo;
		public FielderAttributes(Transform a_Transform, float a_dexterity, float a_runningspeed, float a_CatchProbability)
		{
			m_Transform		 = a_Transform;
			dexterity		 = a_dexterity;
			runningspeed	 = a_runningspeed;
			catchProbability = a_CatchProbability;
			IsCatch			 = CUtilities.IsProbabilityOfNumberLiesInRange(catchProbability, 30, 150, out catchRandomNo);
		}
	}

	private Vector3						m_vecBallPositionAtT        = Vector3.zero;
	/// <summary>
	/// Fielder index reported in the boundary branch; it comes from GetClosestFielder, so it is 0
	/// when no fielder had qualified.
	/// </summary>
	private int							m_FielderIDNearerNotCatchingTheBall = 0;
	/// <summary>
	/// Prediction clock in seconds, advanced by one Time.fixedDeltaTime per sampled step and zeroed
	/// by ResetAIParameters.
	/// </summary>
	private float						m_Time						= 0f;
	private float						m_BallFielderDistance;
	private Vector3						m_PreviousPosition			= new Vector3(1.0f, 1.0f, 1.0f);
	/// <summary>
	/// Candidates for the current step: the key is an index into m_lstFielderAttributes, the value
	/// is the horizontal ball-to-fielder distance. Dictionary.Add throws on a repeated key; no key
	/// repeats because the coroutine ends on the first step that leaves this non-empty.
	/// </summary>
	private Dictionary<int, float> 		m_dictFieldingFielders      = new Dictionary<int, float>();
	private List<FielderAttributes>	 	m_lstFielderAttributes      = null;
	/// <summary>
	/// Holds at most one entry, under key 0f, naming the backup fielder; a new instance is made per
	/// run because CFieldingAIData keeps a reference to it.
	/// </summary>
	private SortedList				 	m_slNearestRunningFielders  = null;
	private LineRenderer 				lineRenderer;
	private	CProjectileDataWithDirectionElevation	m_Shot			= null;
	private	CPredictProjectile			m_PredictProjectile			= null;
	private bool						m_CanBallBeFielded			= false;			
	/// <summary>
	/// Like m_ISGroundShot, this latches: once set during a run it stays true until
	/// ResetAIParameters.
	/// </summary>
	private	bool						isBallRested				= false;			
	private	bool						isCatchLogicChecked			= false;
	private bool						m_IsBallCatched				= false;
	private bool						m_IsBallComingInHand		= false;
	private	bool						m_IsSkid					= false;	
	private	bool						m_IsJumpcatch				= false;	
	/// <summary>
	/// Copy of the chosen fielder's pre-decided IsCatch, passed on as IsGonnaCatchAfterProbability.
	/// </summary>
	private bool						m_IsCatchProbability		= false;	
	private bool						m_ISGroundShot				= false;
	
	private	FIELDING_TYPE m_FieldingType;

	/// <summary>
	/// Prediction time up to which steps only advance the clock and sample the ball, with no
	/// fielder tests.
	/// </summary>
	private	float	m_AIFieldingDelay						= 0f;
	/// <summary>
	/// When true, the prediction samples the bowling trajectory instead of m_Shot, and m_Shot keeps
	/// its earlier value.
	/// </summary>
	private	bool	m_WKMissedBall							= false;

	/// <summary>
	/// Starts the AI FIelding Calculation:
	/// It predicts the ball trajectory and finds the collision point with the boundary
	/// which fielder will collide with the ball.		
	/// </summary>
	public void StartAICalculations(CProjectileDataWithDirectionElevation a_shot, float a_AIFIeldingDelay = 0, bool a_WKMissedBall = false)
	{
		m_WKMissedBall = a_WKMissedBall;
		// A keeper miss carries no new shot, so m_Shot is left as it was.
		if(!a_WKMissedBall) {
			m_Shot = a_shot;
		}
		// Reset comes first so flags and candidates from the previous delivery cannot leak into
		// this prediction.
		ResetAIParameters();
		m_AIFieldingDelay = a_AIFIeldingDelay;
		CheckTrail();
		if(m_PredictProjectile == null)
		{
			m_PredictProjectile = new CPredictProjectile();
		}
		// Rebuilt on every call, so fielder indices and catch outcomes are fresh for this
		// delivery.
		GetFielderAttributes();		
		// Cleared here; FieldingChangeStateToAfterFilderFound sets it back to true once a fielder
		// is chosen.
		CFieldingSetting.m_IsFieldingAiCalculationDone = false;
		
		// The prediction starts only for a hit shot or a keeper miss; in any other case state is
		// reset but no fielder is chosen. The hit flag is then cleared, so the next call needs a
		// new hit.
		if(CGameSettings.m_bIsShotHit)
		{
			StartCoroutine(FindNearestFielder());
		}
		else if(a_WKMissedBall)
		{
			StartCoroutine(FindNearestFielder());
		}

		CGameSettings.m_bIsShotHit = false;
	} // End of StartAICalculations

	#region Helpers
	#region Reset TrailRenderer, Variables
	/// <summary>
	/// List order follows GetFieldersList, and that order is what every fielder ID in this class
	/// indexes.
	/// </summary>
	void GetFielderAttributes()
	{
		m_lstFielderAttributes = new List<FielderAttributes>();
		foreach(CFielder lCFielder in CGameFSM.ModuleHandler.GetFieldersList()) {
			m_lstFielderAttributes.Add(new FielderAttributes(lCFielder.transform, lCFielder.m_Dexterity, lCFielder.m_RunningSpeed, lCFielder.m_CatchProbability));
		} // End of iteration Fielders present in Field
	} // End of GetFielderAttributes
	#endregion 
	/// <summary>
	/// The loop contains no yield return, so the whole prediction runs synchronously inside the
	/// StartCoroutine call until a yield break. The loop ends only when a fielder qualifies or the
	/// ball passes the boundary radius.
	/// </summary>
	IEnumerator FindNearestFielder()
	{
		isCatchLogicChecked 		= false;
		float runningTime 		= 0.0f;
		// Time already elapsed since the ball left the bowler's hand; adding m_Time to it makes
		// keeper-miss sampling continue the bowling trajectory from now rather than from the
		// release.
		float		a_BowlerToWKTime = Time.timeSinceLevelLoad - CGameSettings.m_TimeBallDetachedFromBowlerHand;
		if(!m_WKMissedBall)
		{
			// Only a hit shot needs the projectile predictor primed; keeper misses read the
			// bowling trajectory instead.
			m_PredictProjectile.SetPredictionParameters(m_Shot);
		}
		
		while(!m_CanBallBeFielded) //fielding
		{
			m_vecBallPositionAtT = Vector3.zero;
			// One physics step per iteration; with a step of 0.02 s, the 50th step samples the
			// ball 1 second ahead.
			m_Time				+= Time.fixedDeltaTime;
			float a_CalculatedDistance = 0;
			if(m_WKMissedBall)
			{
				m_vecBallPositionAtT = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.GetBallPointInTrajectoryForTime(a_BowlerToWKTime + m_Time).m_position;
			}
			else
			{
				m_vecBallPositionAtT = m_PredictProjectile.GetBallPositionByTime(m_Time);
			}
			// Inside the delay window m_PreviousPosition is not updated either, so the first rest
			// test after the delay compares against the value set by the reset.
			if(m_Time <= m_AIFieldingDelay)
			{
				continue;
			}
			// Compares distances from the world origin, not the gap between the two positions. Any
			// step where the ball's distance from the origin changes by under 0.01 counts as
			// rested.
			if(Mathf.Abs(m_vecBallPositionAtT.magnitude - m_PreviousPosition.magnitude) < 0.01f)
			{
				isBallRested	= true;
			}
			// Once the ball drops to the bounce cut-off, the shot stays grounded for the rest of
			// the run, which rules out direct and jump catches from then on.
			if(m_vecBallPositionAtT.y <= CFieldingSetting.m_bounceCutOff)
			{
				m_ISGroundShot 		= true;
			}
			
			for (int i = 0 ; i < m_lstFielderAttributes.Count; i++)
			{
				// Fielders move only after the pick-up animation time; reach is speed times run
				// time plus the average animation displacement. Example: speed 6, m_Time 2.5,
				// animation time 0.5 and displacement 1 give 6×2+1 = 13.
				if(m_Time >= CFieldingSetting.m_UniformPickAnimationTime) // Run Time Buffer, when ball is traveling
				{
					runningTime 			= m_Time - CFieldingSetting.m_UniformPickAnimationTime;
					a_CalculatedDistance	= m_lstFielderAttributes[i].runningspeed * runningTime + CFieldingSetting.m_AvgTransformInAnimation;
				}
				else {
					runningTime 			= 0f;
					a_CalculatedDistance	= 0f;
				}
				Vector3 direction = (m_lstFielderAttributes[i].m_Transform.position - m_vecBallPositionAtT);
				direction.y				= 0f;
				m_BallFielderDistance	= direction.magnitude;

				// Early skip when even the skid reach (reach minus the animation term plus the
				// skid allowance) falls short. With reach 13, average 1 and allowance 2 the limit
				// is 14, so a fielder 15 away is skipped for this step.
				if(a_CalculatedDistance - CFieldingSetting.m_AvgTransformInAnimation + CFieldingSetting.m_MaxTransformInSkid < m_BallFielderDistance)
				{
					continue;
				}
				
				if(m_vecBallPositionAtT.y <= CFieldingSetting.m_MaxHeightInCatch) //direct catch  test
				{
					// Direct catch: the ball has never been grounded, lies between the min and max
					// catch heights, and reach without the animation term covers the horizontal
					// distance.
					if(!m_ISGroundShot && !(isCatchLogicChecked) && m_vecBallPositionAtT.y > CFieldingSetting.m_MinHeightInCatch)
					{
						direction				= m_lstFielderAttributes[i].m_Transform.position - m_vecBallPositionAtT;
						direction.y				= 0f;
						m_BallFielderDistance	= direction.magnitude;
						if(a_CalculatedDistance - CFieldingSetting.m_AvgTransformInAnimation >= m_BallFielderDistance)
						{
							m_dictFieldingFielders.Add(i, m_BallFielderDistance);
							Vector3 PositionBelowBall = m_vecBallPositionAtT;
							PositionBelowBall.y 	= 0f;
							float tempDistance		= Vector3.Distance(PositionBelowBall,m_lstFielderAttributes[i].m_Transform.position );
							m_IsBallCatched			= true;
							m_IsCatchProbability	= m_lstFielderAttributes[i].IsCatch;
							// Within 1 unit of the ground point under the ball, the catch is taken
							// in place. Otherwise m_IsBallComingInHand stays false, and the
							// running-catch state is picked later.
							if(tempDistance <= 1)
							{
								m_IsBallComingInHand	= true;
								m_FieldingType			= FIELDING_TYPE.STRAIGHT_CATCH;
							}
							SetFielderCatchDataForDebug(m_lstFielderAttributes[i].catchProbability, m_lstFielderAttributes[i].catchRandomNo);
						}
						
					}
					else if(m_ISGroundShot && m_vecBallPositionAtT.y <= CFieldingSetting.m_MaxHeightInBounceBall)
					{
						// Grounded ball low enough to field: full reach gives a normal pick-up;
						// failing that, a skid is tried.
						direction				= m_lstFielderAttributes[i].m_Transform.position - m_vecBallPositionAtT;
						direction.y				= 0f;
						m_BallFielderDistance	= direction.magnitude;
						
						if(a_CalculatedDistance >= m_BallFielderDistance)  //Normal Fielding, 4's and 6's logic
						{
							m_dictFieldingFielders.Add(i, m_BallFielderDistance);
							m_FieldingType = FIELDING_TYPE.NORMA_FIELDING;
						}
						else if(m_Time > CFieldingSetting.m_TimeBufferForSkid && !(isBallRested) && IsBallAheadOfMe(m_vecBallPositionAtT, m_lstFielderAttributes[i].m_Transform.position) && IsBallInRangeForSlide(m_vecBallPositionAtT))
						{
							// Skid route, reached only after the skid time buffer, while the ball
							// is not rested, is farther from the striker's crease than this
							// fielder, and is inside the slide range. Reach swaps the animation
							// term for the skid allowance, e.g. 13 − 1 + 2 = 14.
							a_CalculatedDistance	= a_CalculatedDistance - CFieldingSetting.m_AvgTransformInAnimation + CFieldingSetting.m_MaxTransformInSkid;
							if(a_CalculatedDistance >= m_BallFielderDistance) //skid logic
							{
								m_dictFieldingFielders.Add(i, m_BallFielderDistance);
								m_IsSkid = true;
								m_FieldingType = FIELDING_TYPE.SKID;
							}
						} 
					}
					
				}
				else if(!m_ISGroundShot && m_vecBallPositionAtT.y <= CFieldingSetting.m_maxHeightInJumpCatch && m_Time > CFieldingSetting.m_TimeForJumpcatch)
				{
					// Jump catch: an airborne ball above the catch band but under the jump height,
					// after the jump time threshold. The fielder must be within the root distance
					// of the ground point under the ball and must face it within the angle limit.
					// Vector3.Angle gives 0 to 180 degrees, so a ball straight to the fielder's
					// side reads 90.
					Vector3 PositionBelowBall	= m_vecBallPositionAtT;
					PositionBelowBall.y 		= 0f;
					float tempDistance			= Vector3.Distance(PositionBelowBall,m_lstFielderAttributes[i].m_Transform.position );
					Vector3 direction2			= PositionBelowBall - m_lstFielderAttributes[i].m_Transform.position;
					float lDirectionAngle		= Vector3.Angle(direction2 , m_lstFielderAttributes[i].m_Transform.forward);
					if(tempDistance <= CFieldingSetting.m_JumpCatchDistanceFromRoot){
					
						if(lDirectionAngle < CFieldingSetting.m_maxAngleToCompareInjumpCatch)
						{
							m_IsCatchProbability = m_lstFielderAttributes[i].IsCatch;
							m_dictFieldingFielders.Add(i, tempDistance);
							m_IsJumpcatch	= true;
							m_FieldingType	= FIELDING_TYPE.JUMP_CATCH;
							SetFielderCatchDataForDebug(m_lstFielderAttributes[i].catchProbability, m_lstFielderAttributes[i].catchRandomNo);
						}
					}
				}
			}
			
			// The boundary test uses horizontal distance from the world origin. It runs before the
			// candidate check, so a fielder found on the same step the ball crosses still goes
			// through the boundary branch.
			Vector3 a_BallPositionOnGround	= m_vecBallPositionAtT;
			a_BallPositionOnGround.y		= 0f;
			CFieldingAIData a_FieldingAIData;
			if(a_BallPositionOnGround.magnitude >= CGameSettings.m_BoundaryCheck )
			{
				// GetClosestFielder returns 0 when no candidate was recorded on this step.
				m_FielderIDNearerNotCatchingTheBall = GetClosestFielder();
				BOUNDARY_RUN_TYPE a_BoundaryRunType = BOUNDARY_RUN_TYPE.NONE;
				// Grounded shots become FOUR and aerial ones SIX. Either way the nearest boundary
				// fielder becomes the single running fielder, stored under key 0f after a Clear so
				// SortedList does not reject a duplicate key.
				if(m_ISGroundShot)
				{
					int secondNearestFielder	= FindNearestBoundaryFielder(m_vecBallPositionAtT);
					m_slNearestRunningFielders.Clear();
					m_slNearestRunningFielders.Add(0f, secondNearestFielder);
					a_BoundaryRunType			= BOUNDARY_RUN_TYPE.FOUR;
				}
				else
				{
					int secondNearestFielder 	= FindNearestBoundaryFielder(m_vecBallPositionAtT);
					m_slNearestRunningFielders.Clear();
					m_slNearestRunningFielders.Add(0f, secondNearestFielder);
					a_BoundaryRunType			= BOUNDARY_RUN_TYPE.SIX;
				}
				a_FieldingAIData = new CFieldingAIData(m_vecBallPositionAtT, m_Time, m_FielderIDNearerNotCatchingTheBall, 
				                                       false, m_slNearestRunningFielders, a_BoundaryRunType, m_IsBallCatched,
				                                       m_IsBallComingInHand, m_BallFielderDistance, m_IsCatchProbability, m_IsSkid, m_IsJumpcatch, isBallRested);
				
				// Precedence: jump catch first, then a catch (in hand or running), then the
				// remaining outcomes.
				if(a_FieldingAIData.IsJumpCatch)
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderJumpCatchState, a_FieldingAIData);
				}
				else if(a_FieldingAIData.ISBallCatched)
				{
					if(m_IsBallComingInHand)
					{
						FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderCatchingState, a_FieldingAIData);
					}
					else
					{
						FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderRunCatchState, a_FieldingAIData);
					}
				}
				else if(a_FieldingAIData.CanBallBeFielded)
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderRunningState, a_FieldingAIData);	
				}
				else
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderFourSixState, a_FieldingAIData);
				}
				
				// Setting the flag and breaking ends the prediction; nothing restarts it until
				// StartAICalculations runs again.
				m_CanBallBeFielded = true;
				yield break;
			}
			// Any candidate on this step ends the search: the closest one fields, and the nearest
			// other eligible fielder backs up.
			if(m_dictFieldingFielders.Count > 0)
			{
				int FielderID			= GetClosestFielder();		
				int secondNearestFielder= FindSecondNearestFielder(m_vecBallPositionAtT, FielderID);
				m_slNearestRunningFielders.Clear();
				m_slNearestRunningFielders.Add(0f, secondNearestFielder);
				
				
				a_FieldingAIData		= new CFieldingAIData(m_vecBallPositionAtT, m_Time, FielderID, true, m_slNearestRunningFielders,
				                                              BOUNDARY_RUN_TYPE.NONE, m_IsBallCatched, m_IsBallComingInHand, m_BallFielderDistance, m_IsCatchProbability, m_IsSkid, m_IsJumpcatch, isBallRested);
				
				// Same precedence as the boundary branch, with skid and then normal fielding as
				// the last two outcomes.
				if(a_FieldingAIData.IsJumpCatch)
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderJumpCatchState, a_FieldingAIData);
				}
				else if(a_FieldingAIData.ISBallCatched )
				{
					if(m_IsBallComingInHand)
					{
						FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderCatchingState, a_FieldingAIData);
					}
					else
					{
						FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderRunCatchState, a_FieldingAIData);
					}
				}
				else if(a_FieldingAIData.IsSkidField)
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderSkidRunState, a_FieldingAIData);
				}
				else
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderNormalFieldingState, a_FieldingAIData);
				}
				
				m_CanBallBeFielded = true;
				yield break;
			}
			// Only steps that produced no result reach here, so the next step's rest test compares
			// against this position.
			m_PreviousPosition = m_vecBallPositionAtT;
		} // End of while (!m_CanBallBeFielded)
	} // End of FindNearestFielder

	#region ReturnClosestFielder
	/// <summary>
	/// Linear scan for the smallest distance; on a tie the first enumerated entry stays, and an
	/// empty dictionary yields 0. Example: {3: 4.2, 7: 2.9, 9: 2.9} returns 7 if 7 is enumerated
	/// before 9.
	/// </summary>
	int GetClosestFielder()
	{
		int 	lID		= 0;
		float	value	= 0f;
		int		i		= 0;
		foreach(KeyValuePair<int, float> pair in m_dictFieldingFielders)
		{
			if(i == 0)
			{
				value	= pair.Value;
				lID		= pair.Key; 
			}
			else
			{
				if(pair.Value < value)
				{
					value 	= pair.Value;
					lID 	= pair.Key;
				}
			}
			i++;
		}
		return lID;
	} // End of ReturnClosestFielder
	#endregion
	/// <summary>
	/// FielderID indexes m_lstFielderAttributes, so this must run before that list is rebuilt. If
	/// the chosen fielder is not the keeper, the keeper is removed from the fielder list. If it is
	/// the keeper, its own state machine is set to None, it is idled, and it is flagged as
	/// fielding.
	/// </summary>
	private void FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents a_FieldState, CFieldingAIData a_FieldingAIData)
	{
		CFielder	lcFielder = m_lstFielderAttributes[a_FieldingAIData.FielderID].m_Transform.GetComponent<CFielder>();
		if(lcFielder.IGPlayer.m_iID != CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.IGPlayer.m_iID)
		{
			CGameModuleHandler.Instance.RemoveWicketKeeperFromFielderList();
		}
		else
		{
			CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.None);
			CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimationInAnimator(CGameFSM.Instance.AnimationHashIDs.FL_sfielder_idle);
			CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_bWicketKeeperFielding = true;
		}
		CFieldingSetting.m_IsFieldingAiCalculationDone 	= true;
		// Turns the stored start value into elapsed time, then takes that time out of the
		// collision time, clamped at zero. Example: a stored 10.0 at current time 10.3 gives 0.3,
		// so a collision time of 1.5 becomes 1.2 and one of 0.2 becomes 0.
		CFieldingSetting.m_AICalculationTime 			= Time.timeSinceLevelLoad - CFieldingSetting.m_AICalculationTime;
		float a_time									= a_FieldingAIData.CollisionTime - CFieldingSetting.m_AICalculationTime;
		if(a_time < 0)
		{
			a_time										= 0f;
		}
		a_FieldingAIData.CollisionTime					= a_time;
		CGameFSM.ModuleHandler.FieldingChangeStateTo(a_FieldState, a_FieldingAIData);
	}
	#region NearestBoundaryFielder
	/// <summary>
	/// True when the ball is strictly farther than the fielder from the striker's crease on the
	/// ground plane, e.g. ball 40 away and fielder 35 away; equal distances give false.
	/// </summary>
	bool IsBallAheadOfMe(Vector3 ballPos, Vector3 fielderPos)
	{
		Vector3 direction 	= ballPos  - CGameSettings.m_StrikerEndCreasePosition;
		direction.y			= 0;
		float ballDist		= direction.magnitude;
		Vector3 direction2	= fielderPos - CGameSettings.m_StrikerEndCreasePosition;
		direction2.y		= 0;
		float fielderDist	= direction2.magnitude;
		if(ballDist > fielderDist)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Horizontal distance from the origin must lie strictly between 27 and 90; a ball at (30, 5,
	/// 40) is 50 away on the ground and qualifies.
	/// </summary>
	bool IsBallInRangeForSlide(Vector3 a_BallPosition)
	{
		a_BallPosition.y	= 0;
		if(a_BallPosition.magnitude > 27f && a_BallPosition.magnitude < 90f) // skid test
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Nearest fielder to the ball on the ground plane. Entry 0 is the starting candidate; later
	/// entries replace it only when strictly closer, and the bowler and wicket keeper among them
	/// are passed over.
	/// </summary>
	public int FindNearestBoundaryFielder(Vector3 a_vecBallPos)
	{
		Vector3 direction					= a_vecBallPos - m_lstFielderAttributes[0].m_Transform.position;
		direction.y							= 0f;
		float a_DistanceFromBallToFielder	= direction.magnitude;
		int	  lFielderPlayingID			  	= 0;
		for(int i = 1; i < m_lstFielderAttributes.Count; i++)
		{
			var ldFielder = m_lstFielderAttributes[i].m_Transform.GetComponent<CFielder>();
			if (ldFielder == CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler || ldFielder == CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper)
			{
				continue;
			}
			direction			= a_vecBallPos - m_lstFielderAttributes[i].m_Transform.position;
			direction.y			= 0f;
			float a_Distance	= direction.magnitude;
			if(a_Distance < a_DistanceFromBallToFielder)
			{
				lFielderPlayingID				= i;
				a_DistanceFromBallToFielder		= a_Distance;
			}
		}
		return lFielderPlayingID; 	
	}
	#endregion
	/// <summary>
	/// Nearest fielder other than a_FieldingPlayerID, the bowler and the wicket keeper. The first
	/// eligible entry seeds the search, ties keep the lower index, and 0 is returned when none is
	/// eligible.
	/// </summary>
	public int FindSecondNearestFielder(Vector3 a_vecBallPos, int a_FieldingPlayerID)
	{
		Vector3 direction					= a_vecBallPos - m_lstFielderAttributes[0].m_Transform.position;
		direction.y							= 0f;
		float a_DistanceFromBallToFielder	= direction.magnitude;
		int   lFielderPlayingID		  		= 0;
		bool a_IsFirstTime				  	= true;
		CFielder LBowler					= CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;

		for(int i = 0; i < m_lstFielderAttributes.Count; i++)
		{
			var ldFielder = m_lstFielderAttributes[i].m_Transform.GetComponent<CFielder>();
			if(i != a_FieldingPlayerID && ldFielder != LBowler && ldFielder != CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper)
			{
				direction			= a_vecBallPos - m_lstFielderAttributes[i].m_Transform.position;
				direction.y			= 0f;
				float a_Distance	= direction.magnitude;
				if(a_IsFirstTime)
				{
					a_IsFirstTime					= false;
					a_DistanceFromBallToFielder		= direction.magnitude;
					lFielderPlayingID				= i;
					
				}
				if(a_Distance < a_DistanceFromBallToFielder)
				{
					lFielderPlayingID				= i;
					a_DistanceFromBallToFielder		= a_Distance;
				}
			}
		}
		return lFielderPlayingID; 	
	}
	#region ResetVariables
	/// <summary>
	/// Clears every per-run flag and the candidate dictionary. The running-fielders list is
	/// replaced rather than cleared, so a CFieldingAIData from the previous run keeps its own list.
	/// </summary>
	public void ResetAIParameters()
	{
		
		m_Time								= 0f;
		m_FielderIDNearerNotCatchingTheBall = 0;
		m_vecBallPositionAtT        		= Vector3.zero;
		m_CanBallBeFielded					= false; 
		m_ISGroundShot						= false;
		isBallRested						= false;
		m_IsBallCatched						= false;
		isCatchLogicChecked					= false;
		m_IsSkid							= false;
		m_IsJumpcatch						= false;
		m_IsBallComingInHand				= false;
		m_IsCatchProbability				= false;
		m_PreviousPosition					= new Vector3(1.0f, 1.0f, 1.0f);
		m_dictFieldingFielders.Clear();
		m_slNearestRunningFielders 			= new SortedList();
		m_FieldingType						= FIELDING_TYPE.NONE;
	}
	#endregion

	/// <summary>
	/// Adds the debug LineRenderer once, only while the trail debug setting is on; later calls
	/// leave the existing one alone.
	/// </summary>
	public void CheckTrail()
	{
		if(CDebugSettings.Instance.isFieldingAITrailOn && lineRenderer == null)
		{
			lineRenderer			= gameObject.AddComponent<LineRenderer>();
			lineRenderer.material	= new Material(Shader.Find("Particles/Additive"));
			lineRenderer.SetColors(Color.red, Color.yellow);
			lineRenderer.SetWidth(0.2f, 0.2f);
		}
	}

	/// <summary>
	/// Pushes a fielder's catch probability and drawn number to the score HUD. Does nothing when
	/// that page is absent or is not a CInGameScoreHudPage.
	/// </summary>
	void SetFielderCatchDataForDebug(float a_catching, float a_value)
	{
		CInGameScoreHudPage lScoreHudPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
		if(lScoreHudPage != null)
		{
			lScoreHudPage.SetFielderCatchData(a_catching, a_value);
		}
	}
	#endregion
}
namespace LORROTEC
{
	/// <summary>
	/// Result of one fielding prediction, handed to the fielding state machine. Apart from the
	/// settable collision point and collision time, it is fixed at construction.
	/// </summary>
	public class CFieldingAIData
	{
		#region private
		private Vector3 m_vecCollisionPoint;
		private float m_fCollisionTime;
		private int m_iFielderID;
		private bool m_CanBallBeFielded;
		private SortedList m_RunningFielders;
		private bool m_IsFour;
		private bool m_IsSix;
		private bool m_IsCatch				= false;
		private bool m_IsSkidField			= false;
		private bool m_IsJumpCatch			= false;
		private bool m_IsBallComingInHand	= false;
		private float m_BallFielderDistance;
		private bool m_IsCatchProbability	= false;
		private bool m_IsBallRested			= false;
		FIELDING_TYPE m_FieldingType;
		BOUNDARY_RUN_TYPE m_BoundaryRunType;
		#endregion

		public CFieldingAIData(Vector3 a_vecCollisionPoint, float a_fCollisionTime, int a_iFielderID, bool a_CanBallBeFielded, SortedList a_RunningFielders ,BOUNDARY_RUN_TYPE a_BoundaryRunType, bool a_IsCatch, bool a_IsBallComingInHand, float a_BallFielderDistance, bool a_IsCatchProbability, bool a_IsSkidField, bool a_IsJumpCatch, bool a_IsBallRested)
		{
			m_vecCollisionPoint	= a_vecCollisionPoint;
			m_fCollisionTime	= a_fCollisionTime;
			m_iFielderID		= a_iFielderID;
			m_CanBallBeFielded	= a_CanBallBeFielded;
			m_BoundaryRunType	= a_BoundaryRunType;
			// The boundary type is also exposed as two booleans; NONE leaves both false.
			if(m_BoundaryRunType == BOUNDARY_RUN_TYPE.SIX)
			{
				m_IsSix = true;
			}
			else if(m_BoundaryRunType == BOUNDARY_RUN_TYPE.FOUR)
			{
				m_IsFour = true;
			}
			// Stored by reference; RunningFielders and NearestFieldersList both return this same
			// list.
			m_RunningFielders			= a_RunningFielders;
			m_IsCatch					= a_IsCatch;
			m_IsBallComingInHand		= a_IsBallComingInHand;
			m_BallFielderDistance		= a_BallFielderDistance;
			m_IsCatchProbability		= a_IsCatchProbability;
			m_IsSkidField				= a_IsSkidField;
			m_IsJumpCatch 				= a_IsJumpCatch;
			m_IsBallRested				= a_IsBallRested;
		}

		#region Publics
		public Vector3 CollisionPoint
		{
			get{ return m_vecCollisionPoint;}
			set{ m_vecCollisionPoint = value;}
		}

		public bool CanBallBeFielded
		{
			get{ return m_CanBallBeFielded;}
		}
		
		public float CollisionTime
		{
			get{ return m_fCollisionTime;}
			set{ m_fCollisionTime = value;}
		}

		public int FielderID
		{
			get{ return m_iFielderID;}
		}

		public bool IsFour
		{
			get { return m_IsFour;}
		}

		public bool IsSix
		{
			get { return m_IsSix;}
		}

		public SortedList RunningFielders
		{
			get { return m_RunningFielders;}
		}

		public bool StraightInHand
		{
			get { return m_IsBallComingInHand;}
		}
		public bool ISBallCatched
		{
			get { return m_IsCatch;}
		}
		public bool IsGonnaCatchAfterProbability
		{
			get { return m_IsCatchProbability;}
		}

		public bool IsSkidField
		{
			get { return m_IsSkidField;}
		}

		public bool IsJumpCatch
		{
			get { return m_IsJumpCatch;}
		}
		public bool IsBallRested
		{
			get { return m_IsBallRested;}
		}
		public SortedList NearestFieldersList
		{
			get{return m_RunningFielders;}
		}

		#endregion


	}
}

/// <summary>
/// Plain record of a fielder animation: its name, catch and throw frame numbers with a vector for
/// each, and a distance.
/// </summary>
public class FielderAnimationsData
{
	public 	string 		m_animationName 	= string.Empty;
	public 	int 		m_CatchFrame;
	public 	int 		m_ThrowFrame;
	public 	Vector3		m_CatchFrameVector 	= Vector3.zero;
	public 	Vector3		m_ThrowFrameVector 	= Vector3.zero;
	public 	float 		m_Distance			= 0;
}
