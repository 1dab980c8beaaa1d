using System.Collections.Generic;
using System.Linq;

namespace Example
{
    /// <summary>The active pages, as the UI manager knows them (none until it joins the build).</summary>
    public static class Pages
    {
        public static IEnumerable<string> Active()
        {
            return Enumerable.Empty<string>();
        }
    }
}
