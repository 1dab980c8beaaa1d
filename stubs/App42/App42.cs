// Stand-in for the App42 (ShepHertz) C# SDK, root namespace: the callback interface, the exception the
// services fail with, the response base, App42API and ServiceAPI (the service factories). The backend that
// answers is in Backend.cs.
using System;
using com.shephertz.app42.paas.sdk.csharp.abTest;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.timer;
using com.shephertz.app42.paas.sdk.csharp.upload;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public interface App42CallBack
    {
        void OnSuccess(object response);
        void OnException(Exception e);
    }

    /// <summary>Every failure a service reports. Message is the App42 fault JSON
    /// ({"app42Fault":{"httpErrorCode":..,"appErrorCode":..,"message":..,"details":..}}), or plain text when offline.</summary>
    public class App42Exception : Exception
    {
        readonly int m_HttpErrorCode;
        readonly int m_AppErrorCode;

        public App42Exception(string detailMessage, int httpErrorCode, int appErrorCode) : base(detailMessage)
        {
            m_HttpErrorCode = httpErrorCode;
            m_AppErrorCode = appErrorCode;
        }

        public int GetAppErrorCode() { return m_AppErrorCode; }
        public int GetHttpErrorCode() { return m_HttpErrorCode; }
        public string GetMessage() { return Message; }
    }

    /// <summary>Base of every success response: ToString() is the raw App42 JSON envelope the server sent.</summary>
    public class App42Response
    {
        internal string m_StrResponse;
        public override string ToString() { return m_StrResponse; }
    }

    public static class App42API
    {
        /// <summary>The stand-in checks no keys.</summary>
        public static void Initialize(string apiKey, string secretKey) { }

        public static UserService BuildUserService() { return new UserService(); }
    }

    public class ServiceAPI
    {
        /// <summary>The stand-in checks no keys.</summary>
        public ServiceAPI(string apiKey, string secretKey) { }

        public StorageService BuildStorageService() { return new StorageService(); }
        public UserService BuildUserService() { return new UserService(); }
        public TimerService BuildTimerService() { return new TimerService(); }
        public ABTestService BuildABTestService() { return new ABTestService(); }
        public UploadService BuildUploadService() { return new UploadService(); }
    }
}
