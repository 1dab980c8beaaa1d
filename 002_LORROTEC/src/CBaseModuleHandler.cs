/*
 * Registers each module handler with the CGameModuleHandler singleton when the component wakes,
 * and unregisters it when destroyed, so that singleton's list follows live handlers. The enum tags
 * a handler's kind, and subclasses override the avatar setup coroutines, which here only yield
 * null once.
 */
using UnityEngine;
using System.Collections;

public class CBaseModuleHandler : CObjectBehaviour
{
    #region EModuleHandler
    public enum EModuleHandler
    {
		None = 0,
        InGameModule,
        CameraModule,
        FieldingModule,
        WicketKeeperModule,
		UmpireModule,
		BatsmanModule,
		StumpsModule
    }
	#endregion

	private EModuleHandler m_eModuleHandler;

	#region public Properties

	public EModuleHandler ModuleHandlerType
	{
		get { return m_eModuleHandler; }
		set{m_eModuleHandler = value;}
	}

	#endregion public Properties

	#region Unit Implimentation

	protected override void OnStart ()
	{
		base.OnStart ();
	}

	protected override void OnStop ()
	{
		base.OnStop ();
	}

	void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// Virtual so subclasses can extend setup; an override that skips base.Initialize leaves the
    /// handler unregistered.
    /// </summary>
    public virtual void Initialize()
    {
        CGameModuleHandler.Instance.AddModuleHandlerToList(this);
    }

	public virtual IEnumerator SetupAvatar()
	{
		yield return null;
	}

	public virtual IEnumerator SetupAvatarForNets()
	{
		yield return null;
	}

	public virtual void DestroyAvatar()
	{
	}

    void OnDestroy()
    {
        CGameModuleHandler.Instance.RemoveModuleHandlerFromList(this);
    }

    #endregion Unit Implimentation
}
