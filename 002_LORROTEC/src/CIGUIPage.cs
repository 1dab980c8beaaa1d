/*
 * Base page that runs the overridable Initialise hook from OnStart, after the base class's start
 * work; its other frame and stop hooks only pass through to the base class.
 */
using UnityEngine;

public class CIGUIPage : CObjectBehaviour
{
	#region methods
    /// <summary>
    /// Returns true unless a subclass overrides it.
    /// </summary>
    public virtual bool IsValid()
    {
        return true;
    } 
    
	protected override void OnStart ()
	{
		base.OnStart ();
        Initialise();
		
	}
	
	public virtual void Initialise()
	{
	}
	
	protected override void OnStop ()
	{
		base.OnStop ();
	}
	
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
	}
	
	protected override void OnLateGameUpdate (float a_fDeltaTime)
	{
		base.OnLateGameUpdate (a_fDeltaTime);
	}
	
	protected override void OnFixGameUpdate (float a_fDeltaTime)
	{
		base.OnFixGameUpdate (a_fDeltaTime);
	}
	
	public virtual void Display()
	{
		
	}
	
	
	#endregion
}
