// Stand-in for the App42 SDK's abTest namespace (com.shephertz.app42.paas.sdk.csharp.abTest). The game builds
// the service but calls nothing on it, so no answer is ever an ABTest; the types carry what the game's handler
// reads.
using System.Collections.Generic;

namespace com.shephertz.app42.paas.sdk.csharp.abTest
{
    public class ABTestService
    {
        internal ABTestService() { }
    }

    public class ABTest : App42Response
    {
        readonly string m_Name;
        readonly List<Variant> m_VariantList = new List<Variant>();

        internal ABTest(string name) { m_Name = name; }

        public string GetName() { return m_Name; }
        public IList<Variant> GetVariantList() { return m_VariantList; }

        public class Variant
        {
            readonly string m_Name;
            readonly string m_ProfileJSON;

            internal Variant(string name, string profileJSON)
            {
                m_Name = name;
                m_ProfileJSON = profileJSON;
            }

            public string GetName() { return m_Name; }
            public string GetProfileJSON() { return m_ProfileJSON; }
        }
    }
}
