using System;

/// <summary>
/// A player as the match uses him: id, name, looks (PlayerModelDetail), batting, bowling and
/// fielding skills, levels, type and bowling style. CGameFSM.setPlayerAtturibute builds one per
/// master card (CPlayerData).
/// </summary>
[Serializable]
public class CIGModelPlayer
{
	#region Enums
	/// <summary>
	/// Bowling style. Fast..OffSpin are the styles the master data and the nets use; the _RH/_LH
	/// values are the same styles with the bowling hand, as PlayerBowlerType reports them.
	/// </summary>
	public enum EBowlerType
	{
		Fast,
		Medium,
		LegSpin,
		OffSpin,
		Fast_RH,
		Fast_LH,
		Medium_RH,
		Medium_LH,
		LegSpin_RH,
		LegSpin_LH,
		OffSpin_RH,
		OffSpin_LH
	}

	/// <summary>
	/// Skill level of a player (the level values of the master card data; none is named by the
	/// code).
	/// </summary>
	public enum EPlayerLevel
	{
	}

	/// <summary>
	/// Card tier, in the order of the card tiers (CGameConstants.CardType): bronze to legend.
	/// </summary>
	public enum EPlayerTier
	{
		Bronze,
		Silver,
		Gold,
		Platinum,
		Legend
	}

	/// <summary>
	/// Player type as stored in the master data: 0 batsman, 1 bowler, 2 all-rounder, 3
	/// wicketkeeper (see CCardData.SetDataToCard).
	/// </summary>
	public enum EPlayerType
	{
		batsman,
		bowler,
		allrounder,
		wicketkeeper
	}
	#endregion

	#region Skill classes
	[Serializable]
	public class CBattingSkills
	{
		public int Power;
		public float PowerFactor;
		public int Ability;
		public float AbilityFactor;
		public int Elevation;
		public float ElevationFactor;
		public int Accuracy;
		public float AccuracyFactor;
	}

	[Serializable]
	public class CBowlingSkills
	{
		public int Speed;
		public float SpeedFactor;
		public int Accuracy;
		public float AccuracyFactor;
		public int Ability;
		public float AbilityFactor;
	}

	[Serializable]
	public class CFieldingSkills
	{
		public int Catching;
		public float CatchingFactor;
		public int Dexterity;
		public float DexterityFactor;
		public int RunningSpeed;
		public float RunningSpeedFactor;
		public int Throwing;
		public float ThrowingFactor;
	}
	#endregion

	#region Fields
	public int m_iID;
	public string m_strPlayerName = string.Empty;
	public EPlayerType m_PlayerType;
	/// <summary>The bowling style without the hand (Fast, Medium, LegSpin or OffSpin).</summary>
	public EBowlerType m_PlayerBowlerType;

	private CPlayerModel m_PlayerModelDetail = new CPlayerModel();
	private CBattingSkills m_PlayerBatting = new CBattingSkills();
	private CBowlingSkills m_PlayerBowling = new CBowlingSkills();
	private CFieldingSkills m_PlayerFielding = new CFieldingSkills();

	private EPlayerLevel m_eBattingLevelType;
	private EPlayerLevel m_eBowlingLevelType;
	private EPlayerLevel m_eWCBattingLevelType;
	private EPlayerLevel m_eWCBowlingLevelType;

	// The kit tier each level dresses the player in (see TierOfLevel).
	public EPlayerTier m_eBattingTier;
	public EPlayerTier m_eBowlingTier;
	public EPlayerTier m_eWCBattingTier;
	public EPlayerTier m_eWCBowlingTier;
	#endregion

	#region Properties
	public CPlayerModel PlayerModelDetail
	{
		get { return m_PlayerModelDetail; }
	}

	public CBattingSkills PlayerBatting
	{
		get { return m_PlayerBatting; }
	}

	public CBowlingSkills PlayerBowling
	{
		get { return m_PlayerBowling; }
	}

	public CFieldingSkills PlayerFielding
	{
		get { return m_PlayerFielding; }
	}

	public EPlayerLevel BattingLevelType
	{
		get { return m_eBattingLevelType; }
		set
		{
			m_eBattingLevelType = value;
			m_eBattingTier = TierOfLevel(value);
		}
	}

	public EPlayerLevel BowlingLevelType
	{
		get { return m_eBowlingLevelType; }
		set
		{
			m_eBowlingLevelType = value;
			m_eBowlingTier = TierOfLevel(value);
		}
	}

	public EPlayerLevel WCBattingLevelType
	{
		get { return m_eWCBattingLevelType; }
		set
		{
			m_eWCBattingLevelType = value;
			m_eWCBattingTier = TierOfLevel(value);
		}
	}

	public EPlayerLevel WCBowlingLevelType
	{
		get { return m_eWCBowlingLevelType; }
		set
		{
			m_eWCBowlingLevelType = value;
			m_eWCBowlingTier = TierOfLevel(value);
		}
	}

	/// <summary>The kit tier of the batting level (outside the world cup).</summary>
	public EPlayerTier BattingTier
	{
		get { return m_eBattingTier; }
	}

	/// <summary>
	/// The bowling style with the bowling hand (Fast_RH, LegSpin_LH ...). Setting it keeps the
	/// style only (m_PlayerBowlerType); the hand always comes from PlayerModelDetail.BowlingHand.
	/// </summary>
	public EBowlerType PlayerBowlerType
	{
		get
		{
			int aStyle = (int)GetBowlingStyle(m_PlayerBowlerType);
			int aHand = (m_PlayerModelDetail.BowlingHand == CPlayerModel.EPlayerHandness.Left) ? 1 : 0;
			return (EBowlerType)((int)EBowlerType.Fast_RH + 2 * aStyle + aHand);
		}
		set
		{
			m_PlayerBowlerType = GetBowlingStyle(value);
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Dresses this player like a_Model: every body part and kit item, and both hands (a fielder
	/// takes the looks of the team's player).
	/// </summary>
	public void SetBodyEnums(CPlayerModel a_Model)
	{
		if (a_Model == null)
		{
			return;
		}
		m_PlayerModelDetail.m_PlayerHeadType = a_Model.m_PlayerHeadType;
		m_PlayerModelDetail.m_PlayerHairStyle = a_Model.m_PlayerHairStyle;
		m_PlayerModelDetail.m_PlayerBeardStyle = a_Model.m_PlayerBeardStyle;
		m_PlayerModelDetail.m_PlayerBat = a_Model.m_PlayerBat;
		m_PlayerModelDetail.m_PlayerBody = a_Model.m_PlayerBody;
		m_PlayerModelDetail.m_PlayerGloves = a_Model.m_PlayerGloves;
		m_PlayerModelDetail.m_PlayerPad = a_Model.m_PlayerPad;
		m_PlayerModelDetail.m_PlayerShoe = a_Model.m_PlayerShoe;
		m_PlayerModelDetail.m_PlayerLogo = a_Model.m_PlayerLogo;
		m_PlayerModelDetail.m_PlayerProgression = a_Model.m_PlayerProgression;
		m_PlayerModelDetail.m_PlayerHelmet = a_Model.m_PlayerHelmet;
		m_PlayerModelDetail.m_PlayerGoggles = a_Model.m_PlayerGoggles;
		m_PlayerModelDetail.m_PlayerCap = a_Model.m_PlayerCap;
		m_PlayerModelDetail.BattingHand = a_Model.BattingHand;
		m_PlayerModelDetail.BowlingHand = a_Model.BowlingHand;
	}

	/// <summary>
	/// The kit tier of a level: level 0 bronze, 1 silver, 2 gold, 3 platinum, 4 and above legend.
	/// </summary>
	public static EPlayerTier TierOfLevel(EPlayerLevel a_eLevel)
	{
		int aLevel = (int)a_eLevel;
		if (aLevel < (int)EPlayerTier.Bronze)
		{
			return EPlayerTier.Bronze;
		}
		if (aLevel > (int)EPlayerTier.Legend)
		{
			return EPlayerTier.Legend;
		}
		return (EPlayerTier)aLevel;
	}

	/// <summary>
	/// This player as the nets set him up: a copy with his looks that bats and bowls with a_eHand
	/// and wears the a_eTier kit (the player himself is left as he is).
	/// </summary>
	public CIGModelPlayer ForNets(CPlayerModel.EPlayerHandness a_eHand, EPlayerTier a_eTier)
	{
		CIGModelPlayer _player = (CIGModelPlayer)MemberwiseClone();
		_player.m_PlayerModelDetail = new CPlayerModel();
		_player.SetBodyEnums(m_PlayerModelDetail);
		_player.m_PlayerModelDetail.BattingHand = a_eHand;
		_player.m_PlayerModelDetail.BowlingHand = a_eHand;
		_player.m_eBattingTier = a_eTier;
		_player.m_eBowlingTier = a_eTier;
		return _player;
	}

	/// <summary>
	/// The style of a bowler type without the hand: Medium_LH gives Medium, Fast gives Fast.
	/// </summary>
	public static EBowlerType GetBowlingStyle(EBowlerType a_eType)
	{
		if (a_eType <= EBowlerType.OffSpin)
		{
			return a_eType;
		}
		return (EBowlerType)(((int)a_eType - (int)EBowlerType.Fast_RH) / 2);
	}
	#endregion
}
