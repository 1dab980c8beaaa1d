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

        /// <summary>What the player reads: a line a shown page, `labels PAGE: name=text | ...` for its shown labels that hold text.</summary>
        public static IEnumerable<string> Labels()
        {
            return CObjectBehaviourSingleton<CUIManager>.Instance.ActiveUIPageDictionary.Where(page => page.Value != null).Select(page => "labels " + page.Key + ": "
                + string.Join(" | ", page.Value.GetComponentsInChildren<UILabel>().Where(label => label.text != "").Select(label => label.name + "=" + label.text)));
        }
    }
}
