/*
 * Holds a list of clips and hands out one at random.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioContainer : MonoBehaviour {
    #region Поля
    public List<AudioClip> audio;
    #endregion
    #region Функции
    //Возвращает рандомный клип из массива
    public AudioClip GetAudio()
    {
        // The integer upper bound is exclusive, so any index can be picked.
        return audio[Random.Range(0, audio.Count)];
    }
    #endregion
}
