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

    /// <summary>Never made here: only what the game's handler calls on one.</summary>
    public class ABTest : App42Response
    {
        public string GetName() { return null; }
        public IList<Variant> GetVariantList() { return new List<Variant>(); }

        public class Variant
        {
            public string GetName() { return null; }
            public string GetProfileJSON() { return null; }
        }
    }
}
