/*
 * Builds the player model through its detail object, then shows or hides the listed objects by
 * skill type. Bowler passes false and Fielder passes true. Any other skill type leaves the objects
 * as they were, and a null model only logs.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityUtils;
using LORROTEC;

public class CCustomizePlayer : CObjectBehaviour
{
	public CPlayerModel m_PlayerModelDetail;
	public List<CActiveObject> m_lstGameObject;
		
	public CPlayerModel PlayerModelDetail { get { return m_PlayerModelDetail; }  }
		
	public void MakeWholeBodyByParts()
	{
		if (PlayerModelDetail != null)
		{
			PlayerModelDetail.MakeBatsmanPlayerModel();
			
			switch(PlayerModelDetail.m_SkillType)
			{
				case CPlayerModel.ESkillType.Bowler:
					SetActiveObject(false);
					break;
				
				case CPlayerModel.ESkillType.Fielder:
					SetActiveObject(true);
					break;
			}
		}
		else
		{
			DebugUtils.Log("Player Model is NULL can't make Model");
		}
	}
	
	public void SetActiveObject(bool a_bActive)
	{
		foreach(CActiveObject a_selGameObj in m_lstGameObject )
		{
			// An object stays active only when its flag equals the argument; a flag of true under
			// Bowler turns it off.
			a_selGameObj.m_Object.SetActive(a_selGameObj.m_Active == a_bActive);
		}
	}
}
