/*
 * Handles the results of App42 A/B test requests. When the pending token is ABTestData, a
 * successful response has its test name, its first variant's name and that variant's profile JSON
 * handed to ABTestData, and a test impression is posted through CDMOEventPost. A failed request
 * logs a message chosen by its App42 app error code and clears the initialized flag. ReInitialize,
 * run from OnInstanceCreated, builds the A/B test service from NetworkManager's ServiceAPI, but
 * only while NetworkManager reports being online.
 */
#region Using Directives
using UnityEngine;
using System;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.abTest;
#endregion

public class ABTestManager : Singleton<ABTestManager>, App42CallBack
{
	#region Data members

	public static class ABTest_Data
	{
        private static string m_strMasterDataTableFileName = string.Empty;
        public static string MasterDataTableFileName
        {
            get
            {
                // Any null or empty stored name is replaced by "MasterTableData" on the next read,
                // so assigning null or an empty string restores the default.
                if (string.IsNullOrEmpty(m_strMasterDataTableFileName))
                {
                    m_strMasterDataTableFileName = "MasterTableData";
                }
                return m_strMasterDataTableFileName;
            }
            set
            {
                m_strMasterDataTableFileName = value;
            }
        }
	}

	private ABTestService m_servABTest;
	private bool m_bIsInitialized = false;
	/// <summary>
	/// Decides which branch OnSuccess takes: ABTestData forwards the result, VariantData does
	/// nothing and none matches no case.
	/// </summary>
	private ABTestTokenType m_ABTestToken;
	#endregion // Data members
	
	#region Public methods
	// Getters and Setters	
    private enum ABTestTokenType
	{
		none                                    =   0,
		ABTestData                              =   1,
		VariantData                             =   2
	}

	public bool IsInitialized
	{
		get { return false; }
	}
    #endregion

	#region Implements App42CallBack
	public void OnSuccess(object response)
	{
		DebugUtils.Log("ABTestManager -> OnSuccess() called", 3, DebugCategory.ALL);
		DebugUtils.Log("response: " + response, 3, DebugCategory.ALL);
		// A direct cast, so a response of any other type throws InvalidCastException instead of
		// giving null.
		ABTest abTest = (com.shephertz.app42.paas.sdk.csharp.abTest.ABTest)response;
		string abTestName = abTest.GetName();

		DebugUtils.Log("ABTest Name : " + abTestName, 3, DebugCategory.ALL);
		// Only element 0 of the variant list is ever read; an empty list makes this index access
		// throw before the switch is reached.
		DebugUtils.Log("Variant Name : " + abTest.GetVariantList()[0].GetName(), 3, DebugCategory.ALL);
		DebugUtils.Log("ProfileJSON  : " + abTest.GetVariantList()[0].GetProfileJSON(), 3, DebugCategory.ALL);

		switch (m_ABTestToken)
		{
		case ABTestTokenType.ABTestData:
            ABTestData.Instance.LoadDataCallBack(abTest.GetName(), abTest.GetVariantList()[0].GetName(), new JSON(abTest.GetVariantList()[0].GetProfileJSON()));
            // The impression is posted with a count of 1, right after the variant data has been
            // handed to ABTestData.
            Singleton<CDMOEventPost>.Instance.PostTestImpression(abTest.GetName(), abTest.GetVariantList()[0].GetName(), 1);
			break;
		
		case ABTestTokenType.VariantData:

			break;
		}
	}
	
	public void OnException(Exception ex)
	{
		// A direct cast, so the exception passed in must be an App42Exception.
		App42Exception app42Ex = (App42Exception)ex;
		int appErrorCode  = app42Ex.GetAppErrorCode();
		int httpErrorCode = app42Ex.GetHttpErrorCode();
		
		DebugUtils.Log("OnException -> httpErrorCode: " + httpErrorCode + "\tappErrorMsg : " + app42Ex.Message, 3, DebugCategory.ALL);
		
		switch (appErrorCode)
		{
		// Codes 1400 and 5800 log the same text; any code not listed falls to the default branch
		// and logs the SDK message.
		case 1400:
			DebugUtils.Error("ABTestManagerException: NOT FOUND - Test either does not exist or it is not active.");
			break;

        case 5800:
            DebugUtils.Error("ABTestManagerException: NOT FOUND - Test either does not exist or it is not active.");
            break;

		case 1401:
			DebugUtils.Error("ABTestManagerException: UNAUTHORIZED - Client is not authorized");
			break;
			
        case 1500:
            DebugUtils.Error("ABTestManagerException: INTERNAL SERVER ERROR - Internal Server Error. Please try again.");
			break;

        case 5801:
	        DebugUtils.Error("ABTestManagerException: NOT FOUND - Variant Not defined in given test.");
            break;

        case 5802:
	        DebugUtils.Error("ABTestManagerException: BAD REQUEST - Variant Division Does Not Equal to 100.");
            break;

        case 5803:
            DebugUtils.Error("ABTestManagerException: BAD REQUEST - The request parameters are invalid. Goal Achieved is not applicable for Data-driven type..");
			break;

		default:
			DebugUtils.Error("ABTestManager Unhandled Exception: " + app42Ex.GetMessage());
			break;
		}

        // Every failure, whatever its code, leaves the manager marked as not initialized.
        m_bIsInitialized = false;
	}
	#endregion // Implements App42CallBack
	
	#region Utility methods
    private ABTestManager()
	{
	}

    public void OnInstanceCreated()
	{
		ReInitialize();
	}
	
	public void ReInitialize()
	{
        // While offline nothing is built and m_servABTest keeps its earlier value, which is null
        // on the first call.
        if (!Singleton<NetworkManager>.Instance.IsOnline)
			return;

        DebugUtils.Log("ABTestManager Initialized", 3, DebugCategory.ALL);
		m_bIsInitialized = false;
        m_servABTest = Singleton<NetworkManager>.Instance.ServiceAPI.BuildABTestService();
	}

    public void GetABTestData(string a_strTestName)
    {
		DebugUtils.Log("GetABTest Called ABTestName ->" + a_strTestName, 3, DebugCategory.ALL);
    }

	public void GetVariantData(string a_strVariantName)
	{
	}
	#endregion // Utility methods
}
