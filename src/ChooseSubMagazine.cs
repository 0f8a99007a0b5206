/*
 * Deactivates every child of subMagazines, then activates the given object, so a child passed in
 * becomes the only one shown.
 */
using UnityEngine;

public class ChooseSubMagazine : MonoBehaviour
{
    public Transform subMagazines;

    public void OpenSubMagazine(GameObject subMagazine)
    {
        for (int i = 0; i < subMagazines.childCount; i++)
        {
            subMagazines.GetChild(i).gameObject.SetActive(false);
        }
        subMagazine.gameObject.SetActive(true);
    }
}
