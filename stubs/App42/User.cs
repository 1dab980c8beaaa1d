// Stand-in for the App42 SDK's user namespace (com.shephertz.app42.paas.sdk.csharp.user): accounts kept in
// the file store (collection App42/Users, see Backend.cs), with the game's custom calls
// (AuthenticateWithAdditionalData and the force-clear flags). A user is found by user name or by email.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.shephertz.app42.paas.sdk.csharp.user
{
    public class UserService
    {
        const string Db = "App42";
        const string Collection = "Users";

        internal UserService() { }

        /// <summary>Fails with 2001 when the user name is taken, 2005 when the email is.</summary>
        public void CreateUser(string uName, string pwd, string emailAddress, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () =>
            {
                List<Record> users = Store.Read(Db, Collection);
                if (users.Any(r => (string)r.doc["userName"] == uName))
                    throw App42Backend.Fault(400, 2001, "Bad Request", "The request parameters are invalid. User by the name '" + uName + "' already exists.");
                if (users.Any(r => (string)r.doc["email"] == emailAddress))
                    throw App42Backend.Fault(400, 2005, "Bad Request", "The request parameters are invalid. User with emailId '" + emailAddress + "' already exists.");
                Record user = Store.NewRecord(new JObject
                {
                    { "userName", uName }, { "password", pwd }, { "email", emailAddress }, { "forceClearCache", false }, { "forceClearData", false }
                });
                users.Add(user);
                Store.Write(Db, Collection, users);
                return new User(user.doc);
            });
        }

        /// <summary>Fails with 2002 for an unknown user or a wrong password.</summary>
        public void Authenticate(string uName, string pwd, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () => new User(Login(uName, pwd).doc));
        }

        /// <summary>Authenticate, answering the user with the force-clear flags.</summary>
        public void AuthenticateWithAdditionalData(string uName, string pwd, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () => new User(Login(uName, pwd).doc));
        }

        /// <summary>Gives the user a new password and "mails" it (prints it). Fails with 2000 for an unknown user.</summary>
        public void ResetUserPassword(string uName, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () =>
            {
                List<Record> users = Store.Read(Db, Collection);
                Record user = Find(users, uName);
                string password = Guid.NewGuid().ToString("N").Substring(0, 8);
                user.doc["password"] = password;
                user.updatedAt = Store.Now();
                Store.Write(Db, Collection, users);
                Debug.Log("[App42] mail to " + (string)user.doc["email"] + ": the new password of " + (string)user.doc["userName"] + " is " + password);
                return new User(user.doc);
            });
        }

        /// <summary>Sets the flag and answers the user as stored (the flag as just written).</summary>
        public void UpdateForceClearCache(string uName, bool value, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () => SetFlag(uName, "forceClearCache", value));
        }

        public void UpdateForceClearData(string uName, bool value, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () => SetFlag(uName, "forceClearData", value));
        }

        static Record Login(string uName, string pwd)
        {
            Record user = Store.Read(Db, Collection).FirstOrDefault(r => Is(r, uName));
            if (user == null || (string)user.doc["password"] != pwd)
                throw App42Backend.Fault(404, 2002, "Not Found", "UserName/Password did not match. Authentication Failed.");
            return user;
        }

        static User SetFlag(string uName, string flag, bool value)
        {
            List<Record> users = Store.Read(Db, Collection);
            Record user = Find(users, uName);
            user.doc[flag] = value;
            user.updatedAt = Store.Now();
            Store.Write(Db, Collection, users);
            return new User(user.doc);
        }

        static Record Find(List<Record> users, string uName)
        {
            Record user = users.FirstOrDefault(r => Is(r, uName));
            if (user == null) throw App42Backend.Fault(404, 2000, "Not Found", "User by the name '" + uName + "' does not exist.");
            return user;
        }

        static bool Is(Record user, string uName)
        {
            return (string)user.doc["userName"] == uName || (string)user.doc["email"] == uName;
        }
    }

    /// <summary>A user answer; ToString() is {"app42":{"response":{"success":true,"users":{"user":{..}}}}}.</summary>
    public class User : App42Response
    {
        readonly string m_UserName;
        readonly string m_Email;
        readonly bool m_ForceClearCache;
        readonly bool m_ForceClearData;

        internal User(JObject doc)
        {
            m_UserName = (string)doc["userName"];
            m_Email = (string)doc["email"];
            m_ForceClearCache = (bool?)doc["forceClearCache"] ?? false;
            m_ForceClearData = (bool?)doc["forceClearData"] ?? false;
            JObject user = new JObject
            {
                { "userName", m_UserName }, { "email", m_Email }, { "forceClearCache", m_ForceClearCache }, { "forceClearData", m_ForceClearData }
            };
            m_StrResponse = App42Backend.Envelope("users", new JObject { { "user", user } });
        }

        public string GetUserName() { return m_UserName; }
        public string GetEmail() { return m_Email; }
        public bool GetForceClearCache() { return m_ForceClearCache; }
        public bool GetForceClearData() { return m_ForceClearData; }
    }
}
