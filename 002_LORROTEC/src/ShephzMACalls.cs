/// <summary>
/// The game's ShepHertz marketing-analytics posts: activity and economy events, and in-app purchases.
/// There is no analytics server behind them: once the event service is enabled, each post is written to
/// the game's log.
/// </summary>
public class ShephzMACalls : Singleton<ShephzMACalls>
{
    #region Variables
    private bool m_bIsEventServiceEnabled = false;
    #endregion

    private ShephzMACalls()
    {
    }

    #region Methods
    /// <summary>
    /// Turns the event service on; posts made before are dropped.
    /// </summary>
    public void EnableShepzMAEventService()
    {
        m_bIsEventServiceEnabled = true;
        DebugUtils.Log("[ShephzMA] event service enabled", (int)DebugLev.INFO, DebugCategory.ALL);
    }

    /// <summary>
    /// An activity or economy event, e.g. ("ECONOMY", "GOLD", "CARD_PACK_GOLD").
    /// </summary>
    public void EventTrack(string a_Category, string a_SubCategory, string a_Action)
    {
        Post("event category=" + a_Category + " subCategory=" + a_SubCategory + " action=" + a_Action);
    }

    /// <summary>
    /// An in-app purchase of a product at its store price.
    /// </summary>
    public void IAPEventCall(string a_ProductName, string a_Price)
    {
        Post("iap product=" + a_ProductName + " price=" + a_Price);
    }

    private void Post(string a_Event)
    {
        if (!m_bIsEventServiceEnabled)
        {
            DebugUtils.Log("[ShephzMA] event service not enabled, dropped: " + a_Event, (int)DebugLev.DEBUG, DebugCategory.ALL);
            return;
        }
        DebugUtils.Log("[ShephzMA] " + a_Event, (int)DebugLev.INFO, DebugCategory.ALL);
    }
    #endregion
}
