using System;

/// <summary>
/// The user's copy of a tour (world tour or world cup), made from the tour data of the asset bundle so
/// that the user's progress never changes the asset.
/// </summary>
[Serializable]
public class CWorldTourData
{
	#region Members
	CWorldTour m_Tour;
	#endregion

	#region Constructors
	public CWorldTourData(CWorldTour a_tour)
	{
		m_Tour = new CWorldTour(a_tour);
	}

	public CWorldTourData(CWorldTourData a_tourData)
	{
		m_Tour = new CWorldTour(a_tourData.Tour);
	}
	#endregion

	#region Properties
	public CWorldTour Tour
	{
		get { return m_Tour; }
	}
	#endregion

	/// <summary>
	/// Saves the progress of this tour in the user's game document: the world cup's stages when this
	/// is the world cup, else the world tour's season, fixture and match strings; the profile's save
	/// then sends the game document to the server.
	/// </summary>
	public void saveWorldTourData()
	{
		if (this == CGameFSM.Instance.WorldCupData)
		{
			Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);
		}
		else
		{
			Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldTourDataRC, true);
		}
		CUserProfileRC.Instance.SaveAllData(true);
	}
}
