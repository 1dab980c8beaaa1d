/*
 * Simpler pop-up effect: the page grows from zero to full size, its two sprites spin after a
 * delay, and later the page shrinks back to zero. Both timers start when the grow tween ends, and
 * a button press restarts the run.
 */
using UnityEngine;

public class CZoomInOutAnimation : CUIPage 
{
	public delegate float Easer(float t);
	
	private const float MAX_ROTATION_LIMIT = 360f;
	public UISprite m_InnerSprite;
	public UISprite m_OuterSprite;
	public float m_ZoomInAnimationTime = 0.2f;
	public float m_ZoomOutAnimationTime = 0.2f;
	public float m_StartRotationTime = 0.2f;
	public float m_FinishAnimationTime = 4f;
	public bool m_RotateClockWise;
	public bool m_RotateMixed;
	public float m_Speed = 2f; 
	private float m_Rotation;
	private bool isScaleAnimationDone;
	private float roatateDegreePerSecond = 180;
	
	public override void Initialize ()
	{
		base.Initialize ();
		InitialiseZoomInAnimation ();
	}
	
	void OnButtonPressed()
	{
		InitialiseZoomInAnimation ();
	}
	
	void InitialiseZoomInAnimation()
	{
		// The timers still pending from an earlier press are dropped.
		CancelInvoke("InvokeTriggerScaleAnimationOver");
		CancelInvoke("InvokeFinishAnimation");
		m_Rotation = 0f;
		isScaleAnimationDone = false;
		gameObject.transform.localScale = new Vector3 (0,0,0);
		// With the defaults the page grows for 0.2 s, the spin starts 0.2 s after the grow ends,
		// and the 0.2 s shrink starts 4.2 s after it ends.
		TweenScale twScale = TweenScale.Begin(gameObject, m_ZoomInAnimationTime, new Vector3(1,1,1));
		EventDelegate.Add(twScale.onFinished, OnScaleInAnimationOver);
		
		m_InnerSprite.gameObject.transform.localRotation = Quaternion.identity;
		m_OuterSprite.gameObject.transform.localRotation = Quaternion.identity;
	}

	void InitialiseZoomOutAnimation()
	{
		TweenScale twScale = TweenScale.Begin(gameObject, m_ZoomOutAnimationTime, new Vector3(0f,0f,0f));
		// The grow handler is taken off the returned tween, so the end of the shrink does not
		// schedule the timers again.
		EventDelegate.Remove(twScale.onFinished,OnScaleInAnimationOver);
		EventDelegate.Add(twScale.onFinished, OnScaleOutAnimationOver);
	}
	
	public void OnScaleInAnimationOver()
	{
		// Both delays count from the end of the grow, so the spin lasts m_FinishAnimationTime,
		// which is 4 s by default.
		Invoke ("InvokeTriggerScaleAnimationOver", m_StartRotationTime);
		Invoke ("InvokeFinishAnimation", m_StartRotationTime + m_FinishAnimationTime);
	}
	
	public void OnScaleOutAnimationOver()
	{

	}
	
	public void InvokeTriggerScaleAnimationOver()
	{
		isScaleAnimationDone = true;
	}
	
	public void InvokeFinishAnimation()
	{
		InitialiseZoomOutAnimation ();
		// Clearing the flag stops the spin as the shrink starts; the angles are reset at the next
		// grow.
		isScaleAnimationDone = false;
	}
	
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
		UpdateAnimation ();
	}
	
	public void UpdateAnimation()
	{
		if (isScaleAnimationDone) {
						// This per-frame step uses Time.deltaTime, not the delta passed in: at
						// m_Speed 2 and 30 fps, 180 * 2 / 30 = 12 degrees.
						m_Rotation = roatateDegreePerSecond * m_Speed * Time.deltaTime;
			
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
			
						// Resets only when a single step exceeds 360 degrees; the turn already
						// applied is not undone.
						if (m_Rotation > MAX_ROTATION_LIMIT) {
								m_Rotation = 0;
						}
				}
		}
}
