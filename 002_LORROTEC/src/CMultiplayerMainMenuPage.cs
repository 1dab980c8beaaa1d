/*
 * Button handlers for the multiplayer main menu. Each one plays the same button sound and then
 * hands the press to its matching GameFSM method, so all navigation from this page goes through
 * the FSM.
 */
using UnityEngine;

public class CMultiplayerMainMenuPage : CUIPage
{
	public void BackButtonPressed()
	{
		CGameSoundManager.GetSoundManagerInstance ().PlaySound ( SoundType.old_button_over_effect);
		GameFSM.MultiplayerBackKeyPressed();
	}

	public void DailyObjectiveButtonPressed()
	{
		CGameSoundManager.GetSoundManagerInstance ().PlaySound ( SoundType.old_button_over_effect);
		GameFSM.MultiplayerDailyObjectiveButtonPressed();
	}

	public void QuickMatchButtonPressed()
	{
		CGameSoundManager.GetSoundManagerInstance ().PlaySound ( SoundType.old_button_over_effect);
		GameFSM.MultiplayerQuickMatchButtonPressed();
	}

	public void FriendMatchButtonPressed()
	{
		CGameSoundManager.GetSoundManagerInstance ().PlaySound ( SoundType.old_button_over_effect);
		GameFSM.MultiplayerFriendButtonPressed();
	}
}
