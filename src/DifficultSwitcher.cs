using UnityEngine;

/// <summary>
/// Shows the unreal difficulty option once it is unlocked (earned by stars or bought); the saved
/// IsUnrealUnlock shows it on every later visit.
/// </summary>
public class DifficultSwitcher : MonoBehaviour
{
    public GameObject unrealDiff;

    void Start()
    {
        if (PrefManager.HasPref(PrefManager.IsUnrealUnlock))
        {
            ActivateUnrealDiff();
        }
    }

    public void ActivateUnrealDiff()
    {
        unrealDiff.SetActive(true);
    }
}
