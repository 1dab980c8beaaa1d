/*
 * Gives an NGUI "next" button a press animation that nudges it right, back left, and then to its
 * stored rest position before the click is passed on. The steps are chained by timed Invoke calls
 * of halfTime each, not by tween callbacks. The click is held in OnClick and sent from
 * ScaleUpAnimationCompleted. CGameSettings.m_CurrentButtonInUse is shared with the other animated
 * buttons and stops overlapping presses. StopAllCoroutines at the end cancels a reset that an
 * earlier release queued.
 */
using UnityEngine;
using System.Collections;

public class AnimatedNextButton : UIButton 
{
	private float m_MoveLeftFactor = 10f;
	private float m_MoveRightFactor = 10.0f;
	
	public static string lastButtonClicked;
	private Vector3 m_NormalPoitions;
	
	private float totalAnimationTime = 0.2f;
	private float halfTime;
	private float quaterTime;
	
	private bool startAnimation;
	private bool startScaleDnAnimation;
	private bool startScaleUpAnimation;
	private bool scaleDnAnimationDone;
	private bool scaleUpAnimationDone;	
	private bool allAnimtionDone;
	private bool upClickComeBeforeAnimationDone;
	
	private bool dragInsideButton = true;
	
	static AnimatedNextButton buttonInUse = null;
	
	private bool isSomeThingWentWrong;
	
	void Awake()
	{		
	}
	
	void Start () 
	{		
	}
	
	void Initialise()
	{
		// Taken before any tween moves the button; OnPress calls this only while startAnimation is
		// false.
		m_NormalPoitions = transform.localPosition;
		DebugUtils.Log ("m_NormalPoitions :: " +m_NormalPoitions.x + " :: " + m_NormalPoitions.y + " :: " + m_NormalPoitions.z, 0, DebugCategory.ALL);
		halfTime = totalAnimationTime / 2.0f;
		quaterTime = halfTime / 1.5f;
		
		startAnimation = false;
		startScaleDnAnimation = false;
		startScaleUpAnimation = false;
		scaleDnAnimationDone = false;
		scaleUpAnimationDone = false;
		allAnimtionDone = false;
		upClickComeBeforeAnimationDone = false;
		dragInsideButton = true;
		isSomeThingWentWrong = false;
		
		gameObject.transform.localPosition = m_NormalPoitions;
	}
	
	IEnumerator ResetButton()
	{
		// Waits 0.4 s with the default timing before restoring the rest position and state.
		yield return new WaitForSeconds(totalAnimationTime + 0.2f);

		// Back to the place the press started from, which Initialise keeps as the normal position.
		gameObject.transform.localPosition = m_NormalPoitions;
		Initialise();
		
		CGameSettings.m_CurrentButtonInUse = false;
	}
	
	protected override void OnDragOver()
	{
		dragInsideButton = true;
	}
	
	protected override void OnDragOut()
	{
		dragInsideButton = false;
		CGameSettings.m_CurrentButtonInUse = false;
	}

	
	protected override void OnPress(bool isPressed)
	{
		if(buttonInUse != null && buttonInUse != this) 
		{
			return;
		}
		
		if(isPressed && !startAnimation && !CGameSettings.m_CurrentButtonInUse) 
		{
			if(CGameSettings.m_CurrentButtonInUse)
			{
				return;
			}
			
			Initialise();
			startAnimation = true;
			startScaleDnAnimation = true;
			
			StartScaleDownAnimation();
			
			CGameSettings.m_CurrentButtonInUse = true;
		}
		else if(startAnimation && scaleDnAnimationDone && !upClickComeBeforeAnimationDone) 	
		{
			StartScaleUpAnimation();
		}
		else if (startAnimation && gameObject.activeInHierarchy)
		{
			// Checked because Unity cannot start a coroutine on an inactive object.
			StartCoroutine (ResetButton ());
		}
		else
		{
		}
	}
	
	protected override void OnClick()
	{
		if(buttonInUse != null && buttonInUse != this) 
		{
			return;
		}
		
		if(!allAnimtionDone) 
		{
			// The click is held back and sent from ScaleUpAnimationCompleted once the nudge has
			// finished.
			upClickComeBeforeAnimationDone = true;
		}
		else 
		{
			return;
		}
	}
	
	//Finish Tweening Animation stage
	void StartScaleDownAnimation()
	{
			// Moves right by m_MoveRightFactor, e.g. x 100 becomes 110, over halfTime.
			Vector3 t_NewPos = new Vector3 (transform.localPosition.x + m_MoveRightFactor, transform.localPosition.y,transform.localPosition.z);
			TweenPosition.Begin(gameObject, halfTime, t_NewPos);
			// Completion is timed to the tween length instead of the tween's onFinished event; the
			// method name string must match exactly.
			Invoke("ScaleDownAnimationCompleted",halfTime);
	}
	
	void ScaleDownAnimationCompleted()
	{
		scaleDnAnimationDone = true;
		
		if(upClickComeBeforeAnimationDone) 
		{
			StartScaleUpAnimation();
		}
	}	

    void StartScaleUpAnimation()
	{
			// Moves left by m_MoveLeftFactor from wherever the button is now, e.g. 110 back to
			// 100.
			Vector3 t_NewPos = new Vector3 (transform.localPosition.x - m_MoveLeftFactor, transform.localPosition.y,transform.localPosition.z);
			TweenPosition.Begin(gameObject, halfTime, t_NewPos);
			Invoke("ScaleUpIntermediateAnimationCompleted",halfTime);
	}
	
	void ScaleUpIntermediateAnimationCompleted()
	{
			// Ends on the stored rest position, so any drift from the two offsets is removed.
			TweenPosition.Begin(gameObject, halfTime, m_NormalPoitions);
			Invoke("ScaleUpAnimationCompleted",halfTime);
	}
	
	void ScaleUpAnimationCompleted()
	{
		scaleUpAnimationDone = true;
		allAnimtionDone = true;
		
		startAnimation = false;
		upClickComeBeforeAnimationDone = false;
		OnClick();
		
		if(dragInsideButton) 
		{
			// Cancels a ResetButton coroutine queued by an earlier release, so it does not run
			// Initialise again after the click.
			StopAllCoroutines();
			buttonInUse = null;
			CGameSettings.m_CurrentButtonInUse = false;
			base.OnClick();
		}
	}

}
