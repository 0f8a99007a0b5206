/*
 * Stat records and the shared behaviour of towers. init must run first: it parents the tower under
 * its type and level and sizes its bound circle. setParameters then applies shop and reward
 * percentages, snapshots the results for bonus resets, and moves and shows the tower. While the
 * game runs, Update picks the nearest enemy within r, turns toward it and calls the subclass fire
 * hook once timeShoot has run out and the aim is within 5°. Upgrading hides this tower and creates
 * its next-level replacement; selling refunds half the stored price.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stat record for a tower: range, damage, fire rate, projectile speed and price.
/// </summary>
public class gun_parametrs
{
    public int type, level;
    public float radius, damage, vFire, vBullet;
    public int price;

    public void set(int type, int level, float radius, float damage, float vFire, float vBullet, int price)
    {
        this.type = type;
        this.level = level;
        this.radius = radius;
        this.damage = damage;
        this.vFire = vFire;
        this.vBullet = vBullet;
        this.price = price;
    }
    /// <summary>
    /// The short form leaves level, vFire and vBullet at their previous values.
    /// </summary>
    public void set(int type, float radius, float damage, int price)
    {
        this.type = type;
        this.radius = radius;
        this.damage = damage;
        this.price = price;
    }
}
public class tower_controller : MonoBehaviour
{
    protected float rBoundTower;
    /// <summary>
    /// Seconds left until the next shot; the tower may fire once this reaches zero or below.
    /// </summary>
    protected float timeShoot;

    protected Transform targetTransform;
    protected int price;
    protected float r;
    protected float damage, vFire, vBullet;

    /// <summary>
    /// Cached r * r for squared-distance range checks.
    /// </summary>
    protected float sqR;
    /// <summary>
    /// Stats after shop and reward scaling but before any bonus; DeActivateBonus restores from
    /// them.
    /// </summary>
    private float damage0, vFire0;

    protected Transform cashTransform;//текущий трансформ 
    protected float maxSpeed = 10;
    protected float maxDamage = 160;

    //Общие  характеристики для всех башен пользователя
    private float rotateSpeed = 240f;
    public bool isAirTypeTargetFind, isShipTypeTargetFind;

    //Параметры 
    protected int type;//тип
    protected int level;//уровень

    private Transform bound;

    public Transform radius;

    public Sprite fullSprite;


    /// <summary>
    /// One tower menu shared by all towers, looked up by name on the first init.
    /// </summary>
    static tower_menu towerMenu;

    private bool isSetupRadius;
    public List<GameObject> effects;

    public Text nameTower;

    public enum Bonuses
    {
        Damage = 0,
        Speed = 1,
        All = 2,
    }

    #region Инициализация

    /// <summary>
    /// Must run after init, which sets cashTransform and level. Ability scaling runs before vFire0
    /// and damage0 are taken, so bonus resets return to the scaled values. DeActivateBonus(All)
    /// clears any bonus left over from an earlier use of this object.
    /// </summary>
    public virtual void setParameters(Quaternion rotation, Vector3 pos, float r, float damage, float vFire, float vBullet, int price)
    {
        this.r = r;
        this.damage = damage;
        this.vFire = vFire;
        this.vBullet = vBullet;
        this.price = price;
        sqR = r * r;
        SetWarParametrsWithAbility();
        vFire0 = this.vFire;
        damage0 = this.damage;
        // The stored price doubles above level 0, which also doubles the sale refund: price 100 at
        // level 1 is stored as 200 and sells for 100.
        if (level > 0)
            this.price *= 2;
        cashTransform.position = new Vector3(pos.x, pos.y, 0);
        cashTransform.rotation = rotation;
        timeShoot = 0;
        // The range sprite is scaled from r on the first call only.
        if (isSetupRadius == false)
            setupRadius();
        DeActivateBonus(Bonuses.All);
        nameTower.GetComponent<Localization>().Init();
        gameObject.SetActive(true);
        radius.parent.GetComponent<Animator>().SetBool("show", false);
    }
    /// <summary>
    /// Shop upgrades (PlayerBonus 0 damage %, 1 fire rate %) and the daily reward's damage %.
    /// </summary>
    protected virtual void SetWarParametrsWithAbility()
    {
        // Each percentage multiplies in turn: damage 50 with a 20% shop bonus and a 10% reward
        // bonus becomes 50 * 1.2 * 1.1 = 66.
        damage *= 1f + PrefManager.GetIntPref(PrefManager.PlayerBonus, 0) / 100f;
        vFire *= 1f + PrefManager.GetIntPref(PrefManager.PlayerBonus, 1) / 100f;
        damage *= 1f + PrefManager.GetIntPref(PrefManager.RewardBonusDmg) / 100f;
    }

    public virtual void init(int type, int level)
    {
        cashTransform = transform;
        cashTransform.parent = level_factory.towers.GetChild(type).GetChild(level);
        timeShoot = 0;
        this.type = type;
        this.level = level;
        setupBound();
        if (towerMenu == null)
        {
            towerMenu = GameObject.Find("Tower_menu").GetComponent<tower_menu>();
        }
    }
    #endregion
    #region Стандартные функции
    protected virtual void Update()
    {
        if (GameParametrs.ISPLAY)
        {
            if (targetTransform == null)
                searchTarget();
            else
                attackTarget();
            timeShootUpdate();
        }
    }

    protected virtual void timeShootUpdate()
    {
        // Counts down only while positive, so timeShoot stops between -deltaTime and 0.
        if (timeShoot > 0)
            timeShoot -= Time.deltaTime;
    }

    protected virtual void searchTarget()
    {
        // Starting at sqR limits the pick to enemies strictly within r. dist carries across the
        // tank, ship and plane lists, so the nearest of all enabled kinds wins; if none is in
        // range, no target is set.
        float dist = sqR;
        for (int it = tank_controller.currentTanks.Count - 1; it >= 0; it--)
        {
            Transform enemy = tank_controller.currentTanks[it];
            if (Mathf.Abs(enemy.position.x - cashTransform.position.x) < r)
                if (Mathf.Abs(enemy.position.y - cashTransform.position.y) < r)
                {
                    float d = (cashTransform.position - enemy.position).sqrMagnitude;
                    if (d < dist)
                    {
                        dist = d;
                        targetTransform = enemy;
                    }
                }
        }
        if (isShipTypeTargetFind)
        {
            for (int it = ship_controller.currentShips.Count - 1; it >= 0; it--)
            {
                Transform enemy = ship_controller.currentShips[it];
                if (Mathf.Abs(enemy.position.x - cashTransform.position.x) < r)
                    if (Mathf.Abs(enemy.position.y - cashTransform.position.y) < r)
                    {
                        float d = (cashTransform.position - enemy.position).sqrMagnitude;
                        if (d < dist)
                        {
                            dist = d;
                            targetTransform = enemy;
                        }
                    }
            }
        }
        if (isAirTypeTargetFind)
        {
            for (int it = plane_controller.currentPlanes.Count - 1; it >= 0; it--)
            {
                Transform enemy = plane_controller.currentPlanes[it];
                if (Mathf.Abs(enemy.position.x - cashTransform.position.x) < r)
                    if (Mathf.Abs(enemy.position.y - cashTransform.position.y) < r)
                    {
                        float d = (cashTransform.position - enemy.position).sqrMagnitude;
                        if (d < dist)
                        {
                            dist = d;
                            targetTransform = enemy;
                        }
                    }
            }
        }
    }


    protected virtual void attackTarget()
    {
        // The target is dropped when it leaves range or is deactivated; the next frame searches
        // again.
        if ((cashTransform.position - targetTransform.position).sqrMagnitude > sqR || targetTransform.gameObject.activeSelf == false)
        {
            targetTransform = null;
        }
        else
        {
            float angC = Mathf.Atan2(targetTransform.position.y - cashTransform.position.y, targetTransform.position.x - cashTransform.position.x) * Mathf.Rad2Deg;
            // Atan2 gives -180..180 while eulerAngles.z is 0..360, so negative angles are shifted:
            // -30° becomes 330°.
            if (angC < 0)
                angC += 360;

            // Beyond 5° the tower turns at rotateSpeed (240°/s); within 5° it snaps onto the
            // target.
            if (Mathf.Abs(cashTransform.eulerAngles.z - angC) > 5)
                cashTransform.rotation = Quaternion.RotateTowards(cashTransform.rotation, Quaternion.Euler(0, 0, angC), rotateSpeed * Time.deltaTime);
            else
                cashTransform.rotation = Quaternion.Euler(0, 0, angC);

            if (timeShoot <= 0)
            {
                // Fires only when the cooldown has run out and the barrel is within 5° of the
                // target.
                if (Mathf.Abs(cashTransform.eulerAngles.z - angC) < 5)
                    fire();
            }
        }
    }

    /// <summary>
    /// Empty hook; tower0, tower1 and tower2 override it and reset timeShoot to 1 / vFire.
    /// </summary>
    protected virtual void fire()
    { }

    private void setupBound()
    {
        fullSprite = cashTransform.Find("sprite").GetComponent<SpriteRenderer>().sprite;
        bound = cashTransform.Find("bound");
        // Takes the larger of the sprite's extents left and right of its pivot, in world units.
        // Width 2 with pivot 0.6 from the left gives 2 > 1.2, so 2 - 0.6 = 1.4, and 1.61 after the
        // 15% margin.
        if (fullSprite.bounds.size.x > 2 * fullSprite.pivot.x / fullSprite.pixelsPerUnit)
            rBoundTower = fullSprite.bounds.size.x - fullSprite.pivot.x / fullSprite.pixelsPerUnit;
        else
            rBoundTower = fullSprite.pivot.x / fullSprite.pixelsPerUnit;
        rBoundTower *= 1.15f;
        // This scale makes the bound sprite's diameter equal 2 * rBoundTower, matching the
        // collider.
        float scale = rBoundTower / bound.GetComponent<SpriteRenderer>().sprite.bounds.size.x * 2;
        GetComponent<CircleCollider2D>().radius = rBoundTower;
        bound.localScale = new Vector3(scale, scale, 1);
    }

    private void setupRadius()
    {
        radius = cashTransform.Find("radius").Find("radius");
        radius.gameObject.SetActive(true);
        Sprite sprite = radius.GetComponent<SpriteRenderer>().sprite;
        // Scales the range sprite so its diameter is 2r: a sprite 4 units wide with r = 300 gets
        // scale 150.
        float scale = r / sprite.bounds.size.x * 2;
        radius.localScale = new Vector3(scale, scale, 1);
        isSetupRadius = true;
    }
    #endregion

    public void visibleBound(bool visible)
    {
        bound.gameObject.SetActive(visible);
    }

    //геттеры
    public float getBoundR() { return rBoundTower; }
    public float GetR() { return r; }
    public float GetSqR() { return sqR; }


    public int getPrice() { return price; }
    public float getLevelAmount()
    {
        // Level as a fraction of the top level: with four levels, level 2 gives 2 / 3.
        return (float)level / (level_loader.towerParametrs[type].Count - 1);
    }

    public virtual float getDamageAmount()
    {
        return damage / maxDamage;
    }
    public virtual float getSpeedAmount()
    {
        return vFire / maxSpeed;
    }

    /// <summary>
    /// The update getters report the next level's stats as fractions, or 0 when the tower is
    /// already at the top level; getUpdatePrice follows the same rule.
    /// </summary>
    public float getLevelUpdateAmount()
    {

        if (level + 1 < level_loader.towerParametrs[type].Count)
            return (float)(level + 1) / (level_loader.towerParametrs[type].Count - 1);
        else
            return 0;
    }
    public virtual float getDamageUpdateAmount()
    {

        if (level + 1 < level_loader.towerParametrs[type].Count)
            return level_loader.towerParametrs[type][level + 1].damage / maxDamage;
        else
            return 0;
    }
    public float getSpeedUpdateAmount()
    {

        if (level + 1 < level_loader.towerParametrs[type].Count)
            return level_loader.towerParametrs[type][level + 1].vFire / maxSpeed;
        else
            return 0;
    }
    public int getUpdatePrice()
    {
        if (level_loader.towerParametrs[type].Count > level + 1)
            return level_loader.towerParametrs[type][level + 1].price;
        else
            return 0;
    }

    //Функции взаимодействия
    void OnMouseDown()
    {
        // The menu opens only when neither the game menu nor the win menu is showing.
        if (game_menu_interface.isGameMenuActive == false)
            if (WinGameMenu.IsShow == false)
                if (towerMenu != null)
                {
                    towerMenu.setTower(cashTransform);
                }
    }
    /// <summary>
    /// Called on the replacement tower after an upgrade; unlike a click, it does not check the win
    /// menu.
    /// </summary>
    public void CallTowerMenuAfterUpdate()
    {
        if (game_menu_interface.isGameMenuActive == false)
        {
            if (towerMenu != null)
            {
                towerMenu.setTower(cashTransform);
            }
        }
    }
    public void updateLevel()
    {
        // An upgrade needs a next level and enough money; otherwise the tower menu is hidden.
        if ((level + 1) < level_loader.towerParametrs[type].Count)
        {
            if (interface_controller.money >= getUpdatePrice())
            {
                interface_controller.setMoney(interface_controller.money - getUpdatePrice());
                radius.parent.GetComponent<Animator>().SetBool("show", true);
                // Upgrading replaces the object: this tower is hidden, and a new one with the next
                // level's stats is created at the same position and rotation, which then passes
                // itself to the tower menu.
                gameObject.SetActive(false);
                GameObject go = level_factory.createTower(type, level + 1, cashTransform.rotation, cashTransform.position, level_loader.towerParametrs[type][level + 1].radius, level_loader.towerParametrs[type][level + 1].damage, level_loader.towerParametrs[type][level + 1].vFire, level_loader.towerParametrs[type][level + 1].vBullet, level_loader.towerParametrs[type][level + 1].price);
                go.GetComponent<tower_controller>().CallTowerMenuAfterUpdate();
            }
            else
            {
                towerMenu.GetComponent<Animator>().SetBool("show", false);
            }
        }
        else
        {
            towerMenu.GetComponent<Animator>().SetBool("show", false);
        }
    }

    public void deleteTower()
    {
        // The refund is half the stored price, using integer division: 75 returns 37.
        interface_controller.setMoney(interface_controller.money + price / 2);
        radius.parent.GetComponent<Animator>().SetBool("show", true);
        gameObject.SetActive(false);
    }
    #region Способности
    /// <summary>
    /// Bonuses multiply the current values, so activating the same one twice gives ×4 until
    /// DeActivateBonus restores the snapshots. All has no effect here.
    /// </summary>
    public virtual void ActivateBonus(Bonuses bonus)
    {
        if (bonus == Bonuses.Speed)
            vFire *= 2;
        if (bonus == Bonuses.Damage)
            damage *= 2;
    }
    public void DeActivateBonus(Bonuses bonus)
    {
        if (bonus == Bonuses.Speed)
            vFire = vFire0;
        if (bonus == Bonuses.Damage)
            damage = damage0;
        if (bonus == Bonuses.All)
        {
            vFire = vFire0;
            damage = damage0;
        }
    }

    #endregion
    #region Сохранение
    /// <summary>
    /// Stores type, level, position and facing under keys for the current level, stage and tower
    /// index; SaveInProgressStage writes the same values to a separate set of keys.
    /// </summary>
    public void SaveInStage(int idTower)
    {
        PrefManager.SetPref(PrefManager.TowerTypeAfterStage, PreLoadSceneController.idLevel, PreLoadSceneController.idStage, idTower, type);
        PrefManager.SetPref(PrefManager.TowerLevelAfterStage, PreLoadSceneController.idLevel, PreLoadSceneController.idStage, idTower, level);
        PrefManager.SetPref(PrefManager.TowerXAfterStage, PreLoadSceneController.idLevel, PreLoadSceneController.idStage, idTower, cashTransform.position.x);
        PrefManager.SetPref(PrefManager.TowerYAfterStage, PreLoadSceneController.idLevel, PreLoadSceneController.idStage, idTower, cashTransform.position.y);
        PrefManager.SetPref(PrefManager.TowerAngAfterStage, PreLoadSceneController.idLevel, PreLoadSceneController.idStage, idTower, cashTransform.eulerAngles.z);
    }
    public void SaveInProgressStage(int idTower)
    {
        PrefManager.SetPref(PrefManager.TowerTypeInStage, PreLoadSceneController.idLevel, PreLoadSceneController.idStage, idTower, type);
        PrefManager.SetPref(PrefManager.TowerLevelInStage, PreLoadSceneController.idLevel, PreLoadSceneController.idStage, idTower, level);
        PrefManager.SetPref(PrefManager.TowerXInStage, PreLoadSceneController.idLevel, PreLoadSceneController.idStage, idTower, cashTransform.position.x);
        PrefManager.SetPref(PrefManager.TowerYInStage, PreLoadSceneController.idLevel, PreLoadSceneController.idStage, idTower, cashTransform.position.y);
        PrefManager.SetPref(PrefManager.TowerAngInStage, PreLoadSceneController.idLevel, PreLoadSceneController.idStage, idTower, cashTransform.eulerAngles.z);
    }
    #endregion

}
