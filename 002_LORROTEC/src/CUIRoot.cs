/*
 * Hands this object's UIRoot and its first child UICamera, or null if there is none, to the game
 * state machine on wake.
 */
using System.Linq;
using UnityEngine;

public class CUIRoot : MonoBehaviour
{
	private void Awake()
	{
		if (CGameFSM.Instance != null)
		{
			CGameFSM.Instance.UIRoot = GetComponent<UIRoot>();
			CGameFSM.Instance.UICamera = ((GetComponentsInChildren<UICamera>()).ToList<UICamera>()).FirstOrDefault();
		}
	}

	private void Update ()
	{
				
	}
}
