/*
 * Drives one level button on the level-select screen. Once unlocked, a click stores the level id
 * in PreLoadSceneController and closes the sibling level buttons. It then sets the Animator "Show"
 * flag and enables the colliders of the level's stage buttons. When the button opens, its highest
 * unlocked stage is marked as chosen and stored as PreLoadSceneController.idStage. In Update, a
 * later click that hits no 2D collider closes the button again.
 */
using UnityEngine;

public class ChooseLevelMainButton : MonoBehaviour
{
    /// <summary>
    /// Set only by Unlock; until then OnMouseDown ignores every click.
    /// </summary>
    bool isUnlock;
    public int idLevel;
    public Camera cam;
    bool firstTouch = true;
    bool isShow;
    public choose_level_menu menu;

    /// <summary>
    /// Stage buttons indexed by stage id; UnlockStage and CloseIsChoose index straight into this
    /// list, so ids must lie in 0 to Count - 1.
    /// </summary>
    public System.Collections.Generic.List<choose_level_button> stage;

    public GameObject lockImage;
    public void Unlock()
    {

        isUnlock = true;
        lockImage.SetActive(false);
    }
    public void UnlockStage(int idStage)
    {

        stage[idStage].Unlock();
    
    }
	void OnMouseDown()
    {
        // Clicks are ignored while the rate panel is open.
        if (isUnlock && !PanelRateController.RATEOPEN)
        {
            PreLoadSceneController.idLevel = idLevel;
            CloseOtherMainButtons();
            if (!isShow)
            {
                menu.Close();
            }
            Show();
        }
    }
    void Show()
    {
        
      
            isShow = true;
            // Runs before the Animator flag is set, so on a fresh open CloseIsChoose still reads
            // "Show" as false and picks a stage; reopening a button that is already shown keeps
            // the current choice.
            CloseIsChoose();
            GetComponent<Animator>().SetBool("Show", true);

            for (int i = 0; i < stage.Count; i++)
            {
                stage[i].GetComponent<CircleCollider2D>().enabled = true;
            }
        

          
            
        
        // Makes Update skip one frame, so the click that opened the button is not taken as a click
        // outside it.
        firstTouch = true;
    }
    void CloseIsChoose()
    {
        if (!GetComponent<Animator>().GetBool("Show"))
        {
            // Every sibling under the parent is expected to carry a ChooseLevelMainButton; the
            // chosen marker is cleared on all stages of all levels.
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                ChooseLevelMainButton levelButton = transform.parent.GetChild(i).GetComponent<ChooseLevelMainButton>();

                for (int j = 0; j < levelButton.stage.Count; j++)
                {
                    levelButton.stage[j].isChoose.SetActive(false);
                }
            }

            int idStage   = 0;

            // Keeps the last unlocked index: with stages 0, 1 and 2 of 5 unlocked, idStage becomes
            // 2; if none is unlocked it stays at stage 0.
            for (int i = 0; i < stage.Count; i++)
            {
                if(stage[i].isUnlock)
                {
                    idStage = i;
                }
            }

            stage[idStage].isChoose.SetActive(true);


            PreLoadSceneController.idStage = idStage;
        }
    }
    public void Close()
    {
        GetComponent<Animator>().SetBool("Show", false);

        // Hidden stage buttons lose their colliders so they take no clicks.
        for (int i = 0; i < stage.Count; i++)
        {
            stage[i].GetComponent<CircleCollider2D>().enabled = false;
        }

        isShow = false;

    }
    void CloseOtherMainButtons()//закрывает остальные главные кнопки, при открытии этой
    {
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i) != transform)
            {
                transform.parent.GetChild(i).GetComponent<ChooseLevelMainButton>().Close();
            }
        }
    }

    void Update()
    {
        if (firstTouch)
        {
            firstTouch = false;
        }
        else
            if (Input.GetMouseButtonDown(0))//отслеживание потери интереса кнопки после выбора уровня
            {
                var touchPos =cam.ScreenToWorldPoint(Input.mousePosition);
                
                    // A raycast with zero direction works as a point test, returning the 2D
                    // collider under the click; a click on any collider, stage buttons included,
                    // keeps the button open.
                    RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
                    if (hit.collider == null)
                    {

                        Close();

                    }

            }

    }

}
