/*
 * Holds the list of transient player records as a Unity asset and looks players up in it by role,
 * bowler type or ID. Each lookup scans the list in order and returns the first match, so list
 * order decides which player is chosen when several qualify. The lookups that use First throw when
 * nothing matches, while GetPlayerModel returns null instead.
 */
using UnityEngine;

using System.Collections.Generic;

using System.Xml.Serialization;
using System.Linq;

// class object for storing all the Transient player data
public class CIGPlayerManagement : ScriptableObject {

    /// <summary>
    /// Null until assigned, and every lookup below dereferences it, so it must be set before any of
    /// them is called.
    /// </summary>
    public List<CIGModelPlayer> m_lstOfPlayers = null;

    public List<CIGModelPlayer> ListOfPlayers {
        set{ m_lstOfPlayers = value; }
        get { return m_lstOfPlayers; }
    }


    public CIGModelPlayer GetFirstBatsman() {
        return m_lstOfPlayers.First( aPlayer => aPlayer.m_PlayerType == CIGModelPlayer.EPlayerType.batsman );
    }

    public CIGModelPlayer GetFirstFastBowler() {
        return m_lstOfPlayers.First( aPlayer => aPlayer.m_PlayerBowlerType == CIGModelPlayer.EBowlerType.Fast );
    }
    public CIGModelPlayer GetFirstMediumFastBowler() {
        return m_lstOfPlayers.First( aPlayer => aPlayer.m_PlayerBowlerType == CIGModelPlayer.EBowlerType.Medium );
    }
    public CIGModelPlayer GetFirstLegSpinBowler() {
        return m_lstOfPlayers.First( aPlayer => aPlayer.m_PlayerBowlerType == CIGModelPlayer.EBowlerType.LegSpin );
    }
    public CIGModelPlayer GetFirstOffSpinBowler() {
        return m_lstOfPlayers.First( aPlayer => aPlayer.m_PlayerBowlerType == CIGModelPlayer.EBowlerType.OffSpin );
    }

    public CIGModelPlayer GetPlayerData(int a_iID) {
        return m_lstOfPlayers.First(aPlayer => aPlayer.m_iID == a_iID);
    }

    public CPlayerModel GetPlayerModel(int a_iID) {
        var player = m_lstOfPlayers.FirstOrDefault(aPlayer => aPlayer.m_iID == a_iID);

        if (player != null) {
            return player.PlayerModelDetail;
        }

        return null;
    }
}
