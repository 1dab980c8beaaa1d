/*
 * At Start, takes a page on the same object through its setup, show, start and load-complete steps
 * by hand, in that order.
 */
using UnityEngine;

public class CUITester : MonoBehaviour
{
	private void Start()
	{
        CUIPage page = GetComponent<CUIPage>(); 
        if (page != null)
        {
            page.Initialize();
            page.Instantiations();
            page.ShowPage();
            page.DoStart();
            page.DownloadingComplete(); 
        }
	}

	private void Update ()
	{
				
	}
}
