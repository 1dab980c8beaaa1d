using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// How a player looks and plays with which hand: the id of each body part and kit item (the part
/// enums hold the ids of the master card data, see CGameFSM.setPlayerAtturibute), the batting and
/// bowling hand, and the skill the model is dressed for.
/// </summary>
[Serializable]
public class CPlayerModel
{
	#region Enums
	public enum EPlayerHandness
	{
		Right,
		Left
	}

	public enum ESkillType
	{
		Batsman,
		Bowler,
		Fielder
	}

	// The part enums below carry the part ids of the master card data (m_HeadModel ...); their
	// values are data, none is named by the code.
	public enum EPlayerHeads { }
	public enum EPlayerHairStyle { }
	public enum EPlayerBeardStyle { }
	public enum EPlayerBat { }
	public enum EPlayerBody { }
	public enum EPlayerGloves { }
	public enum EPlayerPad { }
	public enum EPlayerShoe { }
	public enum EPlayerLogo { }
	public enum EPlayerProgression { }
	public enum EPlayerHelment { }
	public enum EPlayerGoggles { }
	public enum EPlayerCap { }
	#endregion

	#region Fields
	public EPlayerHeads m_PlayerHeadType;
	public EPlayerHairStyle m_PlayerHairStyle;
	public EPlayerBeardStyle m_PlayerBeardStyle;
	public EPlayerBat m_PlayerBat;
	public EPlayerBody m_PlayerBody;
	public EPlayerGloves m_PlayerGloves;
	public EPlayerPad m_PlayerPad;
	public EPlayerShoe m_PlayerShoe;
	public EPlayerLogo m_PlayerLogo;
	public EPlayerProgression m_PlayerProgression;
	public EPlayerHelment m_PlayerHelmet;
	public EPlayerGoggles m_PlayerGoggles;
	public EPlayerCap m_PlayerCap;

	public EPlayerHandness m_eBattingHand = EPlayerHandness.Right;
	public EPlayerHandness m_eBowlingHand = EPlayerHandness.Right;

	public ESkillType m_SkillType = ESkillType.Batsman;

	/// <summary>
	/// The parts the model is built from (part name, part id), filled by MakeBatsmanPlayerModel.
	/// </summary>
	[NonSerialized]
	public List<KeyValuePair<string, int>> m_lstBodyParts = new List<KeyValuePair<string, int>>();

	/// <summary>
	/// The part objects of the body being built (CCustomizePlayer's, each named by its part and id:
	/// Head2, Hair1 ...): those the model chooses are on, the others off.
	/// </summary>
	[NonSerialized]
	public CCustomizeBodyPart[] m_Parts = new CCustomizeBodyPart[0];
	#endregion

	#region Properties
	public EPlayerHandness BattingHand
	{
		get { return m_eBattingHand; }
		set { m_eBattingHand = value; }
	}

	public EPlayerHandness BowlingHand
	{
		get { return m_eBowlingHand; }
		set { m_eBowlingHand = value; }
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Lists the parts of the batsman's body: the whole body with the batting kit (bat, gloves,
	/// pads and helmet; a batsman wears no cap or goggles under the helmet), and turns on those of
	/// the body's part objects. Every skill type is built from this body first
	/// (CCustomizePlayer.MakeWholeBodyByParts).
	/// </summary>
	public void MakeBatsmanPlayerModel()
	{
		if (m_lstBodyParts == null)
		{
			m_lstBodyParts = new List<KeyValuePair<string, int>>();
		}
		m_lstBodyParts.Clear();
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Head", (int)m_PlayerHeadType));
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Hair", (int)m_PlayerHairStyle));
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Beard", (int)m_PlayerBeardStyle));
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Body", (int)m_PlayerBody));
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Logo", (int)m_PlayerLogo));
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Progression", (int)m_PlayerProgression));
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Shoe", (int)m_PlayerShoe));
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Bat", (int)m_PlayerBat));
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Gloves", (int)m_PlayerGloves));
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Pad", (int)m_PlayerPad));
		m_lstBodyParts.Add(new KeyValuePair<string, int>("Helmet", (int)m_PlayerHelmet));
		foreach (CCustomizeBodyPart _part in m_Parts)
		{
			_part.gameObject.SetActive(m_lstBodyParts.Any(aPart => _part.name == aPart.Key + aPart.Value));
		}
		DebugUtils.Log("CPlayerModel: batsman model built from " + m_lstBodyParts.Count + " parts, skill " + m_SkillType, (int)DebugLev.TRACE, DebugCategory.ALL);
	}
	#endregion
}
