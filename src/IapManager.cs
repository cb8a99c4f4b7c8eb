/*
 * Sets up the store with one consumable product when the object starts, then sells the lives pack
 * one purchase at a time. TryBuyLivesPack keeps the caller's callback and starts the purchase. The
 * store answers later through ProcessPurchase or OnPurchaseFailed, and each passes its result to
 * that callback just once. A successful purchase adds five lives to LivesManager and reports the
 * sale to analytics.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the lives pack from the store; made and kept across scenes as AdsManager is.
/// </summary>
public class IapManager : MonoBehaviour, IStoreListener
{
    public static IapManager Instance { get; private set; }

    private const string LIVES_PACK_ID = "lives_pack";
    private const int LIVES_IN_PACK = 5;

    private IStoreController _storeController;
    private Action<bool> _buyCallBack;

    private void Start()
    {
        Instance = this;

        DontDestroyOnLoad(gameObject);
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(LIVES_PACK_ID, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void TryBuyLivesPack(Action<bool> callBack)
    {
        // Answers false at once while the store isn't ready yet or another purchase is still
        // waiting for its result.
        if (_storeController == null || _buyCallBack != null)
        {
            callBack(false);
            return;
        }

        _buyCallBack = callBack;
        _storeController.InitiatePurchase(LIVES_PACK_ID);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("Store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Product product = e.purchasedProduct;
        if (product.definition.id == LIVES_PACK_ID)
        {
            // Lives are granted even when no callback is waiting, because InvokeBuyCallBack simply
            // skips a null callback.
            LivesManager.Instance.Lives += LIVES_IN_PACK;
            AnalyticsManager.TrackIap(product.definition.id, product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
            InvokeBuyCallBack(true);
        }
        // Complete marks the consumable as delivered, so the store will not hand it back again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.LogWarning("Purchase of " + product.definition.id + " failed: " + reason);
        InvokeBuyCallBack(false);
    }

    private void InvokeBuyCallBack(bool result)
    {
        if (_buyCallBack != null)
        {
            // The field is cleared before the call, so the callback can start a new purchase
            // without being refused as still pending.
            var callBack = _buyCallBack;
            _buyCallBack = null;
            callBack(result);
        }
    }
}
