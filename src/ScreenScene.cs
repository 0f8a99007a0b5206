using UnityEngine;

/// <summary>
/// Класс-экран.
/// </summary>
public class ScreenScene : MonoBehaviour {

    /// <summary>
    /// Отключить.
    /// </summary>
    public void Disable()
    {
    }
}
