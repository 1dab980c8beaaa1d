// Stand-in for Prime31's Google IAB plugin (GoogleIAB, GoogleIABManager, GooglePurchase): there is no
// Play Store here. init answers on a later frame that billing is supported; the user owns nothing, and a
// purchase (see IAP) fails as cancelled unless a test's own call made the next one succeed. The public key
// is ignored: no licence or purchase-signature check is made or faked.
using System;
using UnityEngine;

public class GooglePurchase
{
    public enum GooglePurchaseState { Purchased }

    public string orderId;
    public string productId;
    public GooglePurchaseState purchaseState;

    public override string ToString()
    {
        return string.Format("<GooglePurchase> productId: {0}, orderId: {1}, purchaseState: {2}", productId, orderId, purchaseState);
    }
}

public class GoogleIABManager
{
    public static event Action billingSupportedEvent;

    internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
}

public static class GoogleIAB
{
    public static void init(string publicKey)
    {
        IAP.Record("GoogleIAB.init");
        Engine.Post(GoogleIABManager.BillingSupported);
    }

    /// <summary>Consumes an owned product: it leaves the owned list (IAP.androidPurchasedItems).</summary>
    public static void consumeProduct(string sku)
    {
        IAP.Record("GoogleIAB.consumeProduct " + sku);
        IAP.androidPurchasedItems.RemoveAll(x => x.productId == sku);
    }
}
