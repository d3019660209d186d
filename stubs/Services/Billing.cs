// Stand-in for the in-app billing service behind TechMgr (OGBilling): the store is not reached; the user
// owns no product (the store answers unpaid) unless a test grants one with GrantOwnedProductForTest.
using System;
using System.Collections.Generic;
using UnityEngine;

public class OGBilling
{
    public Action<string> OnPurchaseProductSucceedDelegate;
    public Action<string> OnPurchaseProductFailedDelegate;
    public Action<bool> OnRestoreCompletedDelegate;

    private readonly List<string> m_ownedProducts = new List<string>();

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

    public void GrantOwnedProductForTest(string productId)
    {
        if (!m_ownedProducts.Contains(productId))
        {
            m_ownedProducts.Add(productId);
        }
        Debug.Log("OGBilling GrantOwnedProductForTest: " + productId);
    }
}
