using UnityEngine;

namespace LORROTEC
{
	public static class CUtility
	{
		/// <summary>
		/// Logs an error when the object is null; execution goes on, as with CLog.Assert.
		/// </summary>
		public static void NullAssert(object a_object, string a_strMessage)
		{
			if (a_object == null || (a_object is Object && (Object)a_object == null))
			{
				Debug.LogError(a_strMessage);
			}
		}
	}
}
