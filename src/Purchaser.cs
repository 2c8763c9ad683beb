/*
 * Wraps the Unity IAP store: it registers each shop item as a consumable, waits for the store's
 * initialization callback, then starts purchases and reports results. OnInitialized keeps the
 * controller and extensions, copies localized prices into the shop items and sets
 * ShopManager.isInitialized. A purchase attempted before that point is only logged.
 * ProcessPurchase runs the callback saved by BuyConsumable and marks the purchase complete,
 * whatever the product.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 内购系统插件
/// </summary>
public class Purchaser : IStoreListener
{
    public static string kProductIDNonConsumable = "nonconsumable";

    public static string kProductIDSubscription = "subscription";

    /// <summary>
    /// The controller and extension provider are static, so initialization is shared by all
    /// instances; IsInitialized needs both.
    /// </summary>
    private static IStoreController m_StoreController;

    private static IExtensionProvider m_StoreExtensionProvider;

    EventDelegate.Callback CallBack;

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        List<ShopItem> items = ShopManager.Data.ShopItems;
        for (int i = 0; i < items.Count; i++)
        {
            // Product IDs come from the shop data, so ShopManager.Data must already be loaded.
            builder.AddProduct(items[i].ID, ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// 购买消耗品
    /// </summary>
    public void BuyConsumable(string ProductID, EventDelegate.Callback callback)
    {
        // Only one callback is held; a second BuyConsumable before the first purchase is processed
        // replaces it.
        CallBack = callback;
        BuyProductID(ProductID);
    }

    /// <summary>
    /// 购买非消耗品
    /// </summary>
    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }

    /// <summary>
    /// 购买订阅项目
    /// </summary>
    public void BuySubscription()
    {
        BuyProductID(kProductIDSubscription);
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            // Unknown or unavailable products are only logged; the caller gets no callback and no
            // failure notice.
            if (product != null && product.availableToPurchase)
            {
                Logger.WARM(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Logger.WARM("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Logger.WARM("BuyProductID FAIL. Not initialized.");
        }
    }


    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Logger.WARM("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring goes through the Apple extension and is attempted only on iOS and macOS
        // players.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Logger.WARM("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Logger.WARM("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Logger.WARM("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Logger.WARM("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        Product[] products = m_StoreController.products.all;
        List<ShopItem> items = ShopManager.Data.ShopItems;
        for (int i = 0; i < products.Length; i++)
        {
            ProductMetadata data = products[i].metadata;
            Logger.WARM(String.Format("\nTitle:{0} \nDesc:{1} \nPrice:{2}",
                data.localizedTitle, data.localizedDescription, data.localizedPriceString));
            // Prices are copied by position, pairing the i-th store product with the i-th shop
            // item.
            items[i].Price = (float)data.localizedPrice;
            items[i].PriceStr = data.localizedPriceString;
        }

        ShopManager.isInitialized = true;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Logger.WARM("OnInitializeFailed InitializationFailureReason:" + error);
        ShopManager.isInitialized = false;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (CallBack != null)
        {
            CallBack();
        }

        // Returning Complete tells the store the purchase has been delivered, so it is not handed
        // back again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Failures are only logged; the stored callback is not run.
        Logger.WARM(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
