/*
 * Grants the reward for a completed purchase. UpdateAndCall records a product id and shows this
 * object, and ComplitePurchase later applies that id's reward and hides the object again. Ids 0,
 * 1, 2 and 5 add 2000, 1200, 600 and 10000 to the stored magazine money and refresh its display.
 * Id 3 sets NoAD and hides the no-ad button, and id 4 sets IsUnrealUnlock and hides the unreal
 * button.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class DonateLogerController : MonoBehaviour
{

    /// <summary>
    /// Defaults to 0, so ComplitePurchase before any UpdateAndCall grants the 2000 reward.
    /// </summary>
    private int idProduct;
    public GameObject noAdButton;
    public GameObject unrealButton;

    public void UpdateAndCall(int id)
    {
        idProduct = id;
        gameObject.SetActive(true);
    }

    public void ComplitePurchase()
    {
        if (idProduct == 5)
        {
            PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 10000);
            MagazineController.RefrashMoneyAfterAD();
        }

        if (idProduct == 0)
        {
            PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 2000);
            MagazineController.RefrashMoneyAfterAD();
        }
        if (idProduct == 1)
        {
            PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 1200);
            MagazineController.RefrashMoneyAfterAD();
        }
        if (idProduct == 2)
        {
            PrefManager.SetPref(PrefManager.MagazineMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney) + 600);
            MagazineController.RefrashMoneyAfterAD();
        }
        if (idProduct == 3)
        {
            PrefManager.SetPref(PrefManager.NoAD, 1);
            noAdButton.SetActive(false);
        }
        if (idProduct == 4)
        {
            PrefManager.SetPref(PrefManager.IsUnrealUnlock, 1);
            unrealButton.SetActive(false);
        }

        // An id matching none of the cases grants nothing but still hides the object.
        gameObject.SetActive(false);
    }
    
}
