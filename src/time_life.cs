/*
 * Hides its object after timeLife seconds of play time, then restores the timer so the object can
 * be shown again.
 */
using UnityEngine;

public class time_life : MonoBehaviour
{
    #region Поля
    public float timeLife;
    private float timeLife0;
    #endregion
    #region Системные функции
    private void Start()
    {
        timeLife0 = timeLife;
    }
    /// <summary>
    /// Takes the current timeLife as the new reset value.
    /// </summary>
    public void init()
    {
        timeLife0 = timeLife;
    }
    public void refresh()
    {
        timeLife = timeLife0;
    }
    private void Update()
    {
        // Counts down only while the game is playing, so a pause stops the timer.
        if (GameParametrs.ISPLAY)
        {
            timeLife -= Time.deltaTime;
            if (timeLife < 0)
            {
                gameObject.SetActive(false);
                timeLife = timeLife0;
            }
        }
    }
    #endregion
}
