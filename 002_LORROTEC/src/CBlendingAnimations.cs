/*
 * Plays two chosen fielder clips one after the other. Start fills three popup lists with the clip
 * names and the mode names, and sets each clip's wrap mode. OnPlayAnimation puts the object at the
 * origin and plays the first chosen clip. A coroutine then waits out that clip and moves to the
 * second clip with the chosen mode, using fade values typed into two input fields. Last, it pulls
 * the object toward a reference transform.
 */
using UnityEngine;
using System.Collections;

public class CBlendingAnimations :  MonoBehaviour
{
	public enum EAnimationType
	{
		CrossFade,
		Blend,
		CrossFadeQueued
	}	
    public enum EFielderAnimation
    {
        fielder_run,
        fielder_pick_1,
        fielder_pick_3,
        fielder_throw_0,
        fielder_throw_1,
        fielder_throw_3
    }
    float m_CrossFadeValue = 0;
    float m_FadeValue;
    public Transform m_RelativeTransform;
    public UIPopupList m_FirstAnimation;
	public UIPopupList m_SecondAnimation;
	public UIPopupList m_AnimationType;
    public UIInput m_InputCrossFadeValue; 
    public UIInput m_InputFadeValue; 
    void Start()
    {
        // Popup items are enum names, so the string comparisons in the coroutine match these
        // entries exactly.
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_run.ToString());
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_pick_1.ToString());
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_pick_3.ToString());
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_throw_0.ToString());
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_throw_1.ToString());
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_throw_3.ToString());


        m_SecondAnimation.items.Add(EFielderAnimation.fielder_run.ToString());
        m_SecondAnimation.items.Add(EFielderAnimation.fielder_pick_1.ToString());
        m_SecondAnimation.items.Add(EFielderAnimation.fielder_pick_3.ToString());
        m_SecondAnimation.items.Add(EFielderAnimation.fielder_throw_0.ToString());
        m_SecondAnimation.items.Add(EFielderAnimation.fielder_throw_1.ToString());
        m_SecondAnimation.items.Add(EFielderAnimation.fielder_throw_3.ToString());

        m_AnimationType.items.Add(EAnimationType.CrossFade.ToString());
        m_AnimationType.items.Add(EAnimationType.Blend.ToString());
        m_AnimationType.items.Add(EAnimationType.CrossFadeQueued.ToString());

        // The Animation component needs a clip named after each enum value, since every lookup
        // here is by that string; run loops while the rest play once.
        animation[EFielderAnimation.fielder_run.ToString()].wrapMode = WrapMode.Loop;
        animation[EFielderAnimation.fielder_pick_1.ToString()].wrapMode = WrapMode.Once;
        animation[EFielderAnimation.fielder_pick_3.ToString()].wrapMode = WrapMode.Once;
        animation[EFielderAnimation.fielder_throw_0.ToString()].wrapMode = WrapMode.Once; 
        animation[EFielderAnimation.fielder_throw_1.ToString()].wrapMode = WrapMode.Once; 
        animation[EFielderAnimation.fielder_throw_3.ToString()].wrapMode = WrapMode.Once; 
    }

    void OnPlayAnimation()
    {
        // Resetting to the origin means each run starts from the same place before the later pull
        // toward the reference.
        transform.position = Vector3.zero;
        PlayAnimation(m_FirstAnimation.value.ToString());
    }
    void PlayAnimation(string a_AnimName)
    {
        animation.Play(a_AnimName);
        // The wait is the length of the clip just played.
        StartCoroutine(PlaySecondAnimation(animation[a_AnimName].length));
    }
    IEnumerator PlaySecondAnimation(float a_Time)
    {
        yield return new WaitForSeconds(a_Time);
        // Any selection other than Blend or CrossFadeQueued, CrossFade included, falls through to
        // the plain cross-fade branch.
        if (m_AnimationType.value.ToString() == EAnimationType.Blend.ToString())
        {
            // Empty or non-numeric input reads as 0, and the second clip still plays.
            float.TryParse(m_InputCrossFadeValue.value.ToString(), out m_CrossFadeValue);
            float.TryParse(m_InputFadeValue.value.ToString(), out m_FadeValue);
            // Blend takes the cross-fade field as the target weight and the fade field as the fade
            // length.
            animation.Blend(m_SecondAnimation.value.ToString(), m_CrossFadeValue, m_FadeValue);
        }
		else if (m_AnimationType.value.ToString() == EAnimationType.CrossFadeQueued.ToString())
		{
			float.TryParse(m_InputCrossFadeValue.value.ToString(), out m_CrossFadeValue);
			// PlayNow starts the queued cross-fade at once instead of after the clips already
			// playing.
			animation.CrossFadeQueued(m_SecondAnimation.value.ToString(), m_CrossFadeValue, QueueMode.PlayNow);
		}
		else
		{
            float.TryParse(m_InputCrossFadeValue.value.ToString(), out m_CrossFadeValue);
            animation.CrossFade(m_SecondAnimation.value.ToString(), m_CrossFadeValue);
		}
        // The target keeps the object's current height and takes the reference transform's x and
        // z.
        Vector3 a_Vect = new Vector3(m_RelativeTransform.position.x, transform.position.y, m_RelativeTransform.position.z);
        // A lerp factor of 0.15 from the reference lands 85% of the way toward it: reference x 10
        // and current x 0 give 10 + 0.15 * (0 - 10) = 8.5.
        transform.position = Vector3.Lerp(a_Vect, transform.position, 0.15f);
    }
    void Print(string str)
    {
    }
}
