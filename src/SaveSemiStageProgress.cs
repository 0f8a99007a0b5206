/*
 * Stores the current stage's money and each active tower's state through PrefManager, keyed by the
 * level and stage ids, and can delete the stored tower count.
 */
using UnityEngine;

public class SaveSemiStageProgress : MonoBehaviour
{
    public void SaveProgressStage()
    {
        //money
        PrefManager.SetPref(
            PrefManager.StageMoney,
            PreLoadSceneController.idLevel,
            PreLoadSceneController.idStage,
            interface_controller.money
        );

        //towers
        int count = 0;
        // Three nested loops reach the objects three levels below towers; only active ones save,
        // each under the running index, so three active towers get 0, 1 and 2, and a count of 3 is
        // stored.
        for (int i = 0; i < level_factory.towers.childCount; i++)
        for (int j = 0; j < level_factory.towers.GetChild(i).childCount; j++)
        for (int c = 0; c < level_factory.towers.GetChild(i).GetChild(j).childCount; c++)
        {
            if (level_factory.towers.GetChild(i).GetChild(j).GetChild(c).gameObject.activeSelf)
            {
                level_factory.towers.GetChild(i).GetChild(j).GetChild(c).GetComponent<tower_controller>()
                    .SaveInProgressStage(count);
                count++;
            }
        }

        PrefManager.SetPref(
            PrefManager.TowerNumInStage,
            PreLoadSceneController.idLevel,
            PreLoadSceneController.idStage,
            count
        );
    }

    public void DeleteProgressStage()
    {
        PlayerPrefs.DeleteKey(PrefManager.TowerNumInStage + "_" + PreLoadSceneController.idLevel + "_" + PreLoadSceneController.idStage);
    }
}
