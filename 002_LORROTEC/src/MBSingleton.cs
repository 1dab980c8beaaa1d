using UnityEngine;

/// <summary>
/// A MonoBehaviour of which the game holds one. Instance is the live one, found on first use or else
/// created on an object of its own that survives scene loads; a new instance is sent OnInstanceCreated.
/// </summary>
public class MBSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_Instance;

	public static T Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType<T>();
				if (s_Instance == null)
				{
					GameObject holder = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(holder);
					s_Instance = holder.AddComponent<T>();
					s_Instance.SendMessage("OnInstanceCreated", SendMessageOptions.DontRequireReceiver);
				}
			}
			return s_Instance;
		}
	}
}
