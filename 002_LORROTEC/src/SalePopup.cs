/*
 * Keeps the sale configuration as one shared instance in m_objSalePopup: Instance makes an empty
 * one on first use, and the JSON constructor fills a new one from the sale document. LoadData and
 * LoadDataCallBack pass the static field by ref to MasterBase's Load and LoadCallBack, together
 * with ConstructorMethod_JSON as the factory. The server text reaches LoadDataCallBack through
 * NCBSalesPopUp, and PostLoadData reports the master type to CGameFSM. IsSalesOn combines the on
 * flag with the start and end times, checked against the server clock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The sale master (document "salePopup-101", or JSONResources/SalePopup): whether a sale runs and
/// when, the popup's texts, the items on sale and the discounted modes.
/// </summary>
[System.Serializable]
public class SalePopup : MasterBase
{
	#region Constants
	// Key of the sale document, and of its version in the version table.
	public static string KEY_SALE_POPUP_VERSION = "salePopup-" + StorageManager.NewVersion;
	#endregion

	#region Members
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.SalesPopUp;
	[NonSerialized]
	static SalePopup m_objSalePopup;

	/// <summary>
	/// False by default, so an instance built with no arguments never reports a sale.
	/// </summary>
	bool m_bIsSaleOn;
	// Local time, "yyyy-MM-dd HH:mm:ss".
	string m_strStartTime = string.Empty;
	string m_strEndTime = string.Empty;
	bool m_bShowPopupAtMainMenu;
	bool m_bShowOnlyFirstItemAsImage;
	int m_iNumberOfSaleItems;
	string m_strHeaderText = string.Empty;
	string m_strSubHeaderText = string.Empty;
	string m_strDisclaimerText = string.Empty;
	string m_strStarBurstTextOnTopBar = string.Empty;
	List<Offer> m_lstOffers = new List<Offer>();
	List<SaleMode> m_lstModes = new List<SaleMode>();
	#endregion

	#region Constructor
	public SalePopup() : base()
	{
		m_masterType = MasterBase.EMasterType.SalesPopUp;
		// -1 for a fresh instance, so any real version differs from it.
		m_iVersion = -1;
	}

	/// <summary>
	/// Reads {"ver":"1","IsSaleOn":"true","StartTime":"..","EndTime":"..","ShowPopupAtMainMenu":"true",
	/// "ShowOnlyFirstItemAsImage":"false","NumberOfSaleItems":"3","HeaderText":"..","SubHeaderText":"..",
	/// "DisclaimerText":"..","StarBurstTextOnTopBar":"..","Offers":[Offer,..],"Modes":[SaleMode,..]}.
	/// </summary>
	public SalePopup(JSON a_objJSON) : base()
	{
		m_masterType = MasterBase.EMasterType.SalesPopUp;
		// ver arrives as text, so "3" becomes 3; a value that is not a whole number makes
		// Int32.Parse throw, and no instance is made.
		m_iVersion = Int32.Parse((string)a_objJSON["ver"]);
		m_bIsSaleOn = (bool)a_objJSON["IsSaleOn"];
		m_strStartTime = (string)a_objJSON["StartTime"];
		m_strEndTime = (string)a_objJSON["EndTime"];
		m_bShowPopupAtMainMenu = (bool)a_objJSON["ShowPopupAtMainMenu"];
		m_bShowOnlyFirstItemAsImage = (bool)a_objJSON["ShowOnlyFirstItemAsImage"];
		m_iNumberOfSaleItems = (int)a_objJSON["NumberOfSaleItems"];
		// The ?? keeps the four text fields non-null, so the getters give an empty string when a
		// key yields null.
		m_strHeaderText = (string)a_objJSON["HeaderText"] ?? string.Empty;
		m_strSubHeaderText = (string)a_objJSON["SubHeaderText"] ?? string.Empty;
		m_strDisclaimerText = (string)a_objJSON["DisclaimerText"] ?? string.Empty;
		m_strStarBurstTextOnTopBar = (string)a_objJSON["StarBurstTextOnTopBar"] ?? string.Empty;
		((IEnumerable)a_objJSON["Offers"]).OfType<JSON>().ToList().ForEach(aOffer => m_lstOffers.Add(new Offer(aOffer)));
		((IEnumerable)a_objJSON["Modes"]).OfType<JSON>().ToList().ForEach(aMode => m_lstModes.Add(new SaleMode(aMode)));
		DebugUtils.Log("m_objSalePopup.m_iVersion: " + Version, 5, DebugCategory.ALL);
	}

	protected override string ResourceName
	{
		get { return "SalePopup"; }
	}

	/// <summary>
	/// Handed to Load and LoadCallBack as the factory that turns a parsed document into a
	/// SalePopup.
	/// </summary>
	public SalePopup ConstructorMethod_JSON(JSON a_objJSON)
	{
		return new SalePopup(a_objJSON);
	}
	#endregion Constructor

	#region helpers
	//Singleton
	public static SalePopup Instance
	{
		get
		{
			// Made lazily and with no data, so before any load Instance reports the sale as off
			// and has empty offer and mode lists.
			if (m_objSalePopup == null)
			{
				m_objSalePopup = new SalePopup();
			}
			return m_objSalePopup;
		}
		// After null is set, the next get creates a new empty instance.
		set { m_objSalePopup = value; }
	}

	public bool ShowPopupAtMainMenu { get { return m_bShowPopupAtMainMenu; } }
	public bool ShowOnlyFirstItemAsImage { get { return m_bShowOnlyFirstItemAsImage; } }
	public int NumberOfSaleItems { get { return m_iNumberOfSaleItems; } }
	public string HeaderText { get { return m_strHeaderText; } }
	public string SubHeaderText { get { return m_strSubHeaderText; } }
	public string DisclaimerText { get { return m_strDisclaimerText; } }
	public string StarBurstTextOnTopBar { get { return m_strStarBurstTextOnTopBar; } }
	public string EndTime { get { return m_strEndTime; } }
	public List<Offer> Offers { get { return m_lstOffers; } }
	public List<SaleMode> Modes { get { return m_lstModes; } }

	/// <summary>
	/// True while the sale is switched on and the server time is between its start and its end.
	/// Times that do not parse keep the sale off.
	/// </summary>
	public bool IsSalesOn()
	{
		// Example: with the flag on, a start one hour before the server time and an end one hour
		// after, the result is true. At exactly the end it is false, because the start is included
		// but the end is not.
		if (!m_bIsSaleOn)
		{
			return false;
		}
		DateTime aStart;
		DateTime aEnd;
		// The || short-circuits, so a bad start time is reported without parsing the end time.
		if (!DateTime.TryParse(m_strStartTime, out aStart) || !DateTime.TryParse(m_strEndTime, out aEnd))
		{
			DebugUtils.Warning("SalePopup: sale times do not parse: " + m_strStartTime + " / " + m_strEndTime);
			return false;
		}
		DateTime aNow = MBSingleton<CGameTimer>.Instance.serverDate;
		// TryParse gives times of unspecified kind, which ToUniversalTime treats as device-local;
		// DateTime comparison uses only ticks, not Kind. Example: on a device at UTC+2, a start of
		// 12:00 becomes 10:00 UTC before being compared with serverDate.
		return aNow >= aStart.ToUniversalTime() && aNow < aEnd.ToUniversalTime();
	}
	#endregion

	#region Load/Save Data
	protected override void LoadFromServer()
	{
		// Only sends the request; the data arrives later through NCBSalesPopUp, which calls
		// LoadDataCallBack.
		Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadSalePopup, KEY_SALE_POPUP_VERSION);
	}

	public override void LoadData()
	{
		// Because the static field goes by ref, any instance Load assigns becomes the one Instance
		// returns.
		Load<SalePopup>(ref m_objSalePopup, VersionData.Instance.SalePopupVersion, ConstructorMethod_JSON);
	}

	public override void LoadDataCallBack(string a_strData)
	{
		// a_strData is the raw first-document text from the server answer, passed on together with
		// the factory.
		LoadCallBack<SalePopup>(a_strData, ref m_objSalePopup, ConstructorMethod_JSON);
	}
	#endregion Load/Save Data

	protected override void PostLoadData()
	{
		// Passes only m_masterType, so CGameFSM learns which master finished loading.
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
