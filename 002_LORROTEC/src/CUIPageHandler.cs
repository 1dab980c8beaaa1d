using UnityEngine;
using System.Collections.Generic;

//This class handlers the task of displying the main menu pages on the screen
public class CUIPageHandler : MonoBehaviour 
{
	public SceneLoadType m_sceneLoadType = SceneLoadType.Normal;
	public enum SceneLoadType {Normal, Additive};
	//main menu page prefabs
	public List<CUIPage> m_listOfPages;
	//list of active pages in the  main menu 
	private List<GameObject> m_listOfActivePages;
	public List<CUIPage> ListOfPages
	{
		get{return m_listOfPages;}
	}
	
	/// <summary>
	/// A fresh copy of every page prefab is made on each enable, and the prefabs themselves are
	/// left unchanged.
	/// </summary>
	void OnEnable()
	{
		if(ListOfPages != null)
		{
			m_listOfActivePages = new List<GameObject>();
			foreach(CUIPage page in ListOfPages)
			{
				m_listOfActivePages.Add(Instantiate(page.gameObject));
			}
		}
	}

	/// <summary>
	/// Only the copies made in OnEnable are destroyed here.
	/// </summary>
	void OnDisable()
	{
		LORROTEC.CLog.Println("Disable whole main menu");
		if(m_listOfActivePages != null)
		{
			foreach(GameObject page in m_listOfActivePages)
			{
				Destroy(page);
			}
		}
	}
}
