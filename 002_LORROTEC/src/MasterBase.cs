using System;
using System.Linq;

using UnityEngine;

[System.Serializable]
public abstract class MasterBase
{
	/// <summary>
	/// Each master identifies itself to the flow controller with one of these values.
	/// </summary>
	public enum EMasterType
	{
		Version,
		ABTest,
		Economy,
		Abusive,
		MasterTable,
		DailyObjectives,
        PromotionMaster,
        NOMASTER,
        EventsData,
        StoreTabData,
        featuredPlayersData,
        DailyBonusGrid,
        SalesPopUp,
		WorldTourMatchInfoData,
		BattingAIXMLData,
		BowlingAIXMLData,
	}


    // If true we'll always load master files
    // from local storage on game start up.
    [System.NonSerialized]
    protected static bool m_bforceLoadLocal = false;
    protected        int   m_iVersion;
    protected MasterBase.EMasterType m_masterType = EMasterType.NOMASTER;
    protected abstract string ResourceName { get; }

    public MasterBase() : base() {  }

    /// <summary>
    /// Sets or gets wether master's should always be loaded from local storage on game start up.
    /// </summary>
    public static bool ForceLoadLocal
    {
        get{ return m_bforceLoadLocal; }
        set{ m_bforceLoadLocal = value; }
    }

    /// <summary>
    /// Gets the type of this master.
    /// </summary>
    public MasterBase.EMasterType MasterType
    { get { return m_masterType ; } }

    /// <summary>
    /// Gets the version of this master.
    /// </summary>
    public int Version
    { get { return m_iVersion ; } }

    /// <summary>
    /// Loads the version from the server with a precompiled asset included in the resources folder.
    /// </summary>
    /// <typeparam name="T">MasterBase derivative to load</typeparam>
    /// <param name="a_SaveInto">the master instance to load into</param>
    /// <param name="latestVersion">The latest version number</param>
    /// <param name="a_delConstructor">T constructor</param>
    // Attempts to load from local storage then falls back to resources folder.
    protected void Load<T> (ref T a_SaveInto, int latestVersion, Func<JSON, T> a_delConstructor)
		where T : MasterBase, new()
	{
        DebugUtils.Log("CurrentMaster: " + a_SaveInto.ToString(), 0, DebugCategory.ALL);
        bool bIsFileExist = SerializedSave.FileExist(this.ResourceName);
        //if file exists in persistant store
        if(bIsFileExist)
        {
            DebugUtils.Log("***** Loading " + a_SaveInto.ToString() + " Master from Persistant data path", 1, DebugCategory.ALL);
            SerializedSave.Load<T> (this.ResourceName, ref a_SaveInto, false);
            DebugUtils.Log("***** Loaded " + a_SaveInto.ToString() + ": Master from Persistant data path", 1, DebugCategory.ALL);
			StorageManager.Log("MasterBase LOAD "+a_SaveInto.ToString()+" SerializedFile");

        }
        //file doesnt exist in persistant store so load from resources
        else
        {
            DebugUtils.Log("***** Loading " + a_SaveInto.ToString() + " Master from Resources", 1, DebugCategory.ALL);
            TextAsset masterFile = Resources.Load("JSONResources/" + this.ResourceName) as TextAsset;

	        // Returning here skips both LoadMaster and PostLoadData, so the flow controller hears
	        // nothing about this master.
	        if ( masterFile == null )
	        {
				DebugUtils.Error(a_SaveInto.ToString() + "does not exists in local resource folder");
		        return;
	        }
                
            JSON data = null;
            try
            {
                data = new JSON(masterFile.text);
            }
            catch( Exception )
            {
                Debug.LogError( "Failed to create JSON from string" );
            }

            a_SaveInto = a_delConstructor(data);
            DebugUtils.Log("ref: " + a_SaveInto, 1, DebugCategory.ALL);
            DebugUtils.Log("***** Loaded " + a_SaveInto.ToString() + " Master from Resources", 1, DebugCategory.ALL);
			StorageManager.Log("MasterBase LOAD "+a_SaveInto.ToString()+" ResourceFile");
        }
        CGameFSM.Instance.LoadMaster(MasterType);


    if(!ForceLoadLocal && 
       Singleton<NetworkManager>.Instance.IsOnline && 
       latestVersion != a_SaveInto.Version)
        {
            Debug.Log( "<color=green>Loading </color>"+a_SaveInto.ToString() +" from SERVER. Version: Server: " + latestVersion + " local: " + a_SaveInto.Version);
			StorageManager.Log("MasterBase LOAD " + a_SaveInto.ToString() + " From Server Request");
            // PostLoadData is not run here; it runs later in LoadCallBack once the server answers.
            LoadFromServer();
        }
        else
        {
            Debug.Log( "<color=yellow>NOT Loading</color>"+a_SaveInto.ToString() +" from SERVER. Version: Server: " + latestVersion + " local: " + a_SaveInto.Version);
			StorageManager.Log("MasterBase LOAD " + a_SaveInto.ToString() + " No Load from Server. Offline: " + Singleton<NetworkManager>.Instance.IsOnline.ToString() + ", sameVersion: " + (latestVersion == a_SaveInto.Version).ToString() + ", ForceLoadLocal: " + ForceLoadLocal.ToString());
            PostLoadData();
        }
	}


    /// <summary>
    /// Called when an update to a master has been downloaded.
    /// </summary>
    /// <typeparam name="T">Primary data type of json</typeparam>
    /// <param name="a_StrData"></param>
    /// <param name="a_SaveInto"></param>
    /// <param name="a_delConstructor"></param>
    protected void LoadCallBack<T>(string a_StrData, ref T a_SaveInto, Func< JSON, T> a_delConstructor )
		where T : MasterBase, new()
	{
        DebugUtils.Log("Loading is done", 0, DebugCategory.ALL);
        a_SaveInto = a_delConstructor( new JSON( a_StrData)  );

        SerializedSave.Save<T>(this.ResourceName, a_SaveInto);       
		CGameFSM.Instance.LoadMaster_CallBack(MasterType);
        PostLoadData(); // this is called when we get valid call back from server
    }

	/// <summary>
	/// This overload builds from raw text at the given resource path. It never reads the saved file
	/// and ignores ForceLoadLocal, so online with a version mismatch it always asks the server.
	/// </summary>
	public void Load<T> (ref T a_SaveInto, int latestVersion, Func<string, T> a_delConstructor, string path)
		where T : MasterBase, new()
	{
		TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;

		if ( textAsset == null )
		{
			DebugUtils.Error(a_SaveInto.ToString() + "does not exists in local resource folder");
			return;
		}
		a_SaveInto = a_delConstructor( textAsset.text );
		DebugUtils.Log("ref: " + a_SaveInto, 12, DebugCategory.ALL);

		CGameFSM.Instance.LoadMaster(MasterType);

		if(
			Singleton<NetworkManager>.Instance.IsOnline 
			&& latestVersion != a_SaveInto.Version 
			)
		{
			Debug.Log("<color=green>Loading </color>"+a_SaveInto.ToString() +" from SERVER. Version: Server: " + latestVersion + " local: " + a_SaveInto.Version);
			StorageManager.Log("MasterBase LOAD " + a_SaveInto.ToString() + " From Server Request");
			LoadFromServer();
		}
		else
		{
			Debug.Log("<color=yellow>NOT Loading</color>"+a_SaveInto.ToString() +" from SERVER. Version: Server: " + latestVersion + " local: " + a_SaveInto.Version);
			StorageManager.Log("MasterBase LOAD " + a_SaveInto.ToString() + " No Load from Server. Offline: " + Singleton<NetworkManager>.Instance.IsOnline.ToString() + ", sameVersion: " + (latestVersion == a_SaveInto.Version).ToString() + ", ForceLoadLocal: " + ForceLoadLocal.ToString());
            PostLoadData();
		}
	}

    /// <summary>
    /// Same order as the JSON callback, but the constructor receives the raw reply text.
    /// </summary>
    protected void LoadCallBack<T>(
		string a_StrData, 
		ref T a_SaveInto, 
		Func<string, T> a_delConstructor )
		where T : MasterBase, new()
	{
        DebugUtils.Log("Loading is done", 0, DebugCategory.ALL);
		a_SaveInto = a_delConstructor( a_StrData );

		SerializedSave.Save<T>(this.ResourceName, a_SaveInto);

		CGameFSM.Instance.LoadMaster_CallBack(MasterType);
		PostLoadData();
    }
    protected abstract void LoadFromServer();
    public abstract void LoadData();
    public abstract void LoadDataCallBack(string a_strData);
    protected abstract void PostLoadData();
}
