// Stand-in for the Prime31 billing and AdMob plug-ins (IAP, IAPProduct, AdMobAndroid,
// Prime31.Utils), not the services: there is no store here, so every purchase answers unpaid
// (only a test's own call may make the next one pay); ad requests and shows are recorded and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPProduct
{
    public string productId;
    public string title;
    public string price;
}

public static class IAP
{
    /// <summary>The skus asked for, in order.</summary>
    public static readonly List<string> Purchases = new List<string>();
    private static bool nextPays;

    internal static void Reset()
    {
        Purchases.Clear();
        nextPays = false;
        AdMobAndroid.Calls.Clear();
    }

    public static void init(string androidPublicKey)
    {
        Debug.Log("IAP.init");
    }

    /// <summary>No store answers, so the product list is empty.</summary>
    public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
    {
        completionHandler(new List<IAPProduct>());
    }

    public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        Purchases.Add(productId);
        bool paid = nextPays;
        nextPays = false;
        completionHandler(paid, paid ? null : "billing unavailable");
    }

    /// <summary>For a test's own call only: the next purchase pays.</summary>
    public static void PayNextPurchaseForTest()
    {
        nextPays = true;
    }
}

public static class AdMobAndroid
{
    public static readonly List<string> Calls = new List<string>();

    public static void requestInterstital(string interstitialUnitId)
    {
        Calls.Add("request " + interstitialUnitId);
        Debug.Log("AdMob request interstitial " + interstitialUnitId);
    }

    public static void displayInterstital()
    {
        Calls.Add("display");
        Debug.Log("AdMob display interstitial");
    }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            var list = obj as System.Collections.IEnumerable;
            Debug.Log(list == null ? (object)obj : string.Join(", ", System.Linq.Enumerable.Cast<object>(list)));
        }
    }
}
