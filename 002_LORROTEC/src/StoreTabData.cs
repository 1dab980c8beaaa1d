/*
 * Loads store tab UI settings from a JSON master, and constructing from JSON also replaces
 * CGameFSM's shared store UI values. MasterBase.Load chooses the saved or bundled copy and asks
 * StorageManager for a server copy when the version is out of date. LoadDataCallBack handles the
 * reply. PostLoadData only tells CGameFSM the load finished.
 */
using System;

[System.Serializable]
public class StoreTabData : MasterBase
{
    #region Members
   
    [NonSerialized] static StoreTabData m_objStoreTabData;
    protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.StoreTabData;
    #endregion MemberRegion

    #region Constructor
    public StoreTabData()
        : base()
    {
        m_masterType = MasterBase.EMasterType.StoreTabData;
        // -1 marks an instance not built from JSON, so it differs from any non-negative expected
        // version.
        m_iVersion = -1;

        DebugUtils.Log("m_objStoreTabData.m_iVersion: " + Version + "NEW instance", 5, DebugCategory.ALL);
    }

    public StoreTabData(JSON a_objJSON)
        : base()
    {
        m_masterType = MasterBase.EMasterType.StoreTabData;
        // "ver" must be a string holding an integer, or parsing throws before the store values are
        // touched.
        m_iVersion = Int32.Parse((string)a_objJSON["ver"]);

        DebugUtils.Log("ReadFromJSONText Called", 0, DebugCategory.ALL);
        // Replaced on every JSON construction, including server replies, so the newest load wins.
        CGameFSM.Instance.m_StoreUIValue = new CStoreUIValues();
        CGameFSM.Instance.m_StoreUIValue.ReadFromJSONText(a_objJSON);
        DebugUtils.Log("m_StoreUIValue.m_iVersion: " + Version, 5, DebugCategory.ALL);
    }

    protected override string ResourceName
    {
        get { return "StoreTabData"; }
    }

    public StoreTabData ConstructorMethod_JSON(JSON a_objJSON)
    {
        return new StoreTabData(a_objJSON);
    }
    #endregion Constructor

    #region helpers

    //Singleton
    public static StoreTabData Instance
    {
        // Created on first access, and the setter or LoadData may swap it.
        get { if (m_objStoreTabData == null)
            {
                m_objStoreTabData = new StoreTabData();
            }
            return m_objStoreTabData; }
        set { m_objStoreTabData = value; }
    }
    #endregion
    #region Load/Save Data

    protected override void LoadFromServer()
    {
        Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadStoreUIData,StorageManager.KEY_STORE_UI_DATA_VERSION);
    }

    public override void LoadData()
    {
        Load<StoreTabData>(ref m_objStoreTabData, VersionData.Instance.StoreUIDataVersion, ConstructorMethod_JSON);
    }

    public override void LoadDataCallBack(string a_strData)
    {
        LoadCallBack<StoreTabData>(a_strData, ref m_objStoreTabData, ConstructorMethod_JSON);
    }

    #endregion Load/Save Data

    protected override void PostLoadData()
    {
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }
}
