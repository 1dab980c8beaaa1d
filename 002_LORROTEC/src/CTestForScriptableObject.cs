/*
 * A ScriptableObject asset holding only a CGameFSM reference.
 */
using UnityEngine;

public class CTestForScriptableObject : ScriptableObject {

	public CGameFSM m_FSM;
	
}
