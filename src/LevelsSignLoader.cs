/*
 * Rebuilds the level-select map from saved progress, with the children of this object being the
 * level buttons in order. With a save, Start unlocks every level below the saved level and the
 * saved level's stages up to the saved stage. It then opens the following stage or the first stage
 * of the following level. Without a save, only the first stage of the first level is opened. The
 * unreal-difficulty check runs last, after the buttons reflect progress.
 */
using UnityEngine;

public class LevelsSignLoader : MonoBehaviour 
{
    int idLevel;
    int idStage;

    public ScrollController scroll;
    public GameObject unrealUI;

	// Use this for initialization
	void Start () 
    {
		if(PrefManager.HasPref(PrefManager.UnlockLevel))
        {
            idLevel = PrefManager.GetIntPref(PrefManager.UnlockLevel);
            // The stage key is read whenever the level key exists, so both are expected to be
            // saved together.
            idStage = PrefManager.GetIntPref(PrefManager.UnlockStage);

            LoadProgress();

            UnlockNextStage();
        }
        else
        {
            LoadFirstLevel();
            scroll.SetFocus(transform.GetChild(0));
            //Focus camera on level point
        }
        IsYouUnlockUnrealDif();
	}
    //If every stage of the first five levels has its second or third star, unlock the unreal difficulty once and show it to the user
    private void IsYouUnlockUnrealDif()
    {
        // Only the first five children are checked, so at least five level buttons must exist.
        for (int i = 0; i < 5; i++)
        {
            ChooseLevelMainButton levelButton = transform.GetChild(i).GetComponent<ChooseLevelMainButton>();

            for (int j = 0; j < levelButton.stage.Count; j++)
            {
                // Looks at children 1 and 2 of each stage's stars object; the first stage with
                // neither active ends the check early.
                if (
                    levelButton.stage[j].stars.transform.GetChild(1).gameObject.activeSelf ||
                    levelButton.stage[j].stars.transform.GetChild(2).gameObject.activeSelf
                    )
                {
                    continue;
                }
                else
                {
                    return;
                }
            }
        }

        // Both flags must be absent, so the unlock message and the GPSManager call happen at most
        // once for a saved profile.
        if (!PrefManager.HasPref(PrefManager.IsShowUnrealUnlock) && !PrefManager.HasPref(PrefManager.IsUnrealUnlock))
        {

            PrefManager.SetPref(PrefManager.IsShowUnrealUnlock, 1);
            PrefManager.SetPref(PrefManager.IsUnrealUnlock, 1);
            unrealUI.SetActive(true);
            GPSManager.UnlockUnrealLevelDifficulty();
        }
    }
    void LoadFirstLevel()
    {
        transform.GetChild(0).GetComponent<ChooseLevelMainButton>().Unlock();
        transform.GetChild(0).GetComponent<ChooseLevelMainButton>().UnlockStage(0);
        transform.GetChild(0).GetComponent<ChooseLevelMainButton>().stage[0].ActivateCallImage(); 
        
    }
    void LoadProgress()
    {
        for (int i = 0; i < idLevel; i++)
        {
            transform.GetChild(i).GetComponent<ChooseLevelMainButton>().Unlock();

            for (int j = 0; j < transform.GetChild(i).GetComponent<ChooseLevelMainButton>().stage.Count; j++)
            {
                transform.GetChild(i).GetComponent<ChooseLevelMainButton>().UnlockStage(j);
            }
        }

        // Example: saved level 2 and stage 1 fully unlock levels 0 and 1, then unlock level 2 with
        // stages 0 and 1.
        transform.GetChild(idLevel).GetComponent<ChooseLevelMainButton>().Unlock();

        for (int i = 0; i <= idStage; i++)
        {
            transform.GetChild(idLevel).GetComponent<ChooseLevelMainButton>().UnlockStage(i);
        }
    }

    void UnlockNextStage()
    {
        // Opens stage idStage + 1 of the same level when it exists, otherwise stage 0 of the next
        // level; after the last stage of the last level nothing new opens and the scroll focus is
        // left as it was.
        if (transform.GetChild(idLevel).GetComponent<ChooseLevelMainButton>().stage.Count > idStage+1)
        {
            transform.GetChild(idLevel).GetComponent<ChooseLevelMainButton>().UnlockStage(idStage + 1);
            transform.GetChild(idLevel).GetComponent<ChooseLevelMainButton>().stage[idStage+1].ActivateCallImage(); 
            scroll.SetFocus(transform.GetChild(idLevel));
            
        }
        else if (transform.childCount > idLevel + 1)
        {
            transform.GetChild(idLevel + 1).GetComponent<ChooseLevelMainButton>().Unlock();
            transform.GetChild(idLevel + 1).GetComponent<ChooseLevelMainButton>().UnlockStage(0);
            transform.GetChild(idLevel + 1).GetComponent<ChooseLevelMainButton>().stage[0].ActivateCallImage(); 
            scroll.SetFocus(transform.GetChild(idLevel+1));
        }
    }
}
