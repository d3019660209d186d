// Stand-in for the in-app billing service behind TechMgr (OGBilling): the store is not reached; the user
// owns no product (the store answers unpaid) unless a test grants one with GrantOwnedProductForTest.
using System;
using System.Collections.Generic;
using UnityEngine;

public class OGBilling
{
    /// <summary>Called with the product id of each purchase or restored product.</summary>
    public Action<string> OnPurchaseProductSucceedDelegate;
    /// <summary>Called with the product id of a purchase that failed.</summary>
    public Action<string> OnPurchaseProductFailedDelegate;
    /// <summary>Called once a restore has finished, with whether it succeeded.</summary>
    public Action<bool> OnRestoreCompletedDelegate;

    private readonly List<string> m_ownedProducts = new List<string>();

    /// <summary>Reports every product the user owns as purchased, then that the restore completed.</summary>
    public void RestorePurchases()
    {
        Debug.Log("OGBilling RestorePurchases: " + m_ownedProducts.Count + " owned product(s)");
        foreach (string productId in m_ownedProducts.ToArray())
        {
            Debug.Log("OGBilling restored: " + productId);
            if (OnPurchaseProductSucceedDelegate != null) OnPurchaseProductSucceedDelegate(productId);
        }
        if (OnRestoreCompletedDelegate != null) OnRestoreCompletedDelegate(true);
    }

    /// <summary>Gives the user a product, as if bought earlier (tests only; the store answers unpaid).</summary>
    public void GrantOwnedProductForTest(string productId)
    {
        if (!m_ownedProducts.Contains(productId))
        {
            m_ownedProducts.Add(productId);
        }
        Debug.Log("OGBilling GrantOwnedProductForTest: " + productId);
    }
}
