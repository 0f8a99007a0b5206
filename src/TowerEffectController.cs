using UnityEngine;

public class TowerEffectController : MonoBehaviour {
    #region Поля
    // Анимация
    public Animator effect;
    //Не обязательное поле. можно отключит ьобьект
    public GameObject other;
    #endregion
    #region Функции сисемы
    private void OnEnable()
    {
        // Optional; when set, it is hidden every time this effect becomes active.
        if (other != null)
        {
            other.SetActive(false);
        }
    }
    // Анимация эффекта - отключение объекта
    public void DisableOn()
    {
        gameObject.SetActive(false);
    }
    #endregion
}
