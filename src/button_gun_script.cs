/*
 * Sets up a build button for one tower or bomb kind. init spawns a gun_ico from the Resources
 * prefab, hands it the button's sprite and shows the price from level_loader's tables. A click
 * while no win, lose or game menu is up and time is running moves that icon onto the button and
 * shows it. For towers, the click also turns on the range bound of every active tower.
 */
using UnityEngine;
using UnityEngine.UI;

public class button_gun_script : MonoBehaviour
{

    Transform cashTransform;
    GameObject gun_ico;
    int type;
    bool isInit;
    // Use this for initialization
    public void init(int type, int localType)
    {
        this.type = type;
        
        cashTransform = transform;
        
        // One icon instance is created per init call, kept in gun_ico and reused on every click.
        gun_ico = Instantiate(Resources.Load("prefabs/interface/game/gun_ico_2_0") as GameObject);

        cashTransform.Find("Text").gameObject.SetActive(true);
        cashTransform.Find("Tower").gameObject.SetActive(true);
        cashTransform.Find("Close").gameObject.SetActive(false);
        var air = cashTransform.Find("Air");
        if (air != null)
        {
            air.gameObject.SetActive(true);
        }
               
        // Type 0 is priced from the first entry of towerParametrs for localType and type 1 from
        // bombParametrs; any other type leaves the text unchanged.
        if (type == 0)
        {
            gun_ico.GetComponent<gun_ico_controller>().init(0, localType,
                transform.GetChild(1).GetComponent<Image>().sprite);

            cashTransform.Find("Text").GetComponent<Text>().text = 
                level_loader.towerParametrs[localType][0].price.ToString();
        }
        if (type == 1)
        {
            gun_ico.GetComponent<gun_ico_controller>().init(1, localType,
                transform.GetChild(1).GetComponent<Image>().sprite);

            cashTransform.Find("Text").GetComponent<Text>().text = 
                level_loader.bombParametrs[localType].price.ToString();
        }

        isInit = true;
    }

    public void activateIco()
    {
        gun_ico.transform.position = transform.position;
        gun_ico.SetActive(true);

        if (type == 0)
        {
            // Towers sit three levels deep under level_factory.towers, and only active ones get
            // visibleBound(true).
            for (int i = 0; i < level_factory.towers.childCount; i++)
            {
                for (int j = 0; j < level_factory.towers.GetChild(i).childCount; j++)
                {
                    for (int z = 0; z < level_factory.towers.GetChild(i).GetChild(j).childCount; z++)
                    {
                        if (level_factory.towers.GetChild(i).GetChild(j).GetChild(z).gameObject.activeSelf)
                        {
                            level_factory.towers.GetChild(i).GetChild(j).GetChild(z).GetComponent<tower_controller>().visibleBound(true);
                        }

                    }
                }
            }
        }
    }

    public void OnMouseDown()
    {
        // Clicks before init are ignored, since gun_ico and type are not set yet.
        if (isInit == false)
        {
            return;
        }
        if (
              (!WinGameMenu.IsShow &&
              !game_menu_interface.isGameMenuActive &&
              !LoseGameMenu.IsShow &&
              Time.timeScale != 0)
          )
        {
            activateIco();
          
        }
      
    }
}
