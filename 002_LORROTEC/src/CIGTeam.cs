/*
 * Serializable description of one team: its ID, names, flag and asset strings, its player entries,
 * and its difficulty, level and mode settings. The copy constructor builds a separate copy,
 * trimming the team name and cloning each player entry, so changing the copy's player list leaves
 * the source untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CIGTeam {

	public enum ETeamDifficulty
	{
		Beginner,
		Amateur,
		SemiPro,
		Pro,
		WorldClass
	};

	public enum ETeamLevelDifficulty
	{
		Level1,
		Level2,
		Level3,
		Level4,
		Level5,
		Level6,
		Level7,
		Level8,
		Level9,
		Level10,
		Level11,
        Level12,
        Level13,
        Level14,
        Level15,  
	};

    public enum ETeamModeType
    {
        Domestic,
        International,
    }
	
	public int m_iID;
	public string m_strTeamName = string.Empty;
	public List<CTeamPlayer> m_lstOfIDPlayer;
	public string m_strFlag = string.Empty;	
	public string m_strScroeBoardName = string.Empty;
	public string m_strAssetExtension = string.Empty;
	public ETeamDifficulty m_eTeamDifficulty;
	public ETeamLevelDifficulty m_eTeamLevelDifficulty;
    public ETeamModeType m_ModeType;
	
	/// <summary>
	/// Editor foldout state, which the copy constructor does not copy, so a copy always starts with
	/// false.
	/// </summary>
	bool	m_bFoldout;
	
	public ETeamDifficulty TeamDifficulty { set{ m_eTeamDifficulty = value; } get { return m_eTeamDifficulty; } }
	public ETeamLevelDifficulty TeamLevelDifficulty { set{ m_eTeamLevelDifficulty = value; } get { return m_eTeamLevelDifficulty; } }
	public bool Foldout { set{ m_bFoldout = value; } get { return m_bFoldout; } }

	
	public CIGTeam()
	{
		
	}

	public CIGTeam(CIGTeam a_team)
	{		
		m_iID = a_team.m_iID;
        // Leading and trailing whitespace, commas and the other listed characters are stripped
        // from the name; the source's name and player list must be non-null or this constructor
        // throws.
        char[] charsToTrim = { '\t', ',', ' ', '\n', '́', '\v', '\f', '\r' };
        m_strTeamName = a_team.m_strTeamName.TrimStart(charsToTrim).TrimEnd(charsToTrim);
		m_strFlag = a_team.m_strFlag;
		m_strScroeBoardName = a_team.m_strScroeBoardName;		
		m_strAssetExtension = a_team.m_strAssetExtension;
		
		if(m_lstOfIDPlayer == null)
			m_lstOfIDPlayer = new List<CTeamPlayer>();
			
		foreach (var aPlayer in a_team.m_lstOfIDPlayer) {
			m_lstOfIDPlayer.Add( new CTeamPlayer(aPlayer) );
		}
		
		m_eTeamDifficulty = a_team.m_eTeamDifficulty;
        m_ModeType = a_team.m_ModeType;

		m_eTeamLevelDifficulty = a_team.m_eTeamLevelDifficulty;
	}
}
