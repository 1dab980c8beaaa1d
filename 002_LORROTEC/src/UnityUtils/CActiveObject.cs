using System;
using UnityEngine;

namespace UnityUtils
{
	/// <summary>
	/// An object of a customisable player and whether it is shown (CCustomizePlayer.SetActiveObject
	/// sets each object to its m_Active).
	/// </summary>
	[Serializable]
	public class CActiveObject
	{
		public GameObject m_Object;
		public bool m_Active;
	}
}
