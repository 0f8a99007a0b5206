using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class AudioInterfaceController : MonoBehaviour {
    #region Переменные
    //Выбранная сцена при клике по кнопке
    private AsyncOperation chooseScene;
    #endregion
    #region Системные функции
    //Этот момент обявляется как основной аудиоконтроллер для сцены меню
    private void Start()
    {
        // Survives scene loads, so each menu load can add another copy unless removed elsewhere.
        DontDestroyOnLoad(this.gameObject);
    }
    #endregion
}
