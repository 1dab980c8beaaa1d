/*
 * Loads promotion popup values from a JSON master, and building an instance from JSON replaces
 * CGameFSM's shared promotional values as a side effect. Loading runs through MasterBase.Load,
 * with server replies arriving via LoadDataCallBack. PostLoadData only reports completion to
 * CGameFSM.
 */
using System;

[System.Serializable]
public class PromotionData : MasterBase
{
    #region Members
    [NonSerialized] static PromotionData m_objPromotionData;
    protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.PromotionMaster;
    #endregion MemberRegion

    #region Constructor
    public PromotionData()
        : base()
    {
        m_masterType = MasterBase.EMasterType.PromotionMaster;
        // Every constructor here sets -1, so Load sees a mismatch with any other expected version
        // (for example 3 != -1) and requests from the server whenever online and not forced local.
        m_iVersion = -1;
        DebugUtils.Log("m_objPromotionData.m_iVersion: " + Version + "NEW instance", 5, DebugCategory.ALL);
    }

    public PromotionData(JSON a_objJSON)
        : base()
    {
        m_masterType = MasterBase.EMasterType.PromotionMaster;
        m_iVersion = -1;

        // Overwrites any earlier values, so the most recently constructed master decides what the
        // game uses.
        CGameFSM.Instance.m_promotionalValues = new CPromotionalPopupValues();
        CGameFSM.Instance.m_promotionalValues.ReadFromJSONText(a_objJSON);
        DebugUtils.Log("m_objPromotionData.m_iVersion: " + Version, 5, DebugCategory.ALL);
    }

    protected override string ResourceName
    {
        get { return "PromotionData"; }
    }

    public PromotionData ConstructorMethod_JSON(JSON a_objJSON)
    {
        return new PromotionData(a_objJSON);
    }
    #endregion Constructor
    #region helpers

    //Singleton
    public static PromotionData Instance
    {
        get
        {
            // Created on first access, and LoadData or LoadDataCallBack may replace it through
            // ref.
            if (m_objPromotionData == null)
            {
                m_objPromotionData = new PromotionData();
            }
            return m_objPromotionData;
        }
        set { m_objPromotionData = value; }
    }
    #endregion
    #region Load/Save Data

    protected override void LoadFromServer()
    {
        Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadPromotionData, StorageManager.KEY_PROMOTION_DATA_VERSION);
    }

    public override void LoadData()
    {
        Load<PromotionData>(ref m_objPromotionData, VersionData.Instance.PromotionDataVersion, ConstructorMethod_JSON);
    }

    public override void LoadDataCallBack(string a_strData)
    {
        LoadCallBack<PromotionData>(a_strData, ref m_objPromotionData, ConstructorMethod_JSON);
    }

    #endregion Load/Save Data

    protected override void PostLoadData()
    {
        // Unlike EventsData and MasterTableData, this does not update HaveMastersLoadedOnce.
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }
}
