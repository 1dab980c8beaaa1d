using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The tour data asset: tour 0 is the world tour, tour 1 the world cup. The asset bundle loader hands
/// it to CGameFSM.SetTourData; ReadFromJSONText fills it from the game's JSONResources/ToursData,
/// {"ver":"1","m_lstOfTours":[CWorldTour,..]}.
/// </summary>
public class CToursData : ScriptableObject
{
	public List<CWorldTour> m_lstOfTours = new List<CWorldTour>();

	public List<CWorldTour> ReadFromJSONText(JSON a_objJSON)
	{
		m_lstOfTours = ((IEnumerable)a_objJSON["m_lstOfTours"]).OfType<JSON>().Select(aTour => new CWorldTour(aTour)).ToList();
		DebugUtils.Log("CToursData: " + m_lstOfTours.Count + " tours", 5, DebugCategory.ALL);
		return m_lstOfTours;
	}
}
