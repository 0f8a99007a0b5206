/*
 * Loads a level scene asynchronously and records its id for PreLoadSceneController.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Выбор уровня.
/// </summary>
public class choose_level_controller : MonoBehaviour {

	public void chooseLevel(int idLevel) {
		StartCoroutine(loadLevel (idLevel));

	}
	private IEnumerator loadLevel(int idLevel ){
		// A scene name is the id followed by levelSceneName, so id 3 loads "3_level".
		AsyncOperation async=Application.LoadLevelAsync(idLevel+SceneSwitcher.levelSceneName) ;
		PreLoadSceneController.idLevel=idLevel;
		yield return async;
	}
}
