/*
 * Centers a scrolled panel on a chosen element by setting its anchored position to the negative of
 * that element's anchored position.
 */
using UnityEngine;

public class ScrollController : MonoBehaviour
{
    public Transform focusTransform;

    public void SetFocus(Transform focusTransform)
    {
        transform.GetComponent<RectTransform>().anchoredPosition = -focusTransform.GetComponent<RectTransform>().anchoredPosition;
    }
}
