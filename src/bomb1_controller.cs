/*
 * A bomb variant that explodes with area damage and, on a direct hit, damages one enemy through
 * its life line.
 */
using UnityEngine;

public class bomb1_controller : bomb_controller
{
    #region Сисемные функции
    public override void init(int type)
    {
        base.init(type);

    }
    public override void bang(float coefV)
    {
        level_factory.createBang(transform.position, 2, level_factory.bangs.childCount, 1.5f * r);
        // Damages everything within radius r of the bomb, then hides the bomb.
        multiDamage(transform.position, r, damage);
        gameObject.SetActive(false);
    }
    protected override void fire(Transform tank)
    {
        tank.GetComponent<enemies_controller>().lifeLine.GetComponent<life_line>().setDamage(damage);
    }


    #endregion
}
