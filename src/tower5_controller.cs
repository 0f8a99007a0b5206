/*
 * Tower that attacks with a persistent flash object instead of discrete shots, and init adds 6 to
 * level_loader.needFlash[0] after base setup. While the game is playing, Update hides and drops
 * the flash and searches when there is no target, otherwise attacks, and it advances the shot
 * timer on every playing frame. fire creates or replaces the flash from toolTransform.
 */
using UnityEngine;

public class tower5_controller : tower_controller
{
    /// <summary>
    /// Current flash, or null when none exists; it is cleared whenever the target is lost.
    /// </summary>
    private Transform flash;
    public Transform toolTransform;

    public override void init(int type, int level)
    {
        base.init(type, level);
        for (int i = 0; i < 6; i++)
        {
            level_loader.needFlash[0]++;
        }
    }
    public override float getDamageAmount()
    {
        // Current damage relative to maxDamage, times 5.
        return damage / maxDamage * 5;
    }
    public override float getDamageUpdateAmount()
    {
        // Next level's damage on the same scale, and 0 at the last level.
        if (level + 1 < level_loader.towerParametrs[type].Count)
        {
            return (level_loader.towerParametrs[type][level + 1].damage /
                maxDamage * 5);
        }
        else { return 0; }
    }
    protected override void Update()
    {
        if (GameParametrs.ISPLAY)
        {
            if (targetTransform == null)
            {
                if (flash != null)
                {
                    flash.gameObject.SetActive(false);
                }
                flash = null;
                searchTarget();
            }
            else { attackTarget(); }

            timeShootUpdate();
        }
    }
    protected override void fire()
    {
        for (int i = 0; i < effects.Count; i++)
        {
            if (effects[i] != null)
            {
                effects[i].SetActive(true);
            }
        }

        // A new flash is built only when none exists or the current one starts from another
        // transform; otherwise the current flash is kept.
        if (flash == null)
        {
            flash = level_factory.createFlash(0, toolTransform,
                targetTransform, cashTransform, null,
                damage, vFire, sqR, 1);
        }
        else if(flash.GetComponent<flash_bullet>().from!= toolTransform)
        {
            flash = null;
            flash = level_factory.createFlash(0, toolTransform,
                targetTransform, cashTransform, null,
                damage, vFire, sqR, 1);
        }
    }
}
