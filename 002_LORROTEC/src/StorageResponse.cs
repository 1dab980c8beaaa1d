using System;
using com.shephertz.app42.paas.sdk.csharp;

namespace AssemblyCSharp
{
	/// <summary>
	/// The answer to StorageManager.InsertDRMUIDKey: the key document needs nothing back, so the answer is
	/// only logged.
	/// </summary>
	public class StorageResponse : App42CallBack
	{
		public void OnSuccess(object a_response)
		{
			DebugUtils.Log("StorageResponse.OnSuccess : " + a_response, (int)DebugLev.DEBUG, DebugCategory.ALL);
		}

		public void OnException(Exception a_exception)
		{
			DebugUtils.Log("StorageResponse.OnException : " + a_exception.Message, (int)DebugLev.WARNING, DebugCategory.ALL);
		}
	}
}
