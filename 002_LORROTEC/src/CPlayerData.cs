using System;
using System.Globalization;

/// <summary>
/// One card of the master table (MasterTableData, "MasterTableData" array): who the player is, how
/// he looks, his base skills and how they grow per card level, his tier and price. Every key of a
/// player object is the field name, its value a string or a number ("m_Id":"101" or 101); a
/// missing key leaves the default.
/// The p_Current* values are the skills at the card's current level: base + factor * level.
/// </summary>
[Serializable]
public class CPlayerData
{
	#region Fields
	// identity
	public int m_Id;
	public int m_TeamId;
	public string m_PlayerName = string.Empty;
	public string m_DisplayName = string.Empty;
	/// <summary>0 bronze, 1 silver, 2 gold, 3 platinum, 4 legendary.</summary>
	public int m_Tier;
	/// <summary>0 batsman, 1 bowler, 2 all-rounder, 3 wicketkeeper.</summary>
	public int m_PlayerType;
	/// <summary>CPlayerModel.EPlayerHandness: 0 right, 1 left.</summary>
	public int m_PlayerHand;
	/// <summary>CIGModelPlayer.EBowlerType style: 0 fast, 1 medium, 2 leg spin, 3 off spin.</summary>
	public int m_PlayerBowlerType;

	// looks
	public int m_HeadModel;
	public int m_HairModel;
	public int m_BeardModel;
	public int m_BatModel;
	public int m_BodyModel;
	public int m_GlovesModel;
	public int m_PadModel;
	public int m_ShoeModel;
	public int m_LogoModel;
	public int m_ProgressionModel;
	public int m_HelmetModel;
	public int m_GogglesModel;
	public int m_CapModel;

	// batting
	public int m_BattingPower;
	public float m_BattingPowerFactor;
	public int m_BattingAbility;
	public float m_BattingAbilityFactor;
	public int m_BattingElevation;
	public float m_BattingElevationFactor;
	public int m_BattingAccuracy;
	public float m_BattingAccuracyFactor;

	// bowling
	public int m_BowlingPower;
	public float m_BowlingPowerFactor;
	public int m_BowlingAccuracy;
	public float m_BowlingAccuracyFactor;
	public int m_BowlingAbility;
	public float m_BowlingAbilityFactor;

	// fielding
	public int m_FieldingCatching;
	public float m_FieldingCatchingFactor;
	public int m_FieldingDexterity;
	public float m_FieldingDexterityFactor;
	public int m_FieldingRunningSpeed;
	public float m_FieldingRunningSpeedFactor;
	public int m_FieldingThrowing;
	public float m_FieldingThrowingFactor;

	// levels
	public int m_BattingLevel;
	public int m_BowlingLevel;
	public int m_WCBattingLevel;
	public int m_WCBowlingLevel;
	/// <summary>Zero-based card level (level 0 shows as 1).</summary>
	public int m_Level;

	// price
	public int m_BuyPrice;
	public float m_BuyPriceFactor;
	/// <summary>CGameConstants.CurrenySprite: 1 coins (silver), 2 gold.</summary>
	public int m_BuyCurrencyType = 1;

	// state set by the game
	/// <summary>True for the cards of international teams, which the store and packs offer.</summary>
	public bool IsPartOfCatalog;
	/// <summary>True while the card is picked on the world tour team selection.</summary>
	public bool IsThisCardSelected;
	#endregion

	#region Constructors
	public CPlayerData()
	{
	}

	/// <summary>
	/// Reads one player object of the master table.
	/// </summary>
	public CPlayerData(JSON a_Data)
	{
		m_Id = ReadInt(a_Data, "m_Id", m_Id);
		m_TeamId = ReadInt(a_Data, "m_TeamId", m_TeamId);
		m_PlayerName = ReadString(a_Data, "m_PlayerName", m_PlayerName);
		m_DisplayName = ReadString(a_Data, "m_DisplayName", m_PlayerName);
		m_Tier = ReadInt(a_Data, "m_Tier", m_Tier);
		m_PlayerType = ReadInt(a_Data, "m_PlayerType", m_PlayerType);
		m_PlayerHand = ReadInt(a_Data, "m_PlayerHand", m_PlayerHand);
		m_PlayerBowlerType = ReadInt(a_Data, "m_PlayerBowlerType", m_PlayerBowlerType);

		m_HeadModel = ReadInt(a_Data, "m_HeadModel", m_HeadModel);
		m_HairModel = ReadInt(a_Data, "m_HairModel", m_HairModel);
		m_BeardModel = ReadInt(a_Data, "m_BeardModel", m_BeardModel);
		m_BatModel = ReadInt(a_Data, "m_BatModel", m_BatModel);
		m_BodyModel = ReadInt(a_Data, "m_BodyModel", m_BodyModel);
		m_GlovesModel = ReadInt(a_Data, "m_GlovesModel", m_GlovesModel);
		m_PadModel = ReadInt(a_Data, "m_PadModel", m_PadModel);
		m_ShoeModel = ReadInt(a_Data, "m_ShoeModel", m_ShoeModel);
		m_LogoModel = ReadInt(a_Data, "m_LogoModel", m_LogoModel);
		m_ProgressionModel = ReadInt(a_Data, "m_ProgressionModel", m_ProgressionModel);
		m_HelmetModel = ReadInt(a_Data, "m_HelmetModel", m_HelmetModel);
		m_GogglesModel = ReadInt(a_Data, "m_GogglesModel", m_GogglesModel);
		m_CapModel = ReadInt(a_Data, "m_CapModel", m_CapModel);

		m_BattingPower = ReadInt(a_Data, "m_BattingPower", m_BattingPower);
		m_BattingPowerFactor = ReadFloat(a_Data, "m_BattingPowerFactor", m_BattingPowerFactor);
		m_BattingAbility = ReadInt(a_Data, "m_BattingAbility", m_BattingAbility);
		m_BattingAbilityFactor = ReadFloat(a_Data, "m_BattingAbilityFactor", m_BattingAbilityFactor);
		m_BattingElevation = ReadInt(a_Data, "m_BattingElevation", m_BattingElevation);
		m_BattingElevationFactor = ReadFloat(a_Data, "m_BattingElevationFactor", m_BattingElevationFactor);
		m_BattingAccuracy = ReadInt(a_Data, "m_BattingAccuracy", m_BattingAccuracy);
		m_BattingAccuracyFactor = ReadFloat(a_Data, "m_BattingAccuracyFactor", m_BattingAccuracyFactor);

		m_BowlingPower = ReadInt(a_Data, "m_BowlingPower", m_BowlingPower);
		m_BowlingPowerFactor = ReadFloat(a_Data, "m_BowlingPowerFactor", m_BowlingPowerFactor);
		m_BowlingAccuracy = ReadInt(a_Data, "m_BowlingAccuracy", m_BowlingAccuracy);
		m_BowlingAccuracyFactor = ReadFloat(a_Data, "m_BowlingAccuracyFactor", m_BowlingAccuracyFactor);
		m_BowlingAbility = ReadInt(a_Data, "m_BowlingAbility", m_BowlingAbility);
		m_BowlingAbilityFactor = ReadFloat(a_Data, "m_BowlingAbilityFactor", m_BowlingAbilityFactor);

		m_FieldingCatching = ReadInt(a_Data, "m_FieldingCatching", m_FieldingCatching);
		m_FieldingCatchingFactor = ReadFloat(a_Data, "m_FieldingCatchingFactor", m_FieldingCatchingFactor);
		m_FieldingDexterity = ReadInt(a_Data, "m_FieldingDexterity", m_FieldingDexterity);
		m_FieldingDexterityFactor = ReadFloat(a_Data, "m_FieldingDexterityFactor", m_FieldingDexterityFactor);
		m_FieldingRunningSpeed = ReadInt(a_Data, "m_FieldingRunningSpeed", m_FieldingRunningSpeed);
		m_FieldingRunningSpeedFactor = ReadFloat(a_Data, "m_FieldingRunningSpeedFactor", m_FieldingRunningSpeedFactor);
		m_FieldingThrowing = ReadInt(a_Data, "m_FieldingThrowing", m_FieldingThrowing);
		m_FieldingThrowingFactor = ReadFloat(a_Data, "m_FieldingThrowingFactor", m_FieldingThrowingFactor);

		m_BattingLevel = ReadInt(a_Data, "m_BattingLevel", m_BattingLevel);
		m_BowlingLevel = ReadInt(a_Data, "m_BowlingLevel", m_BowlingLevel);
		m_WCBattingLevel = ReadInt(a_Data, "m_WCBattingLevel", m_WCBattingLevel);
		m_WCBowlingLevel = ReadInt(a_Data, "m_WCBowlingLevel", m_WCBowlingLevel);
		m_Level = ReadInt(a_Data, "m_Level", m_Level);

		m_BuyPrice = ReadInt(a_Data, "m_BuyPrice", m_BuyPrice);
		m_BuyPriceFactor = ReadFloat(a_Data, "m_BuyPriceFactor", m_BuyPriceFactor);
		m_BuyCurrencyType = ReadInt(a_Data, "m_BuyCurrencyType", m_BuyCurrencyType);
	}

	/// <summary>
	/// A separate card with the same master values (its level and selection can change on their
	/// own).
	/// </summary>
	public CPlayerData(CPlayerData a_Source)
	{
		foreach (System.Reflection.FieldInfo aField in typeof(CPlayerData).GetFields())
		{
			aField.SetValue(this, aField.GetValue(a_Source));
		}
	}
	#endregion

	#region Properties
	public int CurrentLevel
	{
		get { return m_Level; }
		set { m_Level = value; }
	}

	public int CurrentBuyPrice
	{
		get { return AtLevel(m_BuyPrice, m_BuyPriceFactor); }
	}

	public int p_CurrentBattingPower { get { return AtLevel(m_BattingPower, m_BattingPowerFactor); } }
	public int p_CurrentBattingAbility { get { return AtLevel(m_BattingAbility, m_BattingAbilityFactor); } }
	public int p_CurrentBattingAccuracy { get { return AtLevel(m_BattingAccuracy, m_BattingAccuracyFactor); } }
	public int p_CurrentBattingElevation { get { return AtLevel(m_BattingElevation, m_BattingElevationFactor); } }

	public int p_CurrentBowlingPower { get { return AtLevel(m_BowlingPower, m_BowlingPowerFactor); } }
	public int p_CurrentBowlingAbility { get { return AtLevel(m_BowlingAbility, m_BowlingAbilityFactor); } }
	public int p_CurrentBowlingAccuracy { get { return AtLevel(m_BowlingAccuracy, m_BowlingAccuracyFactor); } }

	public int p_CurrentFieldingRunningSpeed { get { return AtLevel(m_FieldingRunningSpeed, m_FieldingRunningSpeedFactor); } }
	public int p_CurrentFieldingCatching { get { return AtLevel(m_FieldingCatching, m_FieldingCatchingFactor); } }
	public int p_CurrentFieldingThrowing { get { return AtLevel(m_FieldingThrowing, m_FieldingThrowingFactor); } }
	public int p_CurrentFieldingDexterity { get { return AtLevel(m_FieldingDexterity, m_FieldingDexterityFactor); } }

	/// <summary>Batting level at the card's level: the base batting level plus the card level.</summary>
	public int p_CurrentBattingLevel { get { return m_BattingLevel + m_Level; } }
	/// <summary>Bowling level at the card's level: the base bowling level plus the card level.</summary>
	public int p_CurrentBowlingLevel { get { return m_BowlingLevel + m_Level; } }
	#endregion

	#region Helpers
	private int AtLevel(int a_iBase, float a_fFactor)
	{
		return a_iBase + (int)(a_fFactor * m_Level);
	}

	private static string ReadString(JSON a_Data, string a_strKey, string a_strDefault)
	{
		if (a_Data == null || !a_Data.ContainsKey(a_strKey))
		{
			return a_strDefault;
		}
		return (string)a_Data[a_strKey] ?? a_strDefault;
	}

	private static int ReadInt(JSON a_Data, string a_strKey, int a_iDefault)
	{
		int aValue;
		string aText = ReadString(a_Data, a_strKey, null);
		if (aText != null && int.TryParse(aText.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out aValue))
		{
			return aValue;
		}
		return a_iDefault;
	}

	private static float ReadFloat(JSON a_Data, string a_strKey, float a_fDefault)
	{
		float aValue;
		string aText = ReadString(a_Data, a_strKey, null);
		if (aText != null && float.TryParse(aText.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out aValue))
		{
			return aValue;
		}
		return a_fDefault;
	}
	#endregion
}
