/*
 * Homing rocket that, each frame while the game runs, turns toward its target at a limited rate
 * and flies forward along its local x axis at speed v. When the target is deactivated, the rocket
 * drops it and asks for a new one. On a hit it damages the tank's life line and, if that call
 * returns true, spawns an explosion.
 */
using UnityEngine;

public class rocket0_controller : rocket_controller
{
    float angv;
    public override void Init(int type)
    {
        base.Init(type);
        r = 300;
        sqR = r * r;
    }
    public override void Refresh(Vector3 pos, float ang, Transform newTarget, float damage, float v0)
    {
        base.Refresh(pos, ang, newTarget, damage, v0);
        // The turn rate in degrees per second grows with speed, so faster rockets still curve onto
        // the target; v = 100 gives 190°/s.
        angv = 1.9f * v;
    }
    void Update()
    {
        if (GameParametrs.ISPLAY)
        {
            if (targetTransform != null)
            {
                if (targetTransform.gameObject.activeSelf == false)
                {
                    targetTransform = null;
                    findNewTarget();
                }
                else
                {
                    float ang = Mathf.Atan2(targetTransform.position.y - cashTransform.position.y, targetTransform.position.x - cashTransform.position.x) * Mathf.Rad2Deg;
                    cashTransform.rotation = Quaternion.RotateTowards(cashTransform.rotation, Quaternion.Euler(0, 0, ang), angv * Time.deltaTime);
                    collideTarget();
                }
            }
            else
                findNewTarget();
            cashTransform.Translate(v * Time.deltaTime, 0, 0);
        }
    }
    protected override void bang(Transform tank)
    {
        if (tank.GetComponent<enemies_controller>().lifeLine.GetComponent<life_line>().setDamage(damage))
            level_factory.createBang(targetTransform.position, 2, 6,50);
    }

}
