/*
 * Shows one advice image and text per Start, cycling through the lists across runs. The stored
 * index is advanced, wrapped to 0 after the last image and saved back, and every image still
 * inactive is then destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class AdviceManager : MonoBehaviour
{

    public List<GameObject> adviceImage;
    public List<GameObject> adviceText;

    void Start()
    {
        if (PrefManager.HasPref(PrefManager.CurAdvice))
        {
            int i = PrefManager.GetIntPref(PrefManager.CurAdvice) + 1;
            // Example: with 3 images and stored index 2, i becomes 3 and wraps to 0.
            if (i == adviceImage.Count)
                i = 0;
            adviceImage[i].SetActive(true);
            adviceText[i].SetActive(true);
            PrefManager.SetPref(PrefManager.CurAdvice, i);
        }
        else
        {
            PrefManager.SetPref(PrefManager.CurAdvice, 0);
            adviceImage[0].SetActive(true);
            adviceText[0].SetActive(true);
        }

        for (int i = 0; i < adviceImage.Count; i++)
        {
            if (!adviceImage[i].gameObject.activeSelf)
            {
                GameObject t = adviceImage[i].gameObject;
                Destroy(t);
                adviceImage.Remove(t);
                // Remove shifts later entries down one slot, so i steps back to recheck the same
                // index.
                i--;
            }
        }
    }
}
