// Stand-in for the App42 SDK's storage namespace (com.shephertz.app42.paas.sdk.csharp.storage): the JSON
// document service, its Storage response and the query builder, backed by the file store in Backend.cs.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
    public class StorageService
    {
        internal StorageService() { }

        public void InsertJSONDocument(string dbName, string collectionName, string json, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () =>
            {
                List<Record> records = Store.Read(dbName, collectionName);
                Record record = Store.NewRecord((JObject)Store.Parse(json));
                records.Add(record);
                Store.Write(dbName, collectionName, records);
                return new Storage(dbName, collectionName, new[] { record });
            });
        }

        public void FindAllDocuments(string dbName, string collectionName, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () =>
            {
                List<Record> records = Store.Read(dbName, collectionName);
                if (records.Count == 0) throw App42Backend.Fault(404, 2601, "Not Found", "Collection '" + collectionName + "' holds no document.");
                return new Storage(dbName, collectionName, records);
            });
        }

        /// <summary>Fails with 2601 when no document has the key with that value.</summary>
        public void FindDocumentByKeyValue(string dbName, string collectionName, string key, object value, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () =>
            {
                List<Record> found = Store.Read(dbName, collectionName).Where(r => Store.Matches(r.doc, key, value)).ToList();
                if (found.Count == 0) throw App42Backend.Fault(404, 2601, "Not Found", "Document(s) by key '" + key + "' and value '" + value + "' do not exist.");
                return new Storage(dbName, collectionName, found);
            });
        }

        /// <summary>Fails with 2608 when the query matches no document.</summary>
        public void FindDocumentsByQuery(string dbName, string collectionName, Query query, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () =>
            {
                List<Record> found = Store.Read(dbName, collectionName).Where(r => query.Matches(r.doc)).ToList();
                if (found.Count == 0) throw App42Backend.Fault(404, 2608, "Not Found", "No document in collection '" + collectionName + "' matches the query.");
                return new Storage(dbName, collectionName, found);
            });
        }

        /// <summary>Replaces the body of the first document whose key holds the value, or inserts one; answers
        /// with the saved document.</summary>
        public void SaveOrUpdateDocumentByKeyValue(string dbName, string collectionName, string key, string value, string json, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () => SaveOrUpdate(dbName, collectionName, key, value, (JObject)Store.Parse(json)));
        }

        public void SaveOrUpdateDocumentByKeyValue(string dbName, string collectionName, string key, string value, Dictionary<string, object> json, App42CallBack callBack)
        {
            string text = JsonConvert.SerializeObject(json);
            App42Backend.Answer(callBack, () => SaveOrUpdate(dbName, collectionName, key, value, (JObject)Store.Parse(text)));
        }

        /// <summary>Adds or replaces the given keys in the document with that id.</summary>
        public void AddOrUpdateKeys(string dbName, string collectionName, string docId, string json, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () =>
            {
                JObject keys = (JObject)Store.Parse(json);
                List<Record> records = Store.Read(dbName, collectionName);
                Record record = records.FirstOrDefault(r => r.docId == docId);
                if (record == null) throw App42Backend.Fault(404, 2602, "Not Found", "Document by the Id '" + docId + "' does not exist.");
                foreach (JProperty property in keys.Properties()) record.doc[property.Name] = property.Value;
                record.updatedAt = Store.Now();
                Store.Write(dbName, collectionName, records);
                return new Storage(dbName, collectionName, new[] { record });
            });
        }

        static Storage SaveOrUpdate(string dbName, string collectionName, string key, string value, JObject body)
        {
            List<Record> records = Store.Read(dbName, collectionName);
            Record record = records.FirstOrDefault(r => Store.Matches(r.doc, key, value));
            if (record == null)
            {
                record = Store.NewRecord(body);
                records.Add(record);
            }
            else
            {
                record.doc = body;
                record.updatedAt = Store.Now();
            }
            Store.Write(dbName, collectionName, records);
            return new Storage(dbName, collectionName, new[] { record });
        }
    }

    /// <summary>A storage answer: its documents, and as ToString() the raw envelope
    /// {"app42":{"response":{"success":true,"storage":{"dbName":..,"collectionName":..,"jsonDoc":[..]}}}}.</summary>
    public class Storage : App42Response
    {
        readonly List<JSONDocument> m_JsonDocList = new List<JSONDocument>();
        readonly string m_CollectionName;

        internal Storage(string dbName, string collectionName, IEnumerable<Record> records)
        {
            m_CollectionName = collectionName;
            JArray jsonDoc = new JArray();
            foreach (Record record in records)
            {
                m_JsonDocList.Add(new JSONDocument(record));
                JObject doc = (JObject)record.doc.DeepClone();
                doc["_id"] = new JObject { { "$oid", record.docId } };
                doc["_$createdAt"] = record.createdAt;
                doc["_$updatedAt"] = record.updatedAt;
                jsonDoc.Add(doc);
            }
            JObject storage = new JObject { { "dbName", dbName }, { "collectionName", collectionName }, { "jsonDoc", jsonDoc } };
            m_StrResponse = App42Backend.Envelope("storage", storage);
        }

        public IList<JSONDocument> GetJsonDocList() { return m_JsonDocList; }

        public string GetCollectionName() { return m_CollectionName; }

        public class JSONDocument
        {
            readonly string m_DocId;
            readonly string m_JsonDoc;
            readonly string m_UpdatedAt;

            internal JSONDocument(Record record)
            {
                m_DocId = record.docId;
                m_JsonDoc = record.doc.ToString(Formatting.None);
                m_UpdatedAt = record.updatedAt;
            }

            public string GetDocId() { return m_DocId; }

            /// <summary>The document body as JSON text (without the server's _id and time fields).</summary>
            public string GetJsonDoc() { return m_JsonDoc; }

            /// <summary>ISO 8601 UTC, e.g. 2024-05-01T10:00:00.000Z.</summary>
            public string GetUpdatedAt() { return m_UpdatedAt; }
        }
    }

    /// <summary>A leaf (key EQUALS value) or two queries joined by AND / OR.</summary>
    public class Query
    {
        internal string m_Key;
        internal object m_Value;
        internal Operator m_Operator;
        internal Query m_Left;
        internal Query m_Right;

        internal bool Matches(JObject doc)
        {
            // In this stub a leaf always tests equality, whatever operator it was built with, and
            // Operator offers only EQUALS, AND and OR; the App42 SDK's query builder also supports
            // comparisons such as greater-than, less-than and like.
            if (m_Left == null) return Store.Matches(doc, m_Key, m_Value);
            if (m_Operator == Operator.OR) return m_Left.Matches(doc) || m_Right.Matches(doc);
            return m_Left.Matches(doc) && m_Right.Matches(doc);
        }
    }

    public enum Operator { EQUALS, AND, OR }

    public static class QueryBuilder
    {
        /// <summary>Only EQUALS is stood in for (the one the game builds).</summary>
        public static Query Build(string key, object value, Operator op)
        {
            return new Query { m_Key = key, m_Value = value, m_Operator = op };
        }

        public static Query CompoundOperator(Query q1, Operator op, Query q2)
        {
            return new Query { m_Left = q1, m_Operator = op, m_Right = q2 };
        }
    }
}
