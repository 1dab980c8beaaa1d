// Stand-in for the App42 cloud itself (ShepHertz's servers), in process. Not part of the SDK's API: where
// its files are, the document store on local files, and the dispatch that answers an App42CallBack at the
// start of the next frame (UnityEngine.Engine.Post).
//
// Store: <StorePath>/<dbName>/<collection>.json, one file per collection, a JSON array of records
//     {"docId":"<24 hex>","createdAt":"<ISO UTC>","updatedAt":"<ISO UTC>","doc":{ ...the document body... }}
//   Users are kept the same way in <StorePath>/App42/Users.json, with bodies
//     {"userName":"..","password":"..","email":"..","forceClearCache":false,"forceClearData":false}.
// Seed: <SeedPath>/<dbName>/<collection>.json, a JSON array of plain document bodies (or one object), e.g.
//     <SeedPath>/MAIN/MasterTableData.json = [{"fid":"ver-101",...},{"fid":"wdm-101","ver":"1","events":[..]}]
//     <SeedPath>/App42/Users.json           = [{"userName":"u1","password":"p","email":"u1@example.org"}]
//   When a collection's store file does not exist yet, it is created from the seed file of the same relative
//   path (docIds and times are given on load). A collection with neither file is empty. The licence store
//   (DRMKeysCollection) holds no key: it is never seeded, never read from a file, and refuses every write.
// Upload: every file directly in <UploadPath> is an uploaded file, named by its file name (see Upload.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public static class App42Backend
    {
        internal const string LicenceCollection = "DRMKeysCollection";

        /// <summary>The store's folder: persistentDataPath/App42.</summary>
        public static string StorePath { get { return Path.Combine(Application.persistentDataPath, "App42"); } }

        /// <summary>The seed folder an empty store is filled from: App42Seed beside the program.</summary>
        public static string SeedPath { get { return Path.Combine(AppContext.BaseDirectory, "App42Seed"); } }

        /// <summary>The folder whose files the upload service lists: App42Upload beside the program.</summary>
        public static string UploadPath { get { return Path.Combine(AppContext.BaseDirectory, "App42Upload"); } }

        /// <summary>The phone has no network (Application.internetReachability): every call fails (later) with app error code 0.</summary>
        public static bool Offline { get { return Application.internetReachability == NetworkReachability.NotReachable; } }

        /// <summary>Does the request's work now and answers the callback at the start of the next frame.</summary>
        internal static void Answer(App42CallBack callBack, Func<object> work)
        {
            object response = null;
            App42Exception error = null;
            if (Offline) error = new App42Exception("Connection failed: the network is not reachable.", 0, 0);
            else
            {
                try { response = work(); }
                catch (App42Exception e) { error = e; }
                catch (JsonException e) { error = Fault(400, 1400, "Bad Request", "The request parameters are invalid. " + e.Message); }
            }
            Engine.Post(() =>
            {
                if (error != null) callBack.OnException(error);
                else callBack.OnSuccess(response);
            });
        }

        internal static App42Exception Fault(int httpErrorCode, int appErrorCode, string message, string details)
        {
            JObject fault = new JObject
            {
                { "app42Fault", new JObject { { "httpErrorCode", httpErrorCode }, { "appErrorCode", appErrorCode }, { "message", message }, { "details", details } } }
            };
            return new App42Exception(fault.ToString(Formatting.None), httpErrorCode, appErrorCode);
        }

        /// <summary>The raw success envelope: {"app42":{"response":{"success":true,"name":body}}}.</summary>
        internal static string Envelope(string name, JToken body)
        {
            JObject response = new JObject { { "success", true }, { name, body } };
            return new JObject { { "app42", new JObject { { "response", response } } } }.ToString(Formatting.None);
        }
    }

    /// <summary>One stored document.</summary>
    internal sealed class Record
    {
        public string docId;
        public string createdAt;
        public string updatedAt;
        public JObject doc;
    }

    /// <summary>The document store on local files (layout at the top of this file).</summary>
    internal static class Store
    {
        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None, Formatting = Formatting.Indented };

        internal static string Now() { return DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture); }

        /// <summary>Parses JSON text without turning date-like strings into dates.</summary>
        internal static JToken Parse(string json)
        {
            return JsonConvert.DeserializeObject<JToken>(json, s_Settings);
        }

        internal static Record NewRecord(JObject body)
        {
            string now = Now();
            return new Record { docId = Guid.NewGuid().ToString("N").Substring(0, 24), createdAt = now, updatedAt = now, doc = body };
        }

        static string FileOf(string root, string dbName, string collectionName)
        {
            return Path.Combine(root, dbName, collectionName + ".json");
        }

        internal static List<Record> Read(string dbName, string collectionName)
        {
            if (collectionName == App42Backend.LicenceCollection) return new List<Record>();
            string file = FileOf(App42Backend.StorePath, dbName, collectionName);
            if (File.Exists(file)) return JsonConvert.DeserializeObject<List<Record>>(File.ReadAllText(file), s_Settings);

            List<Record> records = new List<Record>();
            string seed = FileOf(App42Backend.SeedPath, dbName, collectionName);
            if (!File.Exists(seed)) return records;
            JToken bodies = Parse(File.ReadAllText(seed));
            if (bodies is JObject) bodies = new JArray(bodies);
            foreach (JObject body in bodies.Children<JObject>()) records.Add(NewRecord(body));
            Write(dbName, collectionName, records);
            return records;
        }

        internal static void Write(string dbName, string collectionName, List<Record> records)
        {
            if (collectionName == App42Backend.LicenceCollection)
            {
                throw App42Backend.Fault(401, 1401, "Unauthorized", "Client is not authorized");
            }
            string file = FileOf(App42Backend.StorePath, dbName, collectionName);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(records, s_Settings));
        }

        /// <summary>A document matches when its field holds the value (compared as text).</summary>
        internal static bool Matches(JObject doc, string key, object value)
        {
            JValue field = doc[key] as JValue;
            return field != null && Convert.ToString(field.Value, CultureInfo.InvariantCulture) == Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
