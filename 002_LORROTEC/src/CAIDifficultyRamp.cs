/*
 * Holds an editable list that pairs a team difficulty with a player level and an AI player level.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CCardLevel
{
	public CIGTeam.ETeamLevelDifficulty m_eTeamLevel;
	public  CIGModelPlayer.EPlayerLevel m_playerlevel;
	public  CIGModelPlayer.EPlayerLevel m_AIPlayerlevel;
}	

public class CAIDifficultyRamp : MonoBehaviour
{
	public List<CCardLevel> m_lstOfAIDifficulty;
}
