using UnityEngine;

/// <summary>
/// A CObjectBehaviour of which the scene holds one. Instance is the live one in the loaded scenes, found
/// on first use (subclasses declare their own Awake, which would hide one here); it is null while no
/// scene holds it.
/// </summary>
public class CObjectBehaviourSingleton<T> : CObjectBehaviour where T : CObjectBehaviour
{
	private static T s_Instance;

	public static T Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType<T>();
			}
			return s_Instance;
		}
	}
}
