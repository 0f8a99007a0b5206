/*
 * Hides its own object on enable whenever Unity Ads has not initialized.
 */
using UnityEngine;

public class PromoWinBonus : MonoBehaviour
{
    void OnEnable()
    {
        if (!UnityEngine.Advertisements.Advertisement.isInitialized)
        {
            gameObject.SetActive(false);
        }

    }
}
