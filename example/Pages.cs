using System.Collections.Generic;
using System.Linq;

namespace Example
{
    /// <summary>The active pages, as the UI manager knows them.</summary>
    public static class Pages
    {
        public static IEnumerable<string> Active()
        {
            return CObjectBehaviourSingleton<CUIManager>.Instance.ActiveUIPageDictionary.Keys.Select(id => id.ToString());
        }
    }
}
