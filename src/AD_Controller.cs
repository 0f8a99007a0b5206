/*
 * Initializes the ad service with AD_ID where the platform supports it, and creates the NumWatchAD
 * preference at 0 if absent.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AD_Controller : MonoBehaviour {
    #region Поля
    public string AD_ID;
    #endregion
    #region Поля
    private static int TYPE;
    #endregion
    #region Системные функции
    // Use this for initialization
    void Start() {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(AD_ID);
        }
        // Seeds only when missing, so an existing count is kept.
        if (!PrefManager.HasPref(PrefManager.NumWatchAD))
        {
            PrefManager.SetPref(PrefManager.NumWatchAD, 0);
        }
    }
    #endregion

}
