/// <summary>
/// The way into an innings (FIRST_INNING_ENTRY_STATE after the toss or the start of the first-time
/// tutorial match, SECOND_INNING_ENTRY_STATE after the first innings): switches the scenes to the
/// match. CSceneLoadingHandler.SwitchToGamePlay loads the match from the menu for the first innings
/// and reloads the match UI for the second (CGameSettings.ECurrentInning tells which).
/// </summary>
public class CInningsEntryState : CGameState
{
	#region Public Functions

	public override void OnEnter()
	{
		base.OnEnter();
		MBSingleton<CSceneLoadingHandler>.Instance.SwitchToGamePlay();
	}

	#endregion
}
