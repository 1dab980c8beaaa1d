using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One promotion campaign of the promotion master: where and from which game version it runs, its
/// period ("dd/MM/yy,HH:mm:ss"; "00/00/00,00:00:00" for none), its store sticker and featured images,
/// and the store tab its button leads to. Read from {"m_region":"IND","m_gameVersion":"1.0",
/// "m_isenabled":"false","m_startTime":"..","m_endTime":"..","m_imageURLs":[..],"m_featuredItem":"false",
/// "m_buttonActionForStore":"STORE_INVENTORY","m_mainMenuStoreStickerText":"..","m_availableItems":"0",
/// "m_remainingItems":"0"}.
/// </summary>
[Serializable]
public class PromoCampaign
{
	#region Enums
	/// <summary>
	/// The store region, from the currency of the store's prices.
	/// </summary>
	public enum Regions
	{
		IND,
		USA,
		UK,
		AUS,
		ETC
	}

	/// <summary>
	/// The store tab the campaign points at.
	/// </summary>
	public enum StoreLink
	{
		NONE,
		STORE_INVENTORY
	}
	#endregion

	#region Members
	public Regions m_region = Regions.ETC;
	public float m_gameVersion;
	public bool m_isenabled;
	public string m_startTime = "00/00/00,00:00:00";
	public string m_endTime = "00/00/00,00:00:00";
	public List<string> m_imageURLs = new List<string>();
	public bool m_featuredItem;
	public StoreLink m_buttonActionForStore = StoreLink.NONE;
	public string m_mainMenuStoreStickerText = string.Empty;
	public int m_availableItems;
	public int m_remainingItems;
	#endregion

	#region Constructors
	public PromoCampaign()
	{
	}

	public PromoCampaign(JSON a_objJSON)
	{
		m_region = CUtilities.ConvertStringToEnum<Regions>((string)a_objJSON["m_region"]);
		m_gameVersion = (float)a_objJSON["m_gameVersion"];
		m_isenabled = (bool)a_objJSON["m_isenabled"];
		m_startTime = (string)a_objJSON["m_startTime"];
		m_endTime = (string)a_objJSON["m_endTime"];
		if (a_objJSON.ContainsKey("m_imageURLs"))
		{
			m_imageURLs = ((IEnumerable)a_objJSON["m_imageURLs"]).OfType<JSON>().Select(aUrl => (string)aUrl).ToList();
		}
		m_featuredItem = (bool)a_objJSON["m_featuredItem"];
		m_buttonActionForStore = CUtilities.ConvertStringToEnum<StoreLink>((string)a_objJSON["m_buttonActionForStore"]);
		m_mainMenuStoreStickerText = (string)a_objJSON["m_mainMenuStoreStickerText"] ?? string.Empty;
		m_availableItems = (int)a_objJSON["m_availableItems"];
		m_remainingItems = (int)a_objJSON["m_remainingItems"];
	}
	#endregion
}
