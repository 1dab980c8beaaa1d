using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The promotion master's values (document "promo2-101", or JSONResources/PromotionData): the
/// campaigns by region and the rewarded video's silver. Read from {"ver":"1",
/// "GetSilverRewardPoints":CGetSilverRewardPoints,"Campaigns":[PromoCampaign,..]}.
/// </summary>
[Serializable]
public class CPromotionalPopupValues
{
	#region Members
	public List<PromoCampaign> m_lstCampaigns = new List<PromoCampaign>();
	public CGetSilverRewardPoints aGetSilverRewardPoints = new CGetSilverRewardPoints();
	#endregion

	/// <summary>
	/// Replaces the values with those of a_objJSON; a missing part leaves its defaults.
	/// </summary>
	public void ReadFromJSONText(JSON a_objJSON)
	{
		m_lstCampaigns = new List<PromoCampaign>();
		if (a_objJSON.ContainsKey("Campaigns"))
		{
			((IEnumerable)a_objJSON["Campaigns"]).OfType<JSON>().ToList().ForEach(
				aCampaign => m_lstCampaigns.Add(new PromoCampaign(aCampaign)));
		}
		if (a_objJSON.ContainsKey("GetSilverRewardPoints"))
		{
			aGetSilverRewardPoints = new CGetSilverRewardPoints(a_objJSON["GetSilverRewardPoints"]);
		}
		DebugUtils.Log("CPromotionalPopupValues: " + m_lstCampaigns.Count + " campaigns", 5, DebugCategory.ALL);
	}

	/// <summary>
	/// The first campaign of region a_region that this game version (a_fGameVersion) may run, i.e.
	/// whose m_gameVersion is not above it; null when there is none.
	/// </summary>
	public PromoCampaign GetCampaign(PromoCampaign.Regions a_region, float a_fGameVersion)
	{
		return m_lstCampaigns.FirstOrDefault(aCampaign => aCampaign.m_region == a_region && aCampaign.m_gameVersion <= a_fGameVersion);
	}
}
