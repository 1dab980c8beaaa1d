using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's asset bundles. The essential bundles (counted in VersionData.EssAssestBundlesInfo) and the
/// other bundles are fetched, then LoadAssetBundle takes the game data out of them: the tours
/// (CGameFSM.SetTourData), the teams (CGameFSM.TeamData) and the player icons. Each step answers the FSM
/// on a later frame (AllEssAssetBundleDownloaded, AllOtherAssetBundleDownloaded, AllAssetBundleDownloaded).
/// This build ships no art: a bundle is a placeholder that is ready on the next frame, its data assets are
/// the game's text assets (Resources/JSONResources/ToursData, TeamData), and an icon is a blank texture
/// when its file is in Resources/PlayerIcons and null otherwise.
/// </summary>
public class AssetBundleManager : Singleton<AssetBundleManager>
{
    #region Constants
    private const string DATA_ASSETS_PATH = "JSONResources/";
    private const string TOURS_DATA_ASSET = "ToursData";
    private const string TEAM_DATA_ASSET = "TeamData";
    private const string PLAYER_ICONS_PATH = "PlayerIcons/";
    #endregion

    #region Variables
    private bool m_bDowloadingEssentialAssetBundles = false;
    private bool m_bDownloadingOtherAssetbundles = false;
    private readonly Dictionary<string, Texture2D> m_PlayerIconsPC = new Dictionary<string, Texture2D>();
    private readonly Dictionary<string, Texture2D> m_LoadedPlayerIcons = new Dictionary<string, Texture2D>();

    /// <summary>Version of the Stadium01 bundle shipped in StreamingAssets.</summary>
    public int stadium01version = 1;
    /// <summary>Version of the Stadium02 bundle shipped in StreamingAssets.</summary>
    public int stadium02version = 1;
    #endregion

    private AssetBundleManager()
    {
    }

    #region Properties
    /// <summary>
    /// True while the essential bundles are being fetched; LoadAssetBundle waits for it to clear.
    /// </summary>
    public bool DowloadingEssentialAssetBundles
    {
        get { return m_bDowloadingEssentialAssetBundles; }
        set { m_bDowloadingEssentialAssetBundles = value; }
    }

    /// <summary>
    /// True while the other bundles are being fetched.
    /// </summary>
    public bool DownloadingOtherAssetbundles
    {
        get { return m_bDownloadingOtherAssetbundles; }
        set { m_bDownloadingOtherAssetbundles = value; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Fetches the essential bundles, one a frame, advancing VersionData.CurrentEssAssetBundleIndex (the
    /// download popup shows it); then CGameFSM.AllEssAssetBundleDownloaded.
    /// </summary>
    public void LoadEssAssetBundle()
    {
        CGameFSM.Instance.StartCoroutine(LoadEssentialBundles());
    }

    /// <summary>
    /// Fetches the other bundles; then CGameFSM.AllOtherAssetBundleDownloaded.
    /// </summary>
    public void LoadOtherAssetBundle()
    {
        CGameFSM.Instance.StartCoroutine(LoadOtherBundles());
    }

    /// <summary>
    /// Once the essential bundles are in, takes the tours, the teams and the icons out of them; then
    /// CGameFSM.AllAssetBundleDownloaded.
    /// </summary>
    public void LoadAssetBundle()
    {
        CGameFSM.Instance.StartCoroutine(LoadBundleAssets());
    }

    /// <summary>
    /// The player icons of the PC build (from the scene), by texture name (the player's id).
    /// </summary>
    public void SetPlayerIconsPC(IEnumerable<Texture2D> a_PlayerIcons)
    {
        m_PlayerIconsPC.Clear();
        if (a_PlayerIcons == null)
        {
            return;
        }
        foreach (Texture2D l_icon in a_PlayerIcons)
        {
            if (l_icon != null)
            {
                m_PlayerIconsPC[l_icon.name] = l_icon;
            }
        }
        DebugUtils.Log("AssetBundleManager : " + m_PlayerIconsPC.Count + " PC player icons set", (int)DebugLev.TRACE, DebugCategory.ALL);
    }

    /// <summary>
    /// The icon of a player (by id): a PC icon, or one loaded from the icon bundle; null when there is none.
    /// </summary>
    public Texture2D GetPlayerIcon(string a_IconName)
    {
        Texture2D l_icon;
        if (m_PlayerIconsPC.TryGetValue(a_IconName, out l_icon) || m_LoadedPlayerIcons.TryGetValue(a_IconName, out l_icon))
        {
            return l_icon;
        }
        l_icon = Resources.Load(PLAYER_ICONS_PATH + a_IconName, typeof(Texture2D)) as Texture2D;
        if (l_icon != null)
        {
            m_LoadedPlayerIcons[a_IconName] = l_icon;
        }
        return l_icon;
    }

    /// <summary>
    /// Lets go of the icons loaded from the icon bundle (before a match); they load again when asked for.
    /// </summary>
    public void ReleaseImageAssets()
    {
        DebugUtils.Log("AssetBundleManager : releasing " + m_LoadedPlayerIcons.Count + " player icons", (int)DebugLev.TRACE, DebugCategory.ALL);
        m_LoadedPlayerIcons.Clear();
    }
    #endregion

    #region Coroutines
    private IEnumerator LoadEssentialBundles()
    {
        List<string> l_lstBundles = VersionData.Instance.EssAssestBundlesInfo ?? new List<string>();
        int l_iBundleCount = l_lstBundles.Count;
        CAssetBundleDownloadedPopupPage.m_TotalEssAssetBundleCount = l_iBundleCount;
        VersionData.CurrentEssAssetBundleIndex = 0;
        while (VersionData.CurrentEssAssetBundleIndex < l_iBundleCount)
        {
            yield return null;
            DebugUtils.Log("AssetBundleManager : essential asset bundle " + l_lstBundles[VersionData.CurrentEssAssetBundleIndex] + " ready", (int)DebugLev.TRACE, DebugCategory.ALL);
            VersionData.CurrentEssAssetBundleIndex++;
            CAssetBundleDownloadedPopupPage.m_DownloadedEssAssetBundleCount = VersionData.CurrentEssAssetBundleIndex;
        }
        yield return null;
        DebugUtils.Log("AssetBundleManager : " + l_iBundleCount + " essential asset bundles downloaded", (int)DebugLev.INFO, DebugCategory.ALL);
        CGameFSM.Instance.AllEssAssetBundleDownloaded();
    }

    private IEnumerator LoadOtherBundles()
    {
        yield return null;
        DebugUtils.Log("AssetBundleManager : other asset bundles downloaded", (int)DebugLev.INFO, DebugCategory.ALL);
        CGameFSM.Instance.AllOtherAssetBundleDownloaded();
    }

    private IEnumerator LoadBundleAssets()
    {
        do
        {
            yield return null;
        }
        while (m_bDowloadingEssentialAssetBundles);

        string l_strToursData = ReadDataAsset(TOURS_DATA_ASSET);
        if (l_strToursData != null)
        {
            CToursData l_toursData = ScriptableObject.CreateInstance<CToursData>();
            l_toursData.ReadFromJSONText(new JSON(l_strToursData));
            CGameFSM.Instance.SetTourData(l_toursData);
        }
        string l_strTeamData = ReadDataAsset(TEAM_DATA_ASSET);
        if (l_strTeamData != null)
        {
            CIGTeamManagement l_teamData = ScriptableObject.CreateInstance<CIGTeamManagement>();
            JsonConvert.PopulateObject(l_strTeamData, l_teamData);
            CGameFSM.Instance.TeamData = l_teamData;
        }
        DebugUtils.Log("AssetBundleManager : asset bundles loaded", (int)DebugLev.INFO, DebugCategory.ALL);
        CGameFSM.Instance.AllAssetBundleDownloaded();
    }
    #endregion

    #region Helpers
    /// <summary>
    /// The text of a data asset of the bundles, or null when it is missing.
    /// </summary>
    private string ReadDataAsset(string a_AssetName)
    {
        TextAsset l_asset = Resources.Load(DATA_ASSETS_PATH + a_AssetName, typeof(TextAsset)) as TextAsset;
        if (l_asset == null)
        {
            DebugUtils.Error("AssetBundleManager : " + a_AssetName + " is not in the asset bundles");
            return null;
        }
        return l_asset.text;
    }
    #endregion
}
