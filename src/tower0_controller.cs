/*
 * Machine-gun tower that, on each shot, damages its target directly and, when the damage call
 * returns true, shows a small explosion at the target.
 */
using UnityEngine;

public class tower0_controller : tower_controller
{
    public float sizeBang;

    //Тип 0 - башня пулемет - простая, средняя, наносит небольшой урон, не очень большая зона поражения
    public override void init(int type, int level)
    {
        base.init(type, level);
        // Each child named "fire" adds one to level_loader.needBangs[0].
        for (int it = 0; it < cashTransform.childCount; it++)
        {
            if (cashTransform.GetChild(it).name.Equals("fire"))
                level_loader.needBangs[0]++;
        }
    }
    protected override void fire()
    {
        timeShoot = 1 / vFire;
        if (targetTransform.GetComponent<enemies_controller>().lifeLine.GetComponent<life_line>().setDamage(damage))
            level_factory.createBang(targetTransform.position, 0, 2,sizeBang);

            for (int it = 0; it < effects.Count; it++)
            if(effects[it]!=null)
                effects[it].SetActive(true);
    }
}
