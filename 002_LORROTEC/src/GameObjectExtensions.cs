using UnityEngine;

/// <summary>
/// Extensions of GameObject that the pages use to reach their widgets by name.
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// Returns the T component of the first object named a_strName among this object and its children
	/// at any depth, inactive ones included (a page hides its parts by deactivating them); null when
	/// there is none.
	/// </summary>
	public static T FindComponentsInChildren<T>(this GameObject a_GameObject, string a_strName) where T : Component
	{
		if (a_GameObject == null)
		{
			return null;
		}

		foreach (T aComponent in a_GameObject.GetComponentsInChildren<T>(true))
		{
			if (aComponent.gameObject.name == a_strName)
			{
				return aComponent;
			}
		}

		DebugUtils.Log("No " + typeof(T).Name + " named " + a_strName + " under " + a_GameObject.name, (int)DebugLev.TRACE, DebugCategory.ALL);
		return null;
	}
}
