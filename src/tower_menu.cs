/*
 * Popup for the selected tower. setTower shows the popup, moves the range indicator from the
 * previous tower to the new one, and fills in prices, stat bars and the name. Upgrade and delete
 * act only while the popup is shown and no win, lose or game menu is open. Update closes the popup
 * on a click outside its own collider, skipping the first frame after setTower.
 */
using UnityEngine;
using UnityEngine.UI;

public class tower_menu : MonoBehaviour {

    public Transform tower;
    public Camera cam;

    public Text updatePrice;
    public Text deletePrice;
    public Text towerName;

    public Image level;
    public Image damage;
    public Image speed;

    public Image levelUpdate;
    public Image damageUpdate;
    public Image speedUpdate;

    /// <summary>
    /// Set by setTower and cleared by the next Update, so the click that opened the popup cannot
    /// also close it.
    /// </summary>
    private bool firstTouch = true;
    public void setTower(Transform tower)
    {      
        GetComponent<Animator>().SetBool("show", true);
        
        // Hides the radius of the previously selected tower before switching the selection.
        if(this.tower!=null)
        this.tower.GetComponent<tower_controller>().radius.parent.GetComponent<Animator>().SetBool("show", false);
        
        this.tower = tower;
        
        tower.GetComponent<tower_controller>().radius.parent.GetComponent<Animator>().SetBool("show", true);
        
        firstTouch = true;

        updatePrice.text = tower.GetComponent<tower_controller>().getUpdatePrice().ToString();
        // An upgrade price of 0 is shown as "MAX"; the check compares the text with "0".
        if (updatePrice.text == 0.ToString()) updatePrice.text = "MAX";

        // The shown refund is half of getPrice().
        deletePrice.text = (tower.GetComponent<tower_controller>().getPrice() / 2).ToString();

        level.fillAmount = tower.GetComponent<tower_controller>().getLevelAmount();
        damage.fillAmount = tower.GetComponent<tower_controller>().getDamageAmount();
        speed.fillAmount = tower.GetComponent<tower_controller>().getSpeedAmount();

        levelUpdate.fillAmount = tower.GetComponent<tower_controller>().getLevelUpdateAmount();
        damageUpdate.fillAmount = tower.GetComponent<tower_controller>().getDamageUpdateAmount();
        speedUpdate.fillAmount = tower.GetComponent<tower_controller>().getSpeedUpdateAmount();

        towerName.text = tower.GetComponent<tower_controller>().nameTower.text;
        towerName.font = tower.GetComponent<tower_controller>().nameTower.font;
	}

public void updateTower()
    {
        // Upgrades are ignored while another menu is up or while the popup is hidden.
        if(!WinGameMenu.IsShow && !game_menu_interface.isGameMenuActive && !LoseGameMenu.IsShow && GetComponent<Animator>().GetBool("show")) 
        tower.GetComponent<tower_controller>().updateLevel();
    }
    public void deleteTower()
    {
        if (!WinGameMenu.IsShow && !game_menu_interface.isGameMenuActive && !LoseGameMenu.IsShow && GetComponent<Animator>().GetBool("show"))
        {
            GetComponent<Animator>().SetBool("show", false);
            // The popup hides before the tower's own deleteTower runs.
            tower.GetComponent<tower_controller>().deleteTower();
        }
    }

    private void Update()
    {
        if (firstTouch)
        {
            firstTouch = false;
        }
        else
        {

            if (Input.GetMouseButtonDown(0))
            {
                // A raycast with a zero direction returns the collider under the point. Any other
                // result, including no collider, closes the popup.
                Vector3 touchPos = cam.ScreenToWorldPoint(Input.mousePosition);

                RaycastHit2D rc = Physics2D.Raycast(touchPos, Vector2.zero);

                if (rc.collider != gameObject.GetComponent<Collider2D>())
                {
                    CloseMenu();
                }

            }

        }
    }

    /// <summary>
    /// The popup also closes when the pointer leaves its collider.
    /// </summary>
    private void OnMouseExit()
    {
        
        CloseMenu();
    }

    private void CloseMenu()
    {
        // The tower reference is kept after closing; only its radius display is turned off, and
        // only if a tower was ever set.
        if(tower!=null)
            tower.GetComponent<tower_controller>().radius.parent.GetComponent<Animator>().SetBool("show", false);
        
        GetComponent<Animator>().SetBool("show", false);
    }


}
