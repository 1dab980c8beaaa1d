using UnityEngine;
using System.Collections.Generic;

public class CFielderAnimations : MonoBehaviour {
	public List<CFielderAnimationData> m_LstOfAnimations;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/// <summary>
/// Serializable so each entry of m_LstOfAnimations is shown and saved in the Unity Inspector.
/// </summary>
[System.Serializable]
public class CFielderAnimationData {
	public CAnimationEnums.FielderAnimation m_Animation;
	public int m_CatchFrameNumber;
	public int m_ThrowFrameNumber;
	public float m_TransformDistance;
	public Vector3 m_CatchPosition;
}
