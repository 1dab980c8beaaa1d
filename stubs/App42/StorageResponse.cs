// Stand-in for AssemblyCSharp.StorageResponse, a project callback missing from the scripts that StorageManager
// passes to InsertJSONDocument (for the licence store, which refuses it): it prints the answer.
using System;
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;

namespace AssemblyCSharp
{
    public class StorageResponse : App42CallBack
    {
        public void OnSuccess(object response) { Debug.Log("StorageResponse.OnSuccess: " + response); }
        public void OnException(Exception e) { Debug.Log("StorageResponse.OnException: " + e.Message); }
    }
}
