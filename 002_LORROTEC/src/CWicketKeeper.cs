/*
 * Controls a cricket wicket keeper: it places the keeper behind the stumps according to bowler
 * type and batter handedness, turns animation requests into Animator parameters, and reacts to
 * animation events that take the ball, finish stumpings and trigger resets. On start,
 * CWicketKeeper resolves its Animator, instantiates its own copy of the fielder animator
 * controller and reads the shared hash IDs. PlayAnimation clears every bool flag through
 * ResetAllAnimations and then raises the one flag for the request. Event handlers act only on
 * their first call until ResetCounters re-arms them. CWicketKeeperFSM collects states in a static
 * list, wires them in Init, switches between them by event and forwards the game update calls to
 * the current state.
 */
using LORROTEC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeper character built on CFielder; the hash IDs and the controller copy set up in OnStart must
/// exist before PlayAnimation or ResetAllAnimations run, because both read m_Hash.
/// </summary>
public class CWicketKeeper : CFielder
{
    /// <summary>
    /// Copy of the controller made in CreateControllerAndAvatar and owned by this keeper;
    /// DetroyAnimationControllers destroys it.
    /// </summary>
    private RuntimeAnimatorController m_RunTimeAnimController;

    /// <summary>
    /// Shared hash IDs taken from CGameFSM; this stays null until OnStart has run, and every
    /// animator parameter call in this class depends on it.
    /// </summary>
    private CHashId m_Hash;

    /// <summary>
    /// Cached transform set in OnStart; SetDefaultPosition does nothing while it is still null.
    /// </summary>
    private Transform m_Transform;

    #region Weights
    /// <summary>
    /// Blend tree weight for catches: the stand-alert case sets it to 1 for the spinner position
    /// and to 0 otherwise, and every catch case and ResetAllAnimations send its current value.
    /// </summary>
    public float m_ShotAnimationWeight;
    /// <summary>
    /// Set to 0.98 for a front-left hit or to 0 otherwise in the stumping-alert case, then sent to
    /// the animator.
    /// </summary>
    public float m_WicketkeeperWaitingForThrowWeight;
    /// <summary>
    /// Sent as the movement blend weight only in the moving case; this class never changes it.
    /// </summary>
    public float m_MovementWeight;
    /// <summary>
    /// Applied at the start of every PlayAnimation call. Cases that set no speed of their own
    /// (catches, stump, appeal and run-out alerts) keep it, while the others override it with 1 or
    /// the settings speed.
    /// </summary>
    public float m_AnimationTargetSpeed;
    #endregion
    [SerializeField]
    private Transform m_HandTransform;

    public Transform HandTransform
    {
        get { return m_HandTransform; }
    }
    #region Positions
    /// <summary>
    /// Positions for a right-handed batter; SetDefaultPosition negates x for a left-handed one, so
    /// -0.69 becomes 0.69. Fast bowlers use the largest z and spinners the smallest.
    /// </summary>
    private Vector3 m_FastBowlerPos = new Vector3(-0.69f, 0f, 19f);
    private Vector3 m_MediumBowlerPos = new Vector3(-0.69f, 0f, 17f);
    private Vector3 m_SpinnerBowlerPos = new Vector3(-0.69f, 0f, 11f);

    public CWicketKeeperAnimationData m_RunoutCatchAnimation;
    /// <summary>
    /// Set by SetDefaultPosition from the bowler type; the stand-alert case reads it to choose a
    /// blend weight of 1 or 0.
    /// </summary>
    private bool m_SpinnerPosition;

    #endregion


    /// <summary>
    /// Initialization called when the fielder starts.
    /// </summary>
    protected override void OnStart()
    {
        // The base start runs first, and only after it are the transform and Animator resolved
        // here.
        base.OnStart();

        m_Transform = transform;

        // An Animator that is already assigned is kept; otherwise the one on this GameObject is
        // fetched.
        if (Animator == null)
        {
            Animator = GetComponent<Animator>();
        }
        CreateControllerAndAvatar();
    }

    /// <summary>
    /// Loading The AnimationController And Avatar.
    /// </summary>
    private void CreateControllerAndAvatar()
    {
        // FindGameObjectWithTag returns null when no object carries the tag, so a scene without an
        // AvatarController object fails here with a null reference.
        this.AvatarController = GameObject.FindGameObjectWithTag("AvatarController").GetComponent<CAvatarController>();
        // Resources.Load returns null when the asset path is missing, and Instantiate then throws,
        // so the controller must sit at this path under a Resources folder.
        m_RunTimeAnimController = (RuntimeAnimatorController)Instantiate(Resources.Load("AnimationController/FielderAnimationController"));
        this.m_Hash = CGameFSM.Instance.AnimationHashIDs;
        SetRuntimeAnimator(m_RunTimeAnimController);
    }
    /// <summary>
    /// Play Animation Send Method.
    /// </summary>
    /// <param name="a_Anim"></param>
    public void PlayAnimation(CAnimationEnums.WicketKeeperAnimation a_Anim)
    {
        // Every flag is cleared first so that only the requested flag stays raised. For example, a
        // catch flag from the last ball is false again before relax idle is set.
        ResetAllAnimations();
        SetAnimatorSpeed(m_AnimationTargetSpeed);

        switch (a_Anim)
        {
            // Jumps straight to the start state. The keeper is moved back to its default position
            // unless the throw setting is a direct hit at the striker end.
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_idle:
                {
                    PlayAnimationInAnimator(m_Hash.WK_StateStart);
                    if(CGameSettings.m_eThrowAt != CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit)
                    {
                        SetDefaultPosition();
                    }
                    SetAnimatorSpeed(1f);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_stand_alert:
                {
                    // A spinner position gives a weight of 1 and a pace position gives 0; the
                    // chosen value is stored so that later catch cases send the same weight.
                    if (m_SpinnerPosition)
                    {
                        m_ShotAnimationWeight = 1f;
                    }
                    else
                    {
                        m_ShotAnimationWeight = 0f;
                    }
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_bIdle, true);
                    SetAnimatorSpeed(1f);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_catch_right_and_stump:
                {
                    // The settings speed is used only when it is above 1, so 1.5 plays at 1.5
                    // while 0.8 plays at 1; this matches SetSpeed.
                    if (CGameSettings.m_WicketkeeperAnimationTargetSpeed > 1f)
                    {
                        SetAnimatorSpeed(CGameSettings.m_WicketkeeperAnimationTargetSpeed);
                    }
                    else
                    {
                        SetAnimatorSpeed(1f);
                    }
                    SetAnimatorParameter(m_Hash.WK_bStandAlert, true);
                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_run:
                {
                    // Run is played by state hash through PlayAnimationInAnimator rather than
                    // through a bool flag.
                    PlayAnimationInAnimator(m_Hash.WK_bRun);
                    SetAnimatorSpeed(1f);
                } break;

            // Each of the twelve catch cases (H11 to H32, spinner and pacer) sends the current
            // shot weight and then raises its own flag, so m_ShotAnimationWeight must already be
            // set by the stand-alert case.
            case CAnimationEnums.WicketKeeperAnimation.H11_Wicketkeeper_Spinner_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H11_Wicketkeeper_Spinner_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H12_Wicketkeeper_Spinner_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H12_Wicketkeeper_Spinner_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H21_Wicketkeeper_Spinner_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H21_Wicketkeeper_Spinner_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H22_Wicketkeeper_Spinner_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H22_Wicketkeeper_Spinner_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H31_Wicketkeeper_Spinner_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H31_Wicketkeeper_Spinner_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H32_Wicketkeeper_Spinner_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H32_Wicketkeeper_Spinner_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H11_Wicketkeeper_Pacer_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H11_Wicketkeeper_Pacer_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H12_Wicketkeeper_Pacer_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H12_Wicketkeeper_Pacer_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H21_Wicketkeeper_Pacer_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H21_Wicketkeeper_Pacer_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H22_Wicketkeeper_Pacer_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H22_Wicketkeeper_Pacer_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H31_Wicketkeeper_Pacer_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H31_Wicketkeeper_Pacer_Catch, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.H32_Wicketkeeper_Pacer_Catch:
                {
                    SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                    SetAnimatorParameter(m_Hash.WK_H32_Wicketkeeper_Pacer_Catch, true);

                } break;
            // These six stump requests set no flag. After the reset above, the animator gets all
            // flags false and the target speed.
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_a2_spinner_stump:

            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b2_spinner_stump:

            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_c2_spinner_stump:

            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_a2_pacer_stump:

            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b2_pacer_stump:

            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_c2_pacer_stump:

                {

                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_appeal:
                {
                    
                    SetAnimatorParameter(m_Hash.WK_Appeal, true);
                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_taking_position_for_stumping_alert_front_backleft_left:
                {
                    // A front-left hit uses a weight of 0.98; any other hit area uses 0.
                    if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.FrontLeftArea)
                    {
                        m_WicketkeeperWaitingForThrowWeight = 0.98f;
                        SetAnimatorParameter(m_Hash.WK_WaitingForThrowWeight, m_WicketkeeperWaitingForThrowWeight);
                    }
                    else
                    {
                        //. If ball Hit in Behind and Runout is possible on same side.
                        m_WicketkeeperWaitingForThrowWeight = 0f;
                        SetAnimatorParameter(m_Hash.WK_WaitingForThrowWeight, m_WicketkeeperWaitingForThrowWeight);
                    }
                    // This case raises the WK_Runout_alert_backright_left flag after sending the
                    // waiting weight.
                    SetAnimatorParameter(m_Hash.WK_Runout_alert_backright_left, true);
                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_taking_position_for_stumping_alert_backright_right:
                {
                    
                    // This case raises the WK_Runout_alert_front_backleft_right flag and sends no
                    // waiting weight.
                    SetAnimatorParameter(m_Hash.WK_Runout_alert_front_backleft_right, true);
                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_backleftside:
                {
                    // Each of the four stumping cases uses SetSpeed, so it plays at the settings
                    // speed when that is above 1 and at 1 otherwise.
                    SetSpeed();
                    SetAnimatorParameter(m_Hash.WK_Stumping_back_left, true);
                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_backrightside:
                {
                    SetSpeed();
                    SetAnimatorParameter(m_Hash.WK_Stumping_back_right, true);
                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_frontside_n_rightside:
                {
                    SetSpeed();
                    SetAnimatorParameter(m_Hash.WK_Stumping_front_right, true);
                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_leftside:
                {
                    SetSpeed();
                    SetAnimatorParameter(m_Hash.WK_Stumping_left, true);
                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_relax_idle:
                {
                    SetAnimatorSpeed(1f);
                    SetAnimatorParameter(m_Hash.WK_RelaxIdle, true);
                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_celebration:
                {
                    
                    SetAnimatorSpeed(1f);
                    SetAnimatorParameter(m_Hash.WK_Celebration, true);

                } break;
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_moving:
                {
                    
                    SetAnimatorSpeed(1f);
                    // The movement weight is sent before the flag, so the blend tree has its value
                    // when the moving state starts.
                    SetAnimatorParameter(m_Hash.WK_BlendTreeMovementWeight, m_MovementWeight);
                    SetAnimatorParameter(m_Hash.WK_Moving, true);

                } break;

        }
    }

    /// <summary>
    /// Never slows the animator below 1. A settings speed of 2 gives 2, and a speed of 0.5 or 1
    /// gives 1.
    /// </summary>
    private void SetSpeed()
    {
        if (CGameSettings.m_WicketkeeperAnimationTargetSpeed > 1f)
        {
            SetAnimatorSpeed(CGameSettings.m_WicketkeeperAnimationTargetSpeed);
        }
        else
        {
            SetAnimatorSpeed(1f);
        }
    }
    /// <summary>
    /// Same two steps as each catch case in PlayAnimation: the shot weight is sent first and then
    /// the given flag.
    /// </summary>
    private void SetWicketkeeperAnimation(int a_AnimationHash)
    {
        SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
        SetAnimatorParameter(a_AnimationHash, true);
        
    }


    /// <summary>
    /// The keeper is placed for the current bowler, then the tutorial override is applied, then x
    /// is mirrored for a left-handed striker, and finally the keeper is turned to face the origin.
    /// </summary>
    public void SetDefaultPosition()
    {
        if (m_Transform != null)
        {
            // With no bowler, the bowler-type step is skipped and the current position carries on
            // into the later steps.
            if (CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler != null)
            {
                // A bowler type that is not listed leaves both the position and m_SpinnerPosition
                // unchanged.
                switch (CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.PlayerBowlerType)
                {
                    case CIGModelPlayer.EBowlerType.Fast_RH:
                    case CIGModelPlayer.EBowlerType.Fast_LH:
                        m_SpinnerPosition = false;
                        m_Transform.position = m_FastBowlerPos;
                        break;
                    case CIGModelPlayer.EBowlerType.Medium_RH:
                    case CIGModelPlayer.EBowlerType.Medium_LH:
                        m_SpinnerPosition = false;
                        m_Transform.position = m_MediumBowlerPos;
                        break;
                    case CIGModelPlayer.EBowlerType.LegSpin_RH:
                    case CIGModelPlayer.EBowlerType.LegSpin_LH:
                    case CIGModelPlayer.EBowlerType.OffSpin_RH:
                    case CIGModelPlayer.EBowlerType.OffSpin_LH:
                        m_SpinnerPosition = true;
                        m_Transform.position = m_SpinnerBowlerPos;
                        break;
                }
            }
            // During the ball-bounce tutorial step the medium position is forced, even for a
            // spinner, and m_SpinnerPosition keeps the value set above.
            if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingBallBouncePosition, CFTUEManager.eFTUEStateStatus.Executing))
            {
                m_Transform.position = m_MediumBowlerPos;
            }
            Vector3 position = m_Transform.position;
            // Only x is negated for a left-handed striker, so the keeper moves to the other side
            // at the same depth.
            if (CGameFSM.Instance.GetStriker().IGPlayer.PlayerModelDetail.m_eBattingHand == CPlayerModel.EPlayerHandness.Left)
            {
                position = new Vector3(-1f * position.x, position.y, position.z);
            }
            m_Transform.position = position;
            // The rotation is computed after the final position, so the keeper faces Vector3.zero
            // from its new spot.
            m_Transform.rotation = CUtilities.GetRotationForLookAt(Vector3.zero, m_Transform);
        }
    }
    /// <summary>
    /// Resets all animations.
    /// </summary>
    private void ResetAllAnimations()
    {
        // All flags below are written false so that a later PlayAnimation starts from a clean set.
        bool _Reset = false;
        #region Movement
        SetAnimatorParameter(m_Hash.WK_bIdle, _Reset);
        SetAnimatorParameter(m_Hash.WK_bStandAlert, _Reset);
        SetAnimatorParameter(m_Hash.WK_bRunExit, _Reset);
        SetAnimatorParameter(m_Hash.WK_bCatchRightAndStump, _Reset);
        #endregion

        #region Catches
        // The blend weight is sent again with its current value rather than reset, so catch
        // blending keeps the last stand-alert choice.
        SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
        SetAnimatorParameter(m_Hash.WK_H11_Wicketkeeper_Pacer_Catch, _Reset);
        SetAnimatorParameter(m_Hash.WK_H12_Wicketkeeper_Pacer_Catch, _Reset);
        SetAnimatorParameter(m_Hash.WK_H21_Wicketkeeper_Pacer_Catch, _Reset);
        SetAnimatorParameter(m_Hash.WK_H22_Wicketkeeper_Pacer_Catch, _Reset);
        SetAnimatorParameter(m_Hash.WK_H31_Wicketkeeper_Pacer_Catch, _Reset);
        SetAnimatorParameter(m_Hash.WK_H32_Wicketkeeper_Pacer_Catch, _Reset);

        SetAnimatorParameter(m_Hash.WK_H11_Wicketkeeper_Spinner_Catch, _Reset);
        SetAnimatorParameter(m_Hash.WK_H12_Wicketkeeper_Spinner_Catch, _Reset);
        SetAnimatorParameter(m_Hash.WK_H21_Wicketkeeper_Spinner_Catch, _Reset);

        SetAnimatorParameter(m_Hash.WK_H22_Wicketkeeper_Spinner_Catch, _Reset);
        SetAnimatorParameter(m_Hash.WK_H31_Wicketkeeper_Spinner_Catch, _Reset);
        SetAnimatorParameter(m_Hash.WK_H32_Wicketkeeper_Spinner_Catch, _Reset);


        SetAnimatorParameter(m_Hash.WK_Appeal, _Reset);
        SetAnimatorParameter(m_Hash.WK_Runout_alert_backright_left, _Reset);
        SetAnimatorParameter(m_Hash.WK_Runout_alert_front_backleft_right, _Reset);
        SetAnimatorParameter(m_Hash.WK_Stumping_back_left, _Reset);
        SetAnimatorParameter(m_Hash.WK_Stumping_back_right, _Reset);
        SetAnimatorParameter(m_Hash.WK_Stumping_front_right, _Reset);
        SetAnimatorParameter(m_Hash.WK_Stumping_left, _Reset);
        SetAnimatorParameter(m_Hash.WK_RelaxIdle, _Reset);
        SetAnimatorParameter(m_Hash.WK_Celebration, _Reset);
        SetAnimatorParameter(m_Hash.WK_Moving, _Reset);
        #endregion
    }
    /// <summary>
    /// Counts catch events since the last ResetCounters; only the first event in that span acts.
    /// </summary>
    private int m_CatchBallCount = 0;
    /// <summary>
    /// Runs from an animation event. On its first call it hides the batting controls, then either
    /// leaves the ball alone during completed batting tutorial steps or hands the ball to the
    /// keeper.
    /// </summary>
    internal void AnimEventCatchTheBall()
    {
        m_CatchBallCount++;

        // Later calls return before anything else, including the speed reset at the end.
        if (m_CatchBallCount > 1)
            return;

        CUIPage _page = CGameFSM.Instance.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.BATTING_CONTROL_PAGE);
        if (_page != null)
            _page.HidePage();

        // Once any of the three batting tutorial steps is complete, the ball is left to go on and
        // only a log line is written.
        if ((CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete)) || (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete)) || (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete)))
        {
            DebugUtils.Log("Dont Catch the ball.let it hit..");
        }
        else
        {
            DebugUtils.Log("OnWicketKeeperMissTheBall + SendFieldersToIdleStateAfterMissBall");
            // The ball is handed to the keeper only while it is still in its bowled flight and the
            // wicket type is not HitWicket. For any other ball state this event changes no ball or
            // fielder state.
            if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallFSM.CurrentState.m_stateEvent == CBallState.StateEvents.BowlingProjectile && CGameSettings.WicketType != CGameSettings.EWicketType.HitWicket)
            {
                // When the keeper is set to miss, the game FSM handles the miss; otherwise the
                // ball moves to the in-hand state and the fielders are sent to idle.
                if (CGameSettings.m_bWicketkeeperMissTheBall)
                {
                    CGameFSM.Instance.OnWicketKeeperMissTheBall();
                }
                else
                {
                    CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.WicketKeeperInHandState);
                    CGameFSM.ModuleHandler.FieldingModuleHandler.SendFieldersToIdleStateAfterMissBall();
                }
            }
        }

        // Reached only on the first call, and it undoes any faster catch speed.
        SetAnimatorSpeed(1f);
    }
    /// <summary>
    /// Runs from an animation event. The ball is taken only while it is in the Throw state, and
    /// there is no counter guard, so every call can act.
    /// </summary>
    internal void AnimEventCatchTheThrow()
    {
        if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallFSM.CurrentState.m_stateEvent == CBallState.StateEvents.Throw)
        {
            CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.WicketKeeperInHandState);
        }

        SetAnimatorSpeed(1f);
    }
    /// <summary>
    /// Starts the x slide as a coroutine, so it runs over later frames and the caller returns at
    /// once.
    /// </summary>
    internal void MoveWicketKeeper(float a_BallTravelTime, float a_XPos)
    {
        StartCoroutine(SlideWicketkeeperXDirection(a_BallTravelTime, a_XPos));
    }
    /// <summary>
    /// Slides only the x coordinate from its current value to a_FinalX over a_BallTravelTime,
    /// keeping y and z as they are each frame. The step is Time.deltaTime per yielded frame, so
    /// the slide lasts the ball's travel time. If a_BallTravelTime is zero or negative, the loop
    /// never runs and the keeper does not move, so the division by it is never reached.
    /// </summary>
    private IEnumerator SlideWicketkeeperXDirection(float a_BallTravelTime, float a_FinalX)
    {
        float _timer = 0f;
        float _startX = transform.position.x;
        while (_timer < a_BallTravelTime)
        {
            float _pos = Mathf.Lerp(_startX, a_FinalX, _timer / a_BallTravelTime);
            transform.position = new Vector3(_pos, transform.position.y, transform.position.z);
            yield return 0;
            // The timer advances after the yield, so the first frame uses fraction 0 and the loop
            // can end before fraction 1. With a travel time of 0.5 and frames of 0.2, the
            // fractions are 0, 0.4 and 0.8.
            _timer += Time.deltaTime;
        }
    }
    /// <summary>
    /// Destroys the controller copy made in CreateControllerAndAvatar; playing animations after
    /// this would find no controller from this class.
    /// </summary>
    internal void DetroyAnimationControllers()
    {
        Destroy(m_RunTimeAnimController);
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    /// <summary>
    /// Counts stumping-completed events since ResetCounters, so only the first one acts.
    /// </summary>
    private int m_StumpingCompletedCount = 0;
    internal void AnimEventOnStumpingCompleted()
    {
        m_StumpingCompletedCount++;

        if (m_StumpingCompletedCount > 1)
            return;

        // Acts only when the ball hit neither the bat nor the body.
        if (!CGameSettings.m_bBallHit && !CGameSettings.m_bBallBodyHit)
        {

            // With the miss setting the game FSM handles the keeper run; otherwise the keeper
            // relaxes, the timing popup shows and the ball is reset.
            if (CGameSettings.m_bWicketkeeperMissTheBall)
            {
                CGameFSM.Instance.OnWicketkeeperRunState();
            }
            else
            {
                CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperRelaxIdleState);
                CGameModuleHandler.Instance.TriggerTimingPopup();
                if (CGameSettings.IsPlayerBatting)
                {
                    // Invoke finds the method by its name string, so renaming
                    // InvokeDelayResetThisBall would stop the delayed reset. While the player
                    // bats, the reset waits 3 seconds.
                    Invoke("InvokeDelayResetThisBall", 3f);
                }
                else
                {
                    DebugUtils.Log("----------------13", 8, DebugCategory.ALL);
                    // When the player is not batting, the game is flagged for reset at once rather
                    // than after the delay.
                    CGameModuleHandler.Instance.SetGameReadyForReset(false);
                }
            }
        }
    }
    /// <summary>
    /// Target of the delayed Invoke; it does the same reset call as the branch above.
    /// </summary>
    private void InvokeDelayResetThisBall()
    {
        DebugUtils.Log("----------------13", 8, DebugCategory.ALL);
        CGameModuleHandler.Instance.SetGameReadyForReset(false);
    }
    /// <summary>
    /// Runs from an animation event with no counter guard. It marks the keeper stumping and moves
    /// the striker stumps to the direct-hit state.
    /// </summary>
    internal void AnimEventOnRunoutStumpingCompleted()
    {
        CGameSettings.m_bOnWKStumped = true;
        CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.ChangeStrikerStateTo(CStumpsStrikerState.StateEvents.StrikerDirectHitState);
    }

    /// <summary>
    /// Must run before each delivery, or the catch and stumping events stay blocked after their
    /// first call.
    /// </summary>
    internal void ResetCounters()
    {
        m_CatchBallCount = 0;
        m_StumpingCompletedCount = 0;
    }
}

/// <summary>
/// Plain holder for a keeper animation, its frame numbers and a catch position.
/// </summary>
public class CWicketKeeperAnimationData
{
    public CAnimationEnums.WicketKeeperAnimation m_Animation;

    //Rather than duration send the frame number
    public int m_iCatchFrameNumber;
    public int m_iThrowFrameNumber;
    public int m_iStumpFrameNumber;

    public Vector3 m_vCatchPosition;

}

/// <summary>
/// State machine for the keeper. States come from a static list, each is wired by Init, and update
/// calls go to the current state.
/// </summary>
public class CWicketKeeperFSM : CFSM
{
    private static CWicketKeeperFSM s_WicketKeeperFSM;

    /// <summary>
    /// Set in Awake; if more than one instance wakes, the last one to do so is the one held here.
    /// </summary>
    public static CWicketKeeperFSM Instance
    {
        get { return s_WicketKeeperFSM; }
        set { s_WicketKeeperFSM = value; }
    }

    /// <summary>
    /// Maps events to states for TransitionTo. It is created in Init, so AddTransition and
    /// TransitionTo throw before Init has run.
    /// </summary>
    private Dictionary<CWicketKeeperState.EStateEvents, CWicketKeeperState> m_DictWicketKeeperStates;
    /// <summary>
    /// Gets or sets the state of the current.
    /// </summary>
    /// <value>The state of the current.</value>
    private CWicketKeeperState m_currentState;
    public CWicketKeeperState CurrentState
    {
        get { return m_currentState; }
        set { m_currentState = value; }
    }

    /// <summary>
    /// Static, so it is shared by every FSM instance and kept across Init calls; AddState skips
    /// null entries and duplicate entries.
    /// </summary>
    private static List<CWicketKeeperState> m_listOfWicketKeeperStates;
    public static List<CWicketKeeperState> WicketKeeperStatesList
    {
        get
        {
            // Created on first access, so the property never returns null and the null checks in
            // AddState and SetupStates always pass.
            if (m_listOfWicketKeeperStates == null)
            {
                m_listOfWicketKeeperStates = new List<CWicketKeeperState>();
            }
            return m_listOfWicketKeeperStates;
        }
    }
    /// <summary>
    /// Sets the state of the previous.
    /// </summary>
    /// <value>The state of the previous.</value>
    public CWicketKeeperState m_previousState;

    /// <summary>
    /// A new state to the list of stated
    /// </summary>
    /// <param name="a_state"></param>
    public static void AddState(CWicketKeeperState a_state)
    {
        if (WicketKeeperStatesList != null && a_state != null && !WicketKeeperStatesList.Contains(a_state))
        {
            WicketKeeperStatesList.Add(a_state);
        }
    }

    /// <summary>
    /// Setups the states.
    /// </summary>
    private void SetupStates()
    {
        if (WicketKeeperStatesList != null)
        {
            foreach (CWicketKeeperState state in WicketKeeperStatesList)
            {
                if (state != null)
                {
                    // Each state is initialised with the event it already carries and is given
                    // this FSM.
                    InitialiseState(state, state.StateEvent);
                }
            }
        }
        else
        {
            DebugUtils.Log("CWicketKeeper FSM :: SetupStates()m_lstFieldingStates == null");
        }
    }

    /// <summary>
    /// Initialises the state and adds its transitions
    /// </summary>
    private void InitialiseState(CWicketKeeperState a_state, CWicketKeeperState.EStateEvents a_event)
    {
        a_state.Init(this, a_event);
    }

    /// <summary>
    /// Does nothing while the module handler has no keeper, so early state requests are dropped
    /// silently.
    /// </summary>
    internal void ChangeStateTo(CWicketKeeperState.EStateEvents a_stateEvent)
    {
        if (CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper != null)
        {
            TransitionTo(a_stateEvent);
        }
    }

    public virtual void TransitionTo(CWicketKeeperState.EStateEvents a_stateEvent)
    {
        CWicketKeeperState _state;
        // An unknown event is logged and the current state stays as it is.
        if (m_DictWicketKeeperStates.TryGetValue(a_stateEvent, out _state))
        {
            TransitionTo(_state);
        }
        else
        {
            DebugUtils.Log("No such state found: '" + a_stateEvent + "' in FSM: '" + this + "'");
        }
    }

    private void TransitionTo(CWicketKeeperState a_state)
    {
        LORROTEC.CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);
        // Asking for the state that is already current is a no-op, so OnExit and OnEnter are not
        // run again.
        if (m_currentState != null && m_currentState == a_state)
        {
            return;
        }

        if (m_currentState != null)
        {
            //backup the prevStates
            m_previousState = m_currentState;

            // The previous state is recorded before its OnExit runs, and the new state's OnEnter
            // follows after the switch.
            m_currentState.OnExit();
        }
        m_currentState = a_state;
        m_currentState.OnEnter();
    }

    public void AddTransition(CWicketKeeperState a_state, CWicketKeeperState.EStateEvents a_stateEvent)
    {
        LORROTEC.CUtility.NullAssert(m_DictWicketKeeperStates, "List of states is uninitialised for adding transition '" + a_stateEvent + "' for FSM: '" + name + "'");
        LORROTEC.CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");
        a_state.StateEvent = a_stateEvent;
        // Dictionary.Add throws on a duplicate key, so each event can be registered once per Init.
        m_DictWicketKeeperStates.Add(a_stateEvent, a_state);
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The base update runs first and the current state is updated after it; with no current state
    /// only the base runs.
    /// </summary>
    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
        if (m_currentState != null)
        {
            m_currentState.FixGameUpdate(a_fDeltaTime);
        }
    }
    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);

        if (m_currentState != null)
        {
            m_currentState.GameUpdate(a_fDeltaTime);
        }
    }
    public override void LateGameUpdate(float a_fDeltaTime)
    {
        base.LateGameUpdate(a_fDeltaTime);
        if (m_currentState != null)
        {
            m_currentState.LateGameUpdate(a_fDeltaTime);
        }
    }
    /// <summary>
    /// Initialises this instance.
    /// </summary>
    public override void Init()
    {
        base.Init();
        // Clearing the current state means the first transition after Init calls no OnExit. The
        // new dictionary drops every transition added before.
        m_currentState = null;
        m_previousState = null;

        m_DictWicketKeeperStates = new Dictionary<CWicketKeeperState.EStateEvents, CWicketKeeperState>();

        SetupStates();
    }
}
