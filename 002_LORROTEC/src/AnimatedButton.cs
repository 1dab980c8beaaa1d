/*
 * Gives an NGUI button a squash-and-bounce press animation and delays its click until the bounce
 * ends. A press shrinks the button to 95% over halfTime. When the shrink is done and the button
 * has been released or clicked, it grows to 110% and then returns to 100%, each step over
 * quaterTime. The last tween's callback sends the real click through UIButton. A global flag in
 * CGameSettings blocks new presses while any animation runs, and a release that falls outside the
 * animation path schedules ResetButton with Invoke.
 */
using UnityEngine;

public class AnimatedButton : UIButton 
{
	private float m_ScaleDownFactor = 0.95f;
	private float m_ScaleUpFactor = 1.1f;
	private float m_ScaleNormalFactor = 1.0f;
	
	public static string lastButtonClicked;
	
	/// <summary>
	/// halfTime = 0.1 s for the shrink, and quaterTime = 0.1 / 1.5 ≈ 0.067 s for each half of the
	/// bounce, so a full press takes about 0.23 s.
	/// </summary>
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
	
	static AnimatedButton buttonInUse = null;
	
	private bool isSomeThingWentWrong;
	
	void Awake()
	{		
	}
	
	void Start () 
	{		
	}
	
	void Initialise()
	{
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
		
		// Snaps back to unit scale, dropping whatever scale an unfinished tween left behind.
		gameObject.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Called by name through Invoke in OnPress, so renaming this method breaks the reset without a
	/// compile error.
	/// </summary>
	void ResetButton()
	{
		DebugUtils.Log("111 Return in ResetButton()", 0, DebugCategory.ALL);
		
		DebugUtils.Log("222Return in ResetButton()", 0, DebugCategory.ALL);
		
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
			DebugUtils.Log("111 Return in ON PRESS()", 0, DebugCategory.ALL);
			return;
		}
		
		// A press starts an animation only when none is running on this button and no other
		// animated button holds the shared flag.
		if(isPressed && !startAnimation) 
		{
			if(CGameSettings.m_CurrentButtonInUse)
			{
			DebugUtils.Log("111 Return in ON PRESS()", 0, DebugCategory.ALL);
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
			// A release after the shrink has finished, with no click seen yet, starts the bounce
			// from here.
			StartScaleUpAnimation();
		}
		else 
		if (startAnimation && gameObject.activeInHierarchy)
		{
			// Once the shrink has had its time, as the other animated buttons wait.
			Invoke ("ResetButton", totalAnimationTime + 0.2f);
		}
		else
		{
		}
	}
	
	protected override void OnClick()
	{
		if(buttonInUse != null && buttonInUse != this) 
		{
			DebugUtils.Log("111 Return in ON Click()", 0, DebugCategory.ALL);
			return;
		}
		
		if(!allAnimtionDone) 
		{
			// Holds back the UIButton click; it is sent later from ScaleUpAnimationCompleted.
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
			// The target scale is absolute (0.95 on every axis), not relative to the current
			// scale.
			TweenScale t_TweenScale = TweenScale.Begin(gameObject, halfTime, new Vector3(m_ScaleDownFactor, m_ScaleDownFactor, m_ScaleDownFactor));
			EventDelegate.Add(t_TweenScale.onFinished, ScaleDownAnimationCompleted, true);	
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
			// Overshoots to 1.1 before ScaleUpIntermediateAnimationCompleted settles the button
			// back to 1.0.
			TweenScale t_TweenScale = TweenScale.Begin(gameObject, quaterTime, new Vector3( m_ScaleUpFactor, m_ScaleUpFactor, m_ScaleUpFactor));
			EventDelegate.Add(t_TweenScale.onFinished, ScaleUpIntermediateAnimationCompleted, true);	
	}
	
	void ScaleUpIntermediateAnimationCompleted()
	{
			TweenScale t_TweenScale = TweenScale.Begin(gameObject, quaterTime, new Vector3( m_ScaleNormalFactor, m_ScaleNormalFactor, m_ScaleNormalFactor));
			EventDelegate.Add(t_TweenScale.onFinished, ScaleUpAnimationCompleted, true);	
	}
	
	void ScaleUpAnimationCompleted()
	{
		scaleUpAnimationDone = true;
		allAnimtionDone = true;
		
		startAnimation = false;
		upClickComeBeforeAnimationDone = false;
		OnClick();
		
		// When the pointer has been dragged off, the bounce still plays but no click is sent.
		if(dragInsideButton) 
		{
			buttonInUse = null;
			CGameSettings.m_CurrentButtonInUse = false;
			base.OnClick();
		}
	}

}
