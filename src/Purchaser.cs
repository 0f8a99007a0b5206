/*
 * Sells the shop's products through Unity IAP. Each id in magazineItems is registered as a Google
 * Play consumable, the store's localized prices are cached in prefs and shown in itemDonateText,
 * and completed purchases are receipt-checked before coins or unlock flags are granted. The store
 * controller and extension provider are static and are set when OnInitialized fires; IsInitialized
 * requires both before buying or loading prices. ProcessPurchase finds a product's reward by its
 * position in magazineItems, so the order of that list must match the rewards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class Purchaser : MonoBehaviour, IStoreListener 
{
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	/// <summary>
	/// Needs at least seven ids, because indexes 0 to 6 are read directly.
	/// </summary>
	public List<string> magazineItems;
	public GameObject noAdButton, unrealButton;
	public List<Text> itemDonateText;

	private void Start()
	{
		SetStringItemsDonate();
		InitializePurchasing();
	}
    public void InitializePurchasing() 
	{
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for(int i = 0; i < magazineItems.Count; i++)
		{
			builder.AddProduct(magazineItems[i], ProductType.Consumable, new IDs
			{
				{ magazineItems[i], GooglePlay.Name },
			});
		}
		
        UnityPurchasing.Initialize(this, builder);
		StartCoroutine(LoadStringItemsDonate());
    }

	private void SetStringItemsDonate()
	{
		// Shows cached prices only once slot 6 holds something other than ERROR, which happens
		// after a full load. Index 2 is left untouched both here and in the loader.
		if(PrefManager.GetStringPref(PrefManager.StringItemDonate, 6) != "ERROR")
		{
			for(int i = 0; i < 7; i++)
			{
				if(i != 2)
				{
					itemDonateText[i].text = PrefManager.GetStringPref(PrefManager.StringItemDonate, i);
				}	
			}
			
		}
	}

	/// <summary>
	/// Runs only when prices are not cached yet. It waits for the store to initialize, then fills
	/// one product per frame, and gives up once more than ten seconds have passed in total,
	/// counting the wait.
	/// </summary>
	private IEnumerator LoadStringItemsDonate()
	{
		if(PrefManager.GetStringPref(PrefManager.StringItemDonate, 6) == "ERROR")
		{
			float time = 0;
			while(!IsInitialized())
			{
				time += Time.deltaTime;
				if(time > 10)
				{
					yield break;
				}
				yield return new WaitForEndOfFrame();
			}
			
			for(int i = 0; i < 7; i++)
			{
				time += Time.deltaTime;
				if(time > 10)
				{
					yield break;
				}
				if(i != 2)
				{
					PrefManager.SetPref(PrefManager.StringItemDonate, i, m_StoreController.products.WithID(magazineItems[i]).metadata.localizedPriceString);
				}
				if(i != 2)
				{
					itemDonateText[i].text = PrefManager.GetStringPref(PrefManager.StringItemDonate, i);
				}					
				yield return new WaitForEndOfFrame();
			}
		}
	}

    private bool IsInitialized()
	{
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyConsumable(int id)
	{
        BuyProductID(magazineItems[id]);
    }


    /// <summary>
    /// Does nothing when the store is not ready, when the product is unknown or unavailable, or
    /// when any exception is thrown.
    /// </summary>
    private void BuyProductID(string productId)
    {
		try
		{
			if (IsInitialized())
			{
				Product product = m_StoreController.products.WithID(productId);
				if (product != null && product.availableToPurchase)
				{
					m_StoreController.InitiatePurchase(product);
				}
				else
				{
				}
			}
			else
			{
			}
		}
		catch(System.Exception)
		{

		}
    }

    /// <summary>
    /// Unity IAP calls this after Initialize succeeds; until then IsInitialized stays false.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }


    /// <summary>
    /// A receipt that fails CrossPlatformValidator marks the purchase invalid, so no reward is
    /// granted. In both cases Complete is returned to the store.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
		bool validPurchase = true;
		CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
		try
		{
			IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
		}
		catch(IAPSecurityException)
		{
			validPurchase = false;
		}

		if(validPurchase)
		{
			// Coin packs add the same amount to both the spendable MagazineMoney pref and the
			// TotalMoney pref, then push the new balance into MagazineController's static text.
			if(string.Equals(args.purchasedProduct.definition.id, magazineItems[0], StringComparison.Ordinal))
			{
				PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 2000);
				PrefManager.SetPref(PrefManager.TotalMoney, PrefManager.GetIntPref(PrefManager.TotalMoney) + 2000);
				MagazineController.RefrashMoneyAfterAD();
			}

			if(string.Equals(args.purchasedProduct.definition.id, magazineItems[1], StringComparison.Ordinal))
			{
				PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 1200);
				PrefManager.SetPref(PrefManager.TotalMoney, PrefManager.GetIntPref(PrefManager.TotalMoney) + 1200);
				MagazineController.RefrashMoneyAfterAD();
			}

			if(string.Equals(args.purchasedProduct.definition.id, magazineItems[2], StringComparison.Ordinal))
			{
				PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 600);
				PrefManager.SetPref(PrefManager.TotalMoney, PrefManager.GetIntPref(PrefManager.TotalMoney) + 600);
				MagazineController.RefrashMoneyAfterAD();
			}

			// Index 3 sets the NoAD flag and hides its button; index 4 does the same for the
			// unreal unlock.
			if(string.Equals(args.purchasedProduct.definition.id, magazineItems[3], StringComparison.Ordinal))
			{
				PrefManager.SetPref(PrefManager.NoAD, 1);
				noAdButton.SetActive(false);
			}

			if(string.Equals(args.purchasedProduct.definition.id, magazineItems[4], StringComparison.Ordinal))
			{
				PrefManager.SetPref(PrefManager.IsUnrealUnlock, 1);
				unrealButton.SetActive(false);
			}

			if(string.Equals(args.purchasedProduct.definition.id, magazineItems[5], StringComparison.Ordinal))
			{
				PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 10000);
				PrefManager.SetPref(PrefManager.TotalMoney, PrefManager.GetIntPref(PrefManager.TotalMoney) + 10000);
				MagazineController.RefrashMoneyAfterAD();
			}

			if(string.Equals(args.purchasedProduct.definition.id, magazineItems[6], StringComparison.Ordinal))
			{
				PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 28000);
				PrefManager.SetPref(PrefManager.TotalMoney, PrefManager.GetIntPref(PrefManager.TotalMoney) + 28000);
				MagazineController.RefrashMoneyAfterAD();
			}
		}
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }
}
