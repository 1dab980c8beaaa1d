// Stand-in for the App42 SDK's upload namespace (com.shephertz.app42.paas.sdk.csharp.upload): the files
// "uploaded" to the cloud are the files in App42Backend.UploadPath; a file's name is its file name and its URL
// is a file:// URL to it (the WWW stand-in reads local files).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.upload
{
    public class UploadService
    {
        internal UploadService() { }

        /// <summary>Matches the file name with or without its extension; fails with 2101 when none does.</summary>
        public void GetFileByName(string name, App42CallBack callBack)
        {
            App42Backend.Answer(callBack, () =>
            {
                List<string> files = Files().Where(f => Path.GetFileName(f) == name || Path.GetFileNameWithoutExtension(f) == name).Take(1).ToList();
                if (files.Count == 0) throw App42Backend.Fault(404, 2101, "Not Found", "File by the name '" + name + "' does not exist.");
                return new Upload(files);
            });
        }

        static IEnumerable<string> Files()
        {
            string folder = App42Backend.UploadPath;
            return Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f) : Enumerable.Empty<string>();
        }
    }

    /// <summary>An upload answer; ToString() is {"app42":{"response":{"success":true,"upload":{"files":{"file":[..]}}}}}.</summary>
    public class Upload : App42Response
    {
        readonly List<File> m_FileList = new List<File>();

        internal Upload(IEnumerable<string> paths)
        {
            JArray files = new JArray();
            foreach (string path in paths)
            {
                File file = new File(Path.GetFileName(path), "file://" + Path.GetFullPath(path));
                m_FileList.Add(file);
                files.Add(new JObject { { "name", file.GetName() }, { "url", file.GetUrl() } });
            }
            m_StrResponse = App42Backend.Envelope("upload", new JObject { { "files", new JObject { { "file", files } } } });
        }

        public IList<File> GetFileList() { return m_FileList; }

        public class File
        {
            readonly string m_Name;
            readonly string m_Url;

            internal File(string name, string url)
            {
                m_Name = name;
                m_Url = url;
            }

            public string GetName() { return m_Name; }
            public string GetUrl() { return m_Url; }
        }
    }
}
