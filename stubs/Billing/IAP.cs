// Stand-in for Prime31's IAP Combo (IAP, IAPProduct) on top of the GoogleIAB stand-in. The store answers
// unpaid: every purchase ends on a later frame as failed (cancelled), unless a test's own call set
// IAP.NextPurchaseSucceeds. requestProductData answers with one product per id asked for, priced
// $0.99 (USD), and nothing owned. Each call is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IAPProduct
{
    public string productId;
    public string title;
    public string price;
    public string currencyCode;

    public override string ToString()
    {
        return string.Format("<IAPProduct> productId: {0}, title: {1}, price: {2}, currencyCode: {3}", productId, title, price, currencyCode);
    }
}

public static class IAP
{
    /// <summary>What the Play Store says the user owns (nothing, unless a test's purchase succeeded).</summary>
    public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase>();

    /// <summary>Test hook: the next purchase succeeds (then it is false again). Only a test sets it.</summary>
    public static bool NextPurchaseSucceeds = false;

    static int s_Orders;

    internal static void Record(string call)
    {
        Console.WriteLine("[Billing] " + call);
    }

    public static void init(string androidPublicKey)
    {
        Record("IAP.init");
        GoogleIAB.init(androidPublicKey);
    }

    public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
    {
        string[] ids = Application.platform == RuntimePlatform.IPhonePlayer ? iosProductIdentifiers : androidSkus;
        Record("IAP.requestProductData " + string.Join(",", ids ?? new string[0]));
        List<IAPProduct> products = (ids ?? new string[0]).Distinct().Select(id => new IAPProduct
        {
            productId = id,
            title = id,
            price = "$0.99",
            currencyCode = "USD"
        }).ToList();
        Engine.Post(() => { if (completionHandler != null) completionHandler(products); });
    }

    public static void purchaseConsumableProduct(string productId, Action<bool, string, string> completionHandler)
    {
        Purchase(productId, true, completionHandler);
    }

    public static void purchaseNonconsumableProduct(string productId, Action<bool, string, string> completionHandler)
    {
        Purchase(productId, false, completionHandler);
    }

    static void Purchase(string productId, bool consumable, Action<bool, string, string> completionHandler)
    {
        bool succeeds = NextPurchaseSucceeds;
        NextPurchaseSucceeds = false;
        Record("IAP.purchase" + (consumable ? "Consumable" : "Nonconsumable") + "Product " + productId + (succeeds ? " -> succeeds (test)" : " -> cancelled"));
        Engine.Post(() =>
        {
            if (!succeeds)
            {
                if (completionHandler != null) completionHandler(false, "User canceled. (response: 1:User Canceled)", null);
                return;
            }
            GooglePurchase purchase = new GooglePurchase
            {
                productId = productId,
                orderId = "TEST.ORDER." + (++s_Orders),
                purchaseState = GooglePurchase.GooglePurchaseState.Purchased
            };
            if (!consumable) androidPurchasedItems.Add(purchase);
            if (completionHandler != null) completionHandler(true, null, purchase.orderId);
        });
    }
}
