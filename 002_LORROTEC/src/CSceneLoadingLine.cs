/*
 * Stretches a loading line across the screen in proportion to the progress of whatever operation
 * CSceneLoadingHandler currently exposes.
 */
using UnityEngine;

public class CSceneLoadingLine : MonoBehaviour 
{
	private UITexture m_lineTexture;
	
	private float m_maxWidth;

	private AsyncOperation aOp;

	// Use this for initialization
	void Awake () 
	{
		m_lineTexture = GetComponent<UITexture> ();
		m_maxWidth = Screen.width;
	}
	
	// Update is called once per frame
	void Update () 
	{
		aOp = MBSingleton<CSceneLoadingHandler>.Instance.aOp;
		if (aOp != null)
		{
			UpdateLineLength (aOp.progress);
		}
	}
	
	private void UpdateLineLength(float aValue)
	{
		// Width is screen width times progress, never below 2 pixels. For example, 1080 times 0.5
		// gives 540.
		m_lineTexture.width = (int)((m_maxWidth*aValue) > 2 ? (m_maxWidth*aValue) : 2);
		transform.position = new Vector3(0,
		                                 transform.position.y, transform.position.z);
	}
}
