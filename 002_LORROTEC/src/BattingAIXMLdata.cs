using System;
using System.Xml.Linq;

/// <summary>
/// The batting AI master: an XML document (uploaded file, or JSONResources/BattingAIXMLdata) whose root
/// carries its version, &lt;BattingAIData ver="1"&gt;...&lt;/BattingAIData&gt;. Only the version is read.
/// </summary>
[System.Serializable]
public class BattingAIXMLdata : MasterBase
{
	#region Members
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.BattingAIXMLData;
	[NonSerialized]
	static BattingAIXMLdata m_objBattingAIXMLdata;
	#endregion

	#region Constructor
	public BattingAIXMLdata() : base()
	{
		m_masterType = MasterBase.EMasterType.BattingAIXMLData;
		// -1 for a fresh instance, so any real version differs from it.
		m_iVersion = -1;
	}

	/// <summary>
	/// Throws (XmlException, FormatException) when the text is no XML or its root has no "ver".
	/// </summary>
	public BattingAIXMLdata(string a_strXML) : base()
	{
		m_masterType = MasterBase.EMasterType.BattingAIXMLData;
		XDocument aDocument = XDocument.Parse(a_strXML);
		m_iVersion = Int32.Parse((string)aDocument.Root.Attribute("ver"));
		DebugUtils.Log("m_objBattingAIXMLdata.m_iVersion: " + Version, 5, DebugCategory.ALL);
	}

	protected override string ResourceName
	{
		get { return "BattingAIXMLdata"; }
	}

	public BattingAIXMLdata ConstructorMethod_Text(string a_strXML)
	{
		return new BattingAIXMLdata(a_strXML);
	}
	#endregion Constructor

	#region helpers
	//Singleton
	public static BattingAIXMLdata Instance
	{
		get
		{
			if (m_objBattingAIXMLdata == null)
			{
				m_objBattingAIXMLdata = new BattingAIXMLdata();
			}
			return m_objBattingAIXMLdata;
		}
		set { m_objBattingAIXMLdata = value; }
	}
	#endregion

	#region Load/Save Data
	protected override void LoadFromServer()
	{
		Singleton<StorageManager>.Instance.LoadStorageDataForXML(NetworkCall.LoadBattingAIdata, StorageManager.KEY_BATTING_XML_VERSION);
	}

	public override void LoadData()
	{
		Load<BattingAIXMLdata>(ref m_objBattingAIXMLdata, VersionData.Instance.BattingAIXMLDataVersion, ConstructorMethod_Text, "JSONResources/" + ResourceName);
	}

	public override void LoadDataCallBack(string a_strData)
	{
		LoadCallBack<BattingAIXMLdata>(a_strData, ref m_objBattingAIXMLdata, ConstructorMethod_Text);
	}
	#endregion Load/Save Data

	protected override void PostLoadData()
	{
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
