using System;
using UnityEngine;

namespace UnityUtils
{
	/// <summary>
	/// An object of a customisable player and whether it is shown on a fielder (CCustomizePlayer.SetActiveObject:
	/// a fielder shows the objects whose m_Active is set, a bowler the others).
	/// </summary>
	[Serializable]
	public class CActiveObject
	{
		public GameObject m_Object;
		public bool m_Active;
	}
}
