/*
 * On enable, switches on the unreal difficulty through the difficult object; Disable hides this
 * object.
 */
using UnityEngine;

public class UnrealUnlockUIController : MonoBehaviour
{

    public GameObject difficult;

    void OnEnable()
    {
        difficult.GetComponent<DifficultSwitcher>().ActivateUnrealDiff();
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
