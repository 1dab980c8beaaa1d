/*
 * Downloads offer images from their URLs on a coroutine and keeps each successfully loaded texture
 * in a shared list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LoadImage : MBSingleton<LoadImage> , ISingleton 
{
	public List<Texture> Images;

	#region Methods
	public void OnInstanceCreated()
	{
		// Starts empty when the singleton is created.
		Images = new List<Texture> ();	
	}

	public void DownLoadImage(Offer off)
	{
		StartCoroutine (DownloadImage(off));
	}

	IEnumerator DownloadImage(Offer off)
	{
		// Yields once per frame until the request finishes; a texture is added only when there is
		// no error.
		using (WWW wwwData = new WWW(off.ImageUrl))
		{
			while(!wwwData.isDone)
			{
				yield return null;
			}

			if(wwwData.error == null)
			{
				Images.Add(wwwData.texture);
			}
			else
			{
				Debug.Log( "Data fail");
			}
		}
	}

	#endregion
}
