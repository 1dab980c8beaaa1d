/// <summary>
/// The gameplay manager CGameFSM.AssetDownloadManager finds among CGameManager's managers; the downloads
/// themselves are done by AssetBundleManager and UploadManager.
/// </summary>
public class CAssetDownloadManager : LORROTEC.CIGGameManager
{
}
