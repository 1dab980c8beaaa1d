/*
 * Builds the two stumps objects as children of this handler at mirrored ends and runs a state
 * machine for the striker's end. Initialize must run first, since it creates the machine that
 * ChangeStrikerStateTo and ResetForNextBall use. SetupAvatar and DestroyAvatar then add and remove
 * the stumps, and the reset skips whichever stumps are absent.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Module of the two sets of stumps, and of the state of the striker's stumps.
/// </summary>
public class CStumpsModuleHandler : CBaseModuleHandler
{
	#region Constants
	/// <summary>
	/// The two ends lie on the z axis at +10.06 and -10.06, which puts them 20.12 apart and
	/// symmetric about the origin.
	/// </summary>
	public static readonly Vector3 STRIKER_STUMPS_POSITION = new Vector3(0f, 0f, 10.06f);
	public static readonly Vector3 NON_STRIKER_STUMPS_POSITION = new Vector3(0f, 0f, -10.06f);
	#endregion

	#region Fields & Properties
	private CGameplayFSM<CStumpsStrikerState.StateEvents, CStumpsStrikerState> m_StrikerStumpsFSM;
	private CStumps m_StrikerStumps;
	private CStumps m_NonStrikerStumps;

	public CStumps StrikerStumps
	{
		get { return m_StrikerStumps; }
	}

	public CStumps NonStrikerStumps
	{
		get { return m_NonStrikerStumps; }
	}
	#endregion

	#region Unit Implimentation
	public override void Initialize()
	{
		base.Initialize();
		ModuleHandlerType = EModuleHandler.StumpsModule;
		m_StrikerStumpsFSM = new CGameplayFSM<CStumpsStrikerState.StateEvents, CStumpsStrikerState>("StrikerStumpsFSM");
		// One CStumpsStrikerState is made for each enum value and given this handler, so a value
		// added to the enum gets its own state with no change here.
		foreach (CStumpsStrikerState.StateEvents _event in System.Enum.GetValues(typeof(CStumpsStrikerState.StateEvents)))
		{
			m_StrikerStumpsFSM.AddTransition(new CStumpsStrikerState(this), _event);
		}
	}

	public override IEnumerator SetupAvatar()
	{
		// Only the striker stumps are checked because both sets are created together; a second
		// call creates nothing.
		if (m_StrikerStumps == null)
		{
			m_StrikerStumps = CreateStumps("StrikerStumps", STRIKER_STUMPS_POSITION, true);
			m_NonStrikerStumps = CreateStumps("NonStrikerStumps", NON_STRIKER_STUMPS_POSITION, false);
		}
		yield return null;
	}

	public override IEnumerator SetupAvatarForNets()
	{
		return SetupAvatar();
	}

	public override void DestroyAvatar()
	{
		if (m_StrikerStumps != null)
		{
			Destroy(m_StrikerStumps.gameObject);
		}
		if (m_NonStrikerStumps != null)
		{
			Destroy(m_NonStrikerStumps.gameObject);
		}
		// Destroy takes effect at the end of the frame, but clearing the fields now lets a later
		// SetupAvatar build new stumps.
		m_StrikerStumps = null;
		m_NonStrikerStumps = null;
	}

	private CStumps CreateStumps(string a_strName, Vector3 a_vecPosition, bool a_bStrikerEnd)
	{
		GameObject _object = new GameObject(a_strName);
		_object.transform.parent = transform;
		_object.transform.position = a_vecPosition;
		CStumps _stumps = _object.AddComponent<CStumps>();
		_stumps.IsStrikerEnd = a_bStrikerEnd;
		return _stumps;
	}
	#endregion

	#region States
	public void ChangeStrikerStateTo(CStumpsStrikerState.StateEvents a_StateEvent)
	{
		m_StrikerStumpsFSM.TransitionTo(a_StateEvent);
	}

	/// <summary>The bails go back on at both ends.</summary>
	public void ResetForNextBall()
	{
		ChangeStrikerStateTo(CStumpsStrikerState.StateEvents.StrikerStumpsIdleState);
		if (m_StrikerStumps != null)
		{
			m_StrikerStumps.ResetStumps();
		}
		if (m_NonStrikerStumps != null)
		{
			m_NonStrikerStumps.ResetStumps();
		}
	}

	public void CleanUp()
	{
		ResetForNextBall();
	}
	#endregion
}
