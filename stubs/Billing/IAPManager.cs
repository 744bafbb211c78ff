// Stand-in for the studio's in-app purchase wrapper over the phone's store. The store's products
// and prices are read from the shipped file Data/store_products.json (product id = catalogue item
// id). The store answers unpaid: only a test's own call (SetNextPurchaseResult(true)) makes the
// next purchase go through.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Gives the store's prices and buys products from the store.
/// </summary>
public class IAPManager
{
    private const string c_productsFileName = "store_products.json";
    private const string c_receiptValid = "Valid";
    private const string c_receiptFailed = "Failed";

    private static IAPManager s_instance;

    private readonly Dictionary<string, StoreProduct> m_products;
    private bool m_isNextPurchasePaid;

    /// <summary>
    /// A product of the store: its price as the store shows it and in US dollars.
    /// </summary>
    private class StoreProduct
    {
        public string m_priceString;
        public float m_priceInUSD;
    }

    private IAPManager()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Data", c_productsFileName);
        m_products = JsonConvert.DeserializeObject<Dictionary<string, StoreProduct>>(File.ReadAllText(path));
    }

    /// <summary>
    /// The one IAP manager, made on first use.
    /// </summary>
    public static IAPManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new IAPManager();
            }

            return s_instance;
        }
    }

    /// <summary>
    /// The price of a_productId as the store shows it (e.g. "$0.99"); empty when the store has no
    /// such product.
    /// </summary>
    public string GetProductPriceString(string a_productId)
    {
        StoreProduct product;
        return m_products.TryGetValue(a_productId, out product) ? product.m_priceString : string.Empty;
    }

    /// <summary>
    /// The price of a_productId in US dollars; 0 when the store has no such product.
    /// </summary>
    public float GetProductPriceInUSD(string a_productId)
    {
        StoreProduct product;
        return m_products.TryGetValue(a_productId, out product) ? product.m_priceInUSD : 0f;
    }

    /// <summary>
    /// Buys a_productId from the store and calls a_onResult with whether it was paid and the
    /// receipt's validation state. Unpaid unless SetNextPurchaseResult(true) was called before.
    /// </summary>
    public void PurchaseProduct(string a_productId, Action<bool, string> a_onResult)
    {
        bool isPaid = m_isNextPurchasePaid && m_products.ContainsKey(a_productId);
        m_isNextPurchasePaid = false;

        Debug.Log("IAPManager - purchase of " + a_productId + (isPaid ? " paid" : " not paid"));
        a_onResult(isPaid, isPaid ? c_receiptValid : c_receiptFailed);
    }

    /// <summary>
    /// Test hook that plays the player at the store: with true the next purchase is paid.
    /// </summary>
    public void SetNextPurchaseResult(bool a_isPaid)
    {
        m_isNextPurchasePaid = a_isPaid;
    }
}
