/*
 * Pop-up effect for a page. The page grows from zero past full size, dips below it and settles at
 * full size. Its two sprites then spin for a while before the page shrinks away and can notify a
 * target by message. Each finish handler on the scale tween starts the next stage and removes
 * itself, and Invoke timers start the spin and the shrink. A button press restarts the whole run.
 */
using UnityEngine;

public class CZoomInBounceAnimation : CUIPage 
{
	private const float MAX_ROTATION_LIMIT = 360f;
	/// <summary>
	/// Receives the completion message; if it is still null when the message is sent, this object's
	/// own game object is used.
	/// </summary>
	public GameObject m_Target;
	public string m_functionName;
	public UISprite m_InnerSprite;
	public UISprite m_OuterSprite;
	public UILabel m_Lable;
	public UISprite GreenGlow;
	public UISprite RedGlow;
	public bool isToggleGlowRequired;
	public bool isRotationRequired = true;
	public bool m_RotateClockWise;
	public bool m_RotateMixed;
	public float m_ZoomInAnimationTime = 0.2f;
	public float m_ZoomOutAnimationTime = 0.2f;
	public float m_StartRotationTime = 0.2f;
	/// <summary>
	/// Added to m_StartRotationTime to give the delay between the end of the settle tween and the
	/// start of the shrink.
	/// </summary>
	public float m_FinishAnimationTime = 4f;
	public float MAX_SCALE = 1.2f;
	public float MIN_SCALE = 0.9f;
	public float m_Speed = 2f; 
	private float m_Rotation;
	/// <summary>
	/// Set by the first timer and cleared when the shrink starts; while it is true, UpdateAnimation
	/// spins the sprites.
	/// </summary>
	private bool isScaleAnimationDone;
	private float roatateDegreePerSecond = 180;
	private TweenScale twScale;
	public override void Initialize ()
	{
		base.Initialize ();
		InitialiseZoomInAnimation ();
	}

	public void SetTargetCallback(GameObject go, string a_functionName)
	{
		m_Target = go;
		m_functionName = a_functionName;
	}
	
	void OnButtonPressed()
	{
		InitialiseZoomInAnimation ();
	}
	
	void InitialiseZoomInAnimation()
	{
		// A run still pending from an earlier press is dropped: its timers and its stage handlers.
		CancelInvoke("InvokeTriggerScaleAnimationOver");
		CancelInvoke("InvokeFinishAnimation");
		m_Rotation = 0f;
		isScaleAnimationDone = false;
		gameObject.transform.localScale = new Vector3 (0,0,0);
		// With the defaults the page grows for 0.2 s to 1.2, dips for 0.1 s to 0.9, and settles
		// back to 1 over 0.1 s; the shrink starts 4.2 s after that and lasts 0.2 s.
		twScale = TweenScale.Begin(gameObject, m_ZoomInAnimationTime, new Vector3(MAX_SCALE,MAX_SCALE,MAX_SCALE));
		twScale.onFinished.Clear();

		EventDelegate.Add(twScale.onFinished, OnScaleInAnimationOver);
		
		m_InnerSprite.gameObject.transform.localRotation = Quaternion.identity;
		m_OuterSprite.gameObject.transform.localRotation = Quaternion.identity;
	}

	void InitialiseZoomOutAnimation()
	{
		twScale = TweenScale.Begin(gameObject, m_ZoomOutAnimationTime, new Vector3(0f,0f,0f));
		EventDelegate.Add(twScale.onFinished, OnFinalAnimationDone);
	}
	
	public void OnScaleInAnimationOver()
	{
		// Removed before the next stage starts, so a later finish of the tween does not call this
		// handler again.
		twScale.RemoveOnFinished(new EventDelegate (OnScaleInAnimationOver));
		OnScaleDown ();
	}

	public void OnScaleDown()
	{
		twScale = TweenScale.Begin(gameObject, 0.1f, new Vector3(MIN_SCALE,MIN_SCALE,MIN_SCALE));
		EventDelegate.Add(twScale.onFinished, OnScaleUp);
	}

	public void OnScaleUp()
	{
		twScale.RemoveOnFinished(new EventDelegate (OnScaleUp));
		twScale = TweenScale.Begin(gameObject, 0.1f, new Vector3(1f,1f,1f));
		EventDelegate.Add(twScale.onFinished, OnScaleFinish);
		// Counted from the start of the 0.1 s settle tween, so with the default 0.2 s delay the
		// spin begins 0.1 s after the page reaches scale 1.
		Invoke ("InvokeTriggerScaleAnimationOver", m_StartRotationTime);
	}

	public void OnScaleFinish()
	{
		twScale.RemoveOnFinished(new EventDelegate (OnScaleFinish));
		// Counted from the end of the settle tween: with the defaults the shrink starts 4.2 s
		// later, about 4.1 s into the spin.
		Invoke ("InvokeFinishAnimation", m_StartRotationTime + m_FinishAnimationTime);
	}
	
	public void InvokeTriggerScaleAnimationOver()
	{
		isScaleAnimationDone = true;
	}
	
	public void InvokeFinishAnimation()
	{
		InitialiseZoomOutAnimation ();
		// Stops the spin as the page shrinks; the sprite angles stay where they are until the next
		// zoom-in resets them.
		isScaleAnimationDone = false;
	}

	public void OnFinalAnimationDone()
	{
		twScale.RemoveOnFinished(new EventDelegate (OnFinalAnimationDone));
		if (string.IsNullOrEmpty(m_functionName))
			return;
		
		if(m_Target == null)
			m_Target = gameObject;
		// Sends the string AnimationDone as the argument; with DontRequireReceiver, a target that
		// lacks the method raises no error.
		m_Target.SendMessage(m_functionName, "AnimationDone", SendMessageOptions.DontRequireReceiver);
	}
	
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
		UpdateAnimation ();
	}
	
	public void UpdateAnimation()
	{
		if (isScaleAnimationDone && isRotationRequired) {
						// This is the step for one frame, not a running angle: at m_Speed 2 and 60
						// fps, 180 * 2 / 60 = 6 degrees per frame, or 360 per second.
						m_Rotation = roatateDegreePerSecond * m_Speed * Time.deltaTime;
			
						// Mixed mode turns the two sprites in opposite directions; otherwise both
						// turn negative about z when m_RotateClockWise is set, and positive when
						// it is not.
						if (m_RotateMixed) {
								m_InnerSprite.gameObject.transform.Rotate (new Vector3 (0, 0, m_Rotation));
								m_OuterSprite.gameObject.transform.Rotate (new Vector3 (0, 0, -m_Rotation));
						} else if (m_RotateClockWise) {
								m_InnerSprite.gameObject.transform.Rotate (new Vector3 (0, 0, -m_Rotation));
								m_OuterSprite.gameObject.transform.Rotate (new Vector3 (0, 0, -m_Rotation));
						} else {
								m_InnerSprite.gameObject.transform.Rotate (new Vector3 (0, 0, m_Rotation));
								m_OuterSprite.gameObject.transform.Rotate (new Vector3 (0, 0, m_Rotation));
						}
			
						// Because the value is per frame, this reset happens only when one step
						// exceeds 360 degrees, such as a frame longer than 1 s at m_Speed 2, and
						// by then that step has already been applied.
						if (m_Rotation > MAX_ROTATION_LIMIT) {
								m_Rotation = 0;
						}
				}
		}

	public void ToggleGlowIfRequired(int i)
	{
		// Index 0 shows the green glow and hides the red; any other value does the reverse, and
		// missing glows are skipped.
		if (isToggleGlowRequired) {
			if(i==0)
			{
				if (GreenGlow != null)
				{
					NGUITools.SetActive( GreenGlow.gameObject, true );
				}
				if (RedGlow != null)
				{
					NGUITools.SetActive( RedGlow.gameObject, false );
				}
			}
			else
			{
				if (GreenGlow != null)
				{
					NGUITools.SetActive( GreenGlow.gameObject, false);
				}
				if (RedGlow != null)
				{
					NGUITools.SetActive( RedGlow.gameObject, true );
				}
			}
		}
	}
}
