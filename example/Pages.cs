using System.Collections.Generic;
using System.Linq;

namespace Example
{
    /// <summary>The active pages, as the UI managers of the loaded UI scenes know them.</summary>
    public static class Pages
    {
        public static IEnumerable<string> Active()
        {
            return UnityEngine.Object.FindObjectsOfType<CUIManager>()
                .SelectMany(m => m.ActiveUIPageDictionary.Keys).Select(id => id.ToString()).Distinct();
        }
    }
}
