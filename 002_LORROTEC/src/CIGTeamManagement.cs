/*
 * Asset holding every team plus a texture and a list of AI difficulty levels, with a lookup by
 * team ID that returns null when no team matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

// class object for storing all the Transient team data for all game modes
public class CIGTeamManagement : ScriptableObject {
	
	public List<CIGTeam> m_lstOfTeams = null;
    public UnityEngine.Texture2D m_texture = null;

    public List<CCardLevel> m_lstOfAIDifficulty = null;

    public CIGTeamManagement(CIGTeamManagement a_tour) { 
        if (m_lstOfTeams == null)
            m_lstOfTeams = new List<CIGTeam>();

        // Teams are copied one by one through the CIGTeam copy constructor; the texture reference
        // is shared, and the difficulty list is a new list holding the source's entries.
        foreach (var aTeam in a_tour.m_lstOfTeams) {
            m_lstOfTeams.Add(new CIGTeam(aTeam));
        }

        m_texture = a_tour.m_texture;
        m_lstOfAIDifficulty = new List<CCardLevel>(a_tour.m_lstOfAIDifficulty);
    }

    public CIGTeam GetTeamByID(int a_iID) {
        return m_lstOfTeams.FirstOrDefault(aTeam => aTeam.m_iID == a_iID);
    }
}
