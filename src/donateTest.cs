using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.Advertisements;

public class DonateTest : MonoBehaviour, IStoreListener

{
    public string googleKey;
    public List<string> magazineItems;

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Controller = controller;
        m_StoreExtensionProvider = extensions;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (String.Equals(e.purchasedProduct.definition.id, magazineItems[selectId], StringComparison.Ordinal) && IsReceiptValid(e.purchasedProduct))
        {
            if (selectId == 5)
            {
                PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 10000);
                MagazineController.RefrashMoneyAfterAD();
            }
            if (selectId == 0)
            {
                PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 2000);
                MagazineController.RefrashMoneyAfterAD();
            }
            if (selectId == 1)
            {
                PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 1200);
                MagazineController.RefrashMoneyAfterAD();
            }
            if (selectId == 2)
            {
                PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 600);
                MagazineController.RefrashMoneyAfterAD();
            }
            if (selectId == 3)
            {
                PrefManager.SetPref(PrefManager.NoAD, 1);
                noAdButton.SetActive(false);
            }
            if (selectId == 4)
            {
                PrefManager.SetPref(PrefManager.IsUnrealUnlock, 1);
                unrealButton.SetActive(false);
            }
        }

        m_PurchaseInProgress = false;
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        m_PurchaseInProgress = false;
    }

    private bool IsReceiptValid(Product product)
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        try
        {
            CrossPlatformValidator validator = new CrossPlatformValidator(Convert.FromBase64String(googleKey), null, Application.identifier);
            validator.Validate(product.receipt);
        }
        catch (Exception)
        {
            return false;
        }
#endif
        return true;
    }
   
    static IStoreController m_Controller;
    static IExtensionProvider m_StoreExtensionProvider;
    static bool m_PurchaseInProgress;
   
    private bool IsInitialized()
    {
        return m_Controller != null && m_StoreExtensionProvider != null;
    }

    public GameObject noAdButton;
    public GameObject unrealButton;

    private void Start()
    {
        if (m_Controller == null && m_StoreExtensionProvider == null)
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.Configure<IGooglePlayConfiguration>().SetPublicKey(googleKey);
            for (int i = 0; i < magazineItems.Count; i++)
            {
                builder.AddProduct(magazineItems[i], ProductType.Consumable,
              new IDs
                    {
                     { magazineItems[i], GooglePlay.Name }
                    });
            }
            UnityPurchasing.Initialize(this, builder);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                break;

            case InitializationFailureReason.NoProductsAvailable:
                break;

            case InitializationFailureReason.PurchasingUnavailable:
                break;
        }
    }
    private int selectId;
    public void ByuPurchase(int id)
    {
        if (IsInitialized())
        {
            if (m_PurchaseInProgress == true)
            {
                return;
            }
            selectId = id;
            m_Controller.InitiatePurchase(m_Controller.products.all[selectId]);
            m_PurchaseInProgress = true;
        }
    }
}
