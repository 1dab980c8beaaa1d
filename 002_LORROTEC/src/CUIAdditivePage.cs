/*
 * Page that runs its Initialize hook from Unity's Start callback.
 */
using UnityEngine;

public class CUIAdditivePage : CIGUIPage
{

	#region unity scene methods

	void Start()
	{
		Initialize();	
	}
	
	#endregion
	
	public virtual void Initialize()
	{
		
	}
}
