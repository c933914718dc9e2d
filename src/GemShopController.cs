/*
 * Keeps the player's gem balance and sells gem packs through Unity IAP. The balance is stored in
 * PlayerPrefs under "Total Gems" and mirrored in CurrentGems and CurrentGemValueLabel. Callers
 * spend it through CheckGems, which asks for confirmation before SubtractGem saves and runs their
 * callback. Initialize registers each GemProducts id as a consumable and starts store
 * initialization; OnInitialized keeps the result in static fields and then fills the price labels.
 * Purchases reported by the store are queued as pending and credited later from Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class GemShopController : Controller, IStoreListener
{
    /// <summary>
    /// Static, so the store connection set by OnInitialized is shared by every instance of this
    /// controller.
    /// </summary>
    private static IStoreController gemStoreController;
    private static IExtensionProvider gemStoreExtension;

    private const string failPurchaseMessage = "Failed purchasing.";
    private const string notEnoughGemMessage = "Buy Gems?";
    private const string notEnoughGemTitle = "NOT ENOUGH GEMS";
    private const string uninitializedMessage = "UNINITIALIZED";

    public Notification Notification;
    public MessagePanel MessagePanel;
    public Text CurrentGemValueLabel;
    public GameObject GemShopPanel;
    public SoundEffectsController SoundEffectsController;
    public AudioClip NotEnoughGemAudioClip;
    public int CurrentGems;

    private int currentGemProductIndex;
    /// <summary>
    /// Products the store reported as bought but not yet credited; filled by ProcessPurchase and
    /// drained by CheckPendingPurchases.
    /// </summary>
    private List<Product> pendingPurchases = new List<Product>();
    public GemProduct[] GemProducts;

    public override void Initialize()
    {
        Debug.Log("Initializing shop...");
        InitializePurchasing();
        InitializeCurrentGems();
    }

    private void Update()
    {
        // Pending purchases are only credited once the store is initialized, since confirming them
        // needs gemStoreController.
        if (IsInitialized())
        {
            CheckPendingPurchases();
        }
    }

    public void OpenGemShop()
    {
        GemShopPanel.SetActive(true);
    }

    private void InitializeCurrentGems()
    {
        CurrentGems = GetCurrentGems();
        CurrentGemValueLabel.text = CurrentGems.ToString();
    }

    /// <summary>
    /// Spends gems only after the player agrees. With CurrentGems 10 and value 15, the player hears
    /// NotEnoughGemAudioClip and may open the shop. With value 5, YES subtracts 5 and then runs
    /// endAction, while NO or CANCEL changes nothing.
    /// </summary>
    public void CheckGems(int value, UnityAction endAction, string title, string message)
    {
        if (value > CurrentGems)
        {
            SoundEffectsController.PlaySoundEffect(NotEnoughGemAudioClip);
            MessagePanel.InitializeChoice(delegate
            {
                OpenShopPanel();
            }, notEnoughGemMessage, notEnoughGemTitle, "OK", "CANCEL");
        }
        else
        {
            MessagePanel.InitializeChoice(delegate
            {
                SubtractGem(value, endAction);
            }, message, title, "YES", "NO");
        }
    }

    public void OpenShopPanel()
    {
        GemShopPanel.SetActive(true);
    }

    /// <summary>
    /// Zeroes the stored balance; Initialize then reloads CurrentGems and the label and also
    /// restarts store initialization.
    /// </summary>
    public void ResetGems()
    {
        PlayerPrefs.SetInt("Total Gems", 0);
        Initialize();
    }

    public void AddGem(int value)
    {
        // Adds to the saved value rather than to CurrentGems, then reloads CurrentGems and the
        // label from PlayerPrefs.
        var gems = GetCurrentGems();
        PlayerPrefs.SetInt("Total Gems", gems + value);
        InitializeCurrentGems();
    }

    public void SubtractGem(int value, UnityAction action)
    {
        CurrentGems -= value;
        // The balance is clamped at zero: with 5 gems, subtracting 8 leaves 0, and the callback
        // still runs.
        if (CurrentGems < 0)
        {
            CurrentGems = 0;
        }
        SaveGem();
        action?.Invoke();
    }

    public void SaveGem()
    {
        PlayerPrefs.SetInt("Total Gems", CurrentGems);
        // Refreshes CurrentGems and the label, and also re-runs purchasing initialization through
        // InitializePurchasing.
        Initialize();
    }

    public static int GetCurrentGems()
    {
        return PlayerPrefs.GetInt("Total Gems", 0);
    }

    public void InitializePurchasing()
    {
        AddProducts();
    }

    private void AddProducts()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        for (int i = 0; i < GemProducts.Length; i++)
        {
            builder.AddProduct(GemProducts[i].Id, ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return (gemStoreController != null && gemStoreExtension != null);
    }

    public void BuyGem(int productIndex)
    {
        currentGemProductIndex = productIndex;
        BuyProductID(GemProducts[productIndex].Id);
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = gemStoreController.products.WithID(productId);
            // A product missing from the catalog or not purchasable reports the same UNINITIALIZED
            // message as an uninitialized store.
            if (product != null && product.availableToPurchase)
            {
                gemStoreController.InitiatePurchase(product);
            }
            else
            {
                SetPurchaseFailed(uninitializedMessage);
            }
        }
        else
        {
            SetPurchaseFailed(uninitializedMessage);
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is only attempted on iOS and macOS players, through the Apple store extension;
        // other platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            var apple = gemStoreExtension.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result +
                    ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        gemStoreController = controller;
        gemStoreExtension = extensions;
        SetProductLocalPrices();
    }

    private void SetProductLocalPrices()
    {
        for (int i = 0; i < GemProducts.Length; i++)
        {
            Product product = gemStoreController.products.WithID(GemProducts[i].Id);
            if (product != null)
            {
                GemProducts[i].priceLabel.text = product.metadata.localizedPriceString;
            }
            else
            {
                // A product the store did not return shows "?" instead of a price.
                GemProducts[i].priceLabel.text = "?";
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        pendingPurchases.Add(args.purchasedProduct);

        // Returning Pending keeps the transaction open with the store until CheckPendingPurchases
        // calls ConfirmPendingPurchase after crediting the gems.
        return PurchaseProcessingResult.Pending;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A user cancellation closes silently; any other reason is shown in the failure panel.
        if (failureReason == PurchaseFailureReason.UserCancelled)
        {
            return;
        }

        SetPurchaseFailed(failureReason.ToString());
    }

    private void CheckPendingPurchases()
    {
        // At most one purchase is credited per call because of the return after removal, which
        // also stops the loop over a list it has just changed. A purchase whose id matches no
        // GemProducts entry stays queued.
        for (int i = 0; i < pendingPurchases.Count; i++)
        {
            Product purchase = pendingPurchases[i];

            for (int j = 0; j < GemProducts.Length; j++)
            {
                if (String.Equals(purchase.definition.id, GemProducts[j].Id, StringComparison.Ordinal))
                {
                    int gem = GemProducts[j].Value;
                    Debug.Log("Adding purchased gems...");
                    AddGem(gem);
                    SetPurchaseSuccess(gem + " GEMS PURCHASED");

                    gemStoreController.ConfirmPendingPurchase(purchase);
                    pendingPurchases.Remove(purchase);
                    return;
                }
            }
        }
    }

    private void SetPurchaseFailed(string failureReason)
    {
        MessagePanel.InitializeMessageOnly(failPurchaseMessage + Environment.NewLine + failureReason, "PURCHASE FAILED");
    }

    private void SetPurchaseSuccess(string message)
    {
        Debug.Log("Showing purchase notif");
        MessagePanel.InitializeMessageOnly(message, "PURCHASE SUCCESS");
    }
}
