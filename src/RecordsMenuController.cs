/*
 * Fills two text labels with the saved score and lives for a given level and stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordsMenuController : MonoBehaviour
{
    public Text points;
    public Text lifes;
    public void SetValue(int idLevel, int idStage)
    {
        // Only the score key is checked; when it is missing, both labels show a dash instead of a
        // number.
        if (PrefManager.HasPref(PrefManager.LevelStageScore, idLevel, idStage))
        {
            points.text = PrefManager.GetIntPref(PrefManager.LevelStageScore, idLevel, idStage).ToString();
            lifes.text = PrefManager.GetIntPref(PrefManager.LevelStageLifes, idLevel, idStage).ToString();
        }
        else
        {
            points.text = "-";
            lifes.text = "-";
        }
    }

}
