/*
 * Holds the list of event definitions built from a JSON master and passes them to CEventsManager
 * once loading finishes. LoadData hands the static instance to MasterBase.Load, which reads a
 * saved copy or the bundled JSON resource and may ask the server for a newer version. A server
 * reply arrives through LoadDataCallBack. Either path ends in PostLoadData, which copies the
 * events into the manager, raises EventLoaded and reports to CGameFSM.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class EventsData : MasterBase
{
    #region Members
    protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.EventsData;
    [System.NonSerializedAttribute]
    private static EventsData m_objEventsData = new EventsData();
    private List<CEventBase> m_lstEvents;
    #endregion

    #region Constructors
    public EventsData()
        : base()
    {
        m_masterType = MasterBase.EMasterType.EventsData;
        m_iVersion = 1;
        m_lstEvents = new List<CEventBase>();
    }

    public EventsData(JSON a_objJSON)
        : base()
    {
        m_masterType = MasterBase.EMasterType.EventsData;
        // Leaves m_lstEvents null, because InitList is the path that fills the list.
        m_iVersion = Int32.Parse((string)a_objJSON["ver"]);
    }
    #endregion

    #region properties
    protected override string ResourceName
    {
        get { return "EventsData"; }
    }

    public List<CEventBase> Events
    {
        get { return m_lstEvents; }
    }
    #endregion

    #region helpers

    /// <summary>
    /// Rebuilds this instance in place and returns it: the version comes from "ver", and each JSON
    /// item under "events" becomes one CEventBase, in order, while OfType skips entries that are
    /// not JSON.
    /// </summary>
    public EventsData InitList(JSON a_objJSON)
    {
        m_masterType = MasterBase.EMasterType.EventsData;
        m_iVersion = Int32.Parse((string)a_objJSON["ver"]);
        m_lstEvents = new List<CEventBase>();
        ((IEnumerable)a_objJSON["events"]).OfType<JSON>().ToList().ForEach(

                        item => AddEventBaseToList(item));
        return this;
    }

    private void AddEventBaseToList(JSON a_objJSON)
    {
        CEventBase eventBase = new CEventBase();
        eventBase.Initilise(a_objJSON);
        m_lstEvents.Add(eventBase);
    }

    /// <summary>
    /// Returns the same instance rather than a new one, so Load and LoadCallBack end up assigning
    /// the object LoadData was called on.
    /// </summary>
    public EventsData ConstructorMethod_JSON(JSON a_objJSON)
    {
        return InitList(a_objJSON);
    }

    #endregion
    #region Load/Save Data

    public static EventsData Instance
    {
        get
        {
            return m_objEventsData;
        }
    }

    /// <summary>
    /// Loads and saves Master version of Event Data from server.
    /// </summary>
    protected override void LoadFromServer()
    {
        Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadMasterEventData, StorageManager.KEY_EVENTSDATA_VERSION);
    }

    public override void LoadData()
    {
        Load<EventsData>(ref m_objEventsData, VersionData.Instance.EventsDataVersion, ConstructorMethod_JSON);
    }

    public override void LoadDataCallBack(string a_strData)
    {
        LoadCallBack<EventsData>(a_strData, ref m_objEventsData, ConstructorMethod_JSON);
    }

    #endregion Load/Save Data

    protected override void PostLoadData()
    {
        DebugUtils.Log("PostEventDataLoad::EventsData", 12, DebugCategory.EVENTS);

        // Stays true only if it was already true and the loaded version equals the one VersionData
        // expects: true with 4 and 4 stays true, while 4 and 5 turns it false.
        Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce = Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce && VersionData.Instance.EventsDataVersion == EventsData.Instance.Version;

        //set in data to CEventsManager.CEvents
        MBSingleton<CEventsManager>.Instance.ClearEvents();
        // Reads the static instance's list, not this object's, and the manager is cleared first so
        // a reload does not duplicate events.
        foreach (CEventBase item in EventsData.Instance.m_lstEvents)
        {
            MBSingleton<CEventsManager>.Instance.AddEvent(item);
        }

        if (EventLoaded != null)
        {
            EventLoaded();
        }

        DebugUtils.Log("EventData version: " + this.Version, 0, DebugCategory.ALL);
        CGameFSM.Instance.LoadMaster_PostLoad(this.m_masterType);
    }

    #region Events
    public delegate void DelEventLoaded();
    public event DelEventLoaded EventLoaded;
    #endregion
}
