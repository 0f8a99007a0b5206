/*
 * Holds an isMenuSound flag; Start does nothing.
 */
using UnityEngine;


public class AudioSwitcher : MonoBehaviour {
    #region Поля
    public bool isMenuSound;
    #endregion
    #region Системные функции
    void Start () {

	}
    #endregion
}
