using System;

/// <summary>
/// The silver a rewarded video gives (m_Currency) and the seconds before the next one is offered
/// (m_TimeSpan), as the promotion master writes them: {"m_Currency":"50","m_TimeSpan":"3600"}.
/// </summary>
[Serializable]
public class CGetSilverRewardPoints
{
	public string m_Currency = "0";
	public string m_TimeSpan = "0";

	public CGetSilverRewardPoints()
	{
	}

	public CGetSilverRewardPoints(JSON a_objJSON)
	{
		m_Currency = (string)a_objJSON["m_Currency"];
		m_TimeSpan = (string)a_objJSON["m_TimeSpan"];
	}
}
