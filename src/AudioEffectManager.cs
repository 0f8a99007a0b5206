/*
 * Each time the object is enabled, plays a random clip from the container if effects are on.
 */
using UnityEngine;

public class AudioEffectManager : MonoBehaviour {
    #region Поля
    public AudioContainer container;
    public AudioSource source;
    #endregion
    #region Системные функции
    // Использование только объекта а реальности с ФХ
    private void OnEnable()
    {
        if (GameParametrs.ISEFFECT)
        {
            // The clip is audible only at normal speed; any other time scale mutes it but still
            // starts playback.
            if (Time.timeScale == 1)
            {
                source.mute = false;
            }
            else
            {
                source.mute = true;
            }
            source.clip = container.GetAudio();
            source.Play();
        }
        else { source.mute = true; }
    }
    #endregion
}
