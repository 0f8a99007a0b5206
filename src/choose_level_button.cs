using UnityEngine;

/// <summary>
/// A stage button of a level. Its stars show the difficulty of the stage's best run: easy 1, normal
/// 2, hard or unreal 3.
/// </summary>
public class choose_level_button : MonoBehaviour
{
    public bool isUnlock;
    public int idStage;
    public ChooseLevelMainButton level;
    public RecordsMenuController records;

    public GameObject isChoose;
    public GameObject stars;
    public GameObject lockImage;
    public GameObject callImage;

    public void Unlock()
    {
        isUnlock = true;
        lockImage.SetActive(false);

        // The difficulty is saved with the best score (WinGameMenu); codes 2 easy, 1 normal, 0 hard,
        // -1 unreal.
        if (PrefManager.HasPref(PrefManager.LevelStageScore, level.idLevel, idStage))
        {
            int count = 3 - Mathf.Max(PrefManager.GetIntPref(PrefManager.LevelStageDiff, level.idLevel, idStage), 0);
            for (int i = 0; i < count; i++)
            {
                stars.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    public void ActivateCallImage()
    {
        callImage.SetActive(true);
    }

    void OnMouseDown()
    {
        if (isUnlock)
        {
            PreLoadSceneController.idLevel = level.idLevel;
            PreLoadSceneController.idStage = idStage;
            for (int i = 0; i < level.stage.Count; i++)
            {
                level.stage[i].isChoose.SetActive(level.stage[i] == this);
            }
            records.SetValue(level.idLevel, idStage);
            level.menu.Show();
        }
    }
}
