using System.Text;
using UnityEngine;

/// <summary>
/// The game's DMO analytics posts (ads, navigation, game actions, payments, in-game currency, timings, A/B
/// impressions, user and player info). There is no analytics server behind them: each post is written to
/// the game's log as its event name and fields.
/// </summary>
public class CDMOEventPost : Singleton<CDMOEventPost>
{
    private CDMOEventPost()
    {
    }

    #region Posts
    /// <summary>
    /// An ad event (e.g. "inter_start", "banner_clicked") at a placement (e.g. "Match Complete").
    /// </summary>
    public void PostAdPlacementAction(string a_AdAction, string a_Placement)
    {
        Post("ad_placement_action", "action", a_AdAction, "placement", a_Placement);
    }

    /// <summary>
    /// A step of the game (FTUE, login, currency migration, player info).
    /// </summary>
    public void PostGameActions(string a_ActionType, string a_Action, string a_Label, string a_Detail, string a_TimeStamp, string a_Value)
    {
        Post("game_actions", "type", a_ActionType, "action", a_Action, "label", a_Label, "detail", a_Detail, "timestamp", a_TimeStamp, "value", a_Value);
    }

    /// <summary>
    /// In-game currency spent or earned: the currency, the amount, buy or sell, the item kind, where, the
    /// balance and level after it, the item category (0 card pack, 1 single card, 2 inventory slot, 6 ad
    /// reward), the item id, the quantity and the cards received.
    /// </summary>
    public void PostInAppCurrencyInfo(string a_Currency, string a_Amount, string a_Action, string a_ItemType, string a_Source, string a_Balance, string a_PlayerLevel, int a_ItemCategory, string a_ItemId, string a_Quantity, string a_Items)
    {
        Post("in_app_currency", "currency", a_Currency, "amount", a_Amount, "action", a_Action, "itemType", a_ItemType, "source", a_Source,
             "balance", a_Balance, "level", a_PlayerLevel, "category", a_ItemCategory.ToString(), "itemId", a_ItemId, "quantity", a_Quantity, "items", a_Items);
    }

    /// <summary>
    /// A move between screens: the button, the screen left, the screen reached and the state.
    /// </summary>
    public void PostNavigationAction(string a_Button, string a_FromScreen, string a_ToScreen, string a_State)
    {
        Post("navigation_action", "button", a_Button, "from", a_FromScreen, "to", a_ToScreen, "state", a_State);
    }

    /// <summary>
    /// A page shown (e.g. "insufficient_gold") and where.
    /// </summary>
    public void PostPageView(string a_Page, string a_Context)
    {
        Post("page_view", "page", a_Page, "context", a_Context);
    }

    /// <summary>
    /// A real-money purchase: the product, the quantity, the store price and currency, the category.
    /// </summary>
    public void PostPaymentInfo(string a_Product, string a_Quantity, string a_Price, string a_CurrencyCode, string a_Category)
    {
        Post("payment_info", "product", a_Product, "quantity", a_Quantity, "price", a_Price, "currency", a_CurrencyCode, "category", a_Category);
    }

    /// <summary>
    /// The time (in seconds) a span of the game took, e.g. from launch to the main menu.
    /// </summary>
    public void PostTimings(string a_Name, float a_Seconds, string a_Label, string a_Detail)
    {
        Post("timings", "name", a_Name, "seconds", a_Seconds.ToString("0.00"), "label", a_Label, "detail", a_Detail);
    }

    /// <summary>
    /// The player saw a variant of an A/B test.
    /// </summary>
    public void PostTestImpression(string a_TestName, string a_VariantName, int a_Count)
    {
        Post("test_impression", "test", a_TestName, "variant", a_VariantName, "count", a_Count.ToString());
    }

    /// <summary>
    /// Who plays: the account and the device.
    /// </summary>
    public void PostUserInfo()
    {
        Post("user_info", "user", Singleton<UserManager>.Instance.UserName, "loggedIn", Singleton<UserManager>.Instance.IsLoggedin.ToString(),
             "device", SystemInfo.deviceModel, "os", SystemInfo.operatingSystem, "version", StorageManager.NewVersion);
    }

    /// <summary>
    /// The player's progress: level, gold and silver (dust).
    /// </summary>
    public void PostPlayerInfo()
    {
        Post("player_info", "level", Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel.ToString(), "gold", Singleton<CUserInventory>.Instance.UserProfile.Gold.ToString(),
             "silver", Singleton<CUserInventory>.Instance.UserProfile.Dust.ToString());
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Writes the event and its fields (name, value pairs) to the log.
    /// </summary>
    private void Post(string a_Event, params string[] a_NamesAndValues)
    {
        StringBuilder l_line = new StringBuilder("[DMO] ").Append(a_Event);
        for (int i = 0; i + 1 < a_NamesAndValues.Length; i += 2)
        {
            l_line.Append(' ').Append(a_NamesAndValues[i]).Append('=').Append(a_NamesAndValues[i + 1]);
        }
        DebugUtils.Log(l_line.ToString(), (int)DebugLev.INFO, DebugCategory.ALL);
    }
    #endregion
}
