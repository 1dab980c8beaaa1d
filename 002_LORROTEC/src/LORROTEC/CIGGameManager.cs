using UnityEngine;

namespace LORROTEC
{
	/// <summary>
	/// A gameplay manager that CGameManager starts and updates. It registers itself in Awake; its start
	/// comes from CGameManager (m_bGenuineStart), not from the engine's Start.
	/// </summary>
	public class CIGGameManager : CObjectBehaviour
	{
		public bool m_bGenuineStart = false;

		protected virtual void Awake()
		{
			CGameManager.AddManager(this);
		}

		public override void DoStart()
		{
			if (m_bGenuineStart)
			{
				base.DoStart();
			}
		}
	}
}
