/// <summary>
/// Which on/off switch of CGameSoundManager gates a sound: MUSIC the music switch, EFFECT the sound switch.
/// </summary>
public enum ESoundCategory
{
	MUSIC,
	EFFECT
}
