/*
 * Slowing tower that deals no damage: while it has a target it keeps a snow emitter running, and
 * on each cooldown it slows every tank, plus every ship if enabled, that lies inside a triangular
 * cone in front of it. setParameters builds the cone once from the tower's facing at that moment.
 * fire rotates the cone by however far the tower has turned since, then tests each enemy against a
 * square of side 2r and then against the triangle. The base class's searchTarget and attackTarget
 * drive these calls.
 */
using UnityEngine;

public class tower2_controller : tower_controller
{
    #region Способности
    public MyEmitter snowEmitter;
    /// <summary>
    /// Only the damage bonus applies, so a speed bonus leaves the fire rate unchanged.
    /// </summary>
    public override void ActivateBonus(Bonuses bonus)
    {
        if (bonus == Bonuses.Damage)
            damage *= 2;
    }
    #endregion
    #region Инициализация
    /// <summary>
    /// Left empty, so shop and reward percentages do not scale this tower's stats.
    /// </summary>
    protected override void SetWarParametrsWithAbility()
    {
    }
    public override void init(int type, int level)
    {
        base.init(type, level);
    }
    #endregion
    /// <summary>
    /// Reports zero instead of damage / maxDamage, as this tower slows rather than damages.
    /// </summary>
    public override float getDamageAmount()
    {
        return 0;
    }
    public override float getDamageUpdateAmount()
    {
        return 0;
    }
    Vector3 point_1_Base;
    Vector3 point_2_Base;
    Vector3 point_0_Base;

    Vector3 point_1_Rotate;
    Vector3 point_2_Rotate;
    Vector3 point_0_Rotate;

    GameObject trail1;
    GameObject trail2;
    GameObject trail3;


    /// <summary>
    /// The tower's z angle when the cone was built; fire rotates the cone by the difference from
    /// it.
    /// </summary>
    float startAng;
    Vector3 dirRotatePointAroundPivot;
    public override void setParameters(Quaternion rotation, Vector3 pos, float r, float damage, float vFire, float vBullet, int price)
    {
        base.setParameters(rotation, pos, r, damage, vFire, vBullet, price);
        // Lower bound of the square prefilter in fire: an enemy passes when -r < dx < r and -r <
        // dy < r.
        antiR = -this.r;
        snowEmitter.SetTime(r*.8f);
        {
            float ang = 16;
            float rMove = 80;
            startAng = cashTransform.eulerAngles.z;
            // The cone's apex sits 80 units behind the tower along its facing. The two far corners
            // lie r + 80 from the apex, turned 16° to either side, so the cone reaches roughly r
            // ahead of the tower.
            point_0_Base = RotatePointAroundPivot(new Vector3(-rMove, 0) + cashTransform.position, cashTransform.position, Quaternion.Euler(cashTransform.eulerAngles));
            point_1_Base = RotatePointAroundPivot(new Vector3(r + rMove, 0) + point_0_Base, point_0_Base, Quaternion.Euler(cashTransform.eulerAngles.x, cashTransform.eulerAngles.y, cashTransform.eulerAngles.z - ang));
            point_2_Base = RotatePointAroundPivot(new Vector3(r + rMove, 0) + point_0_Base, point_0_Base, Quaternion.Euler(cashTransform.eulerAngles.x, cashTransform.eulerAngles.y, cashTransform.eulerAngles.z + ang));
        }
    }
    public Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion angles)
    {
        dirRotatePointAroundPivot = point - pivot; // get point direction relative to pivot
        dirRotatePointAroundPivot = angles * dirRotatePointAroundPivot; // rotate it
        point = dirRotatePointAroundPivot + pivot; // calculate rotated point
        return point;
    }
    Transform currentEnemies;
    enemies_controller currentEnemiesController;
    float a;
    float b;
    float c;
    float deltaX;
    float deltaY;
    float antiSqrR;
    float antiR;
    /// <summary>
    /// Point-in-triangle test: each sign tells which side of an edge PTest lies on, and the point
    /// counts as inside when all three agree, for either winding order of the corners.
    /// </summary>
    private bool IsCollide(Vector3 P1, Vector3 P2, Vector3 P3, Vector3 PTest)
    {
        a = Mathf.Sign((P1.x - PTest.x) * (P2.y - P1.y) - (P2.x - P1.x) * (P1.y - PTest.y));
        b = Mathf.Sign((P2.x - PTest.x) * (P3.y - P2.y) - (P3.x - P2.x) * (P2.y - PTest.y));
        c = Mathf.Sign((P3.x - PTest.x) * (P1.y - P3.y) - (P1.x - P3.x) * (P3.y - PTest.y));
        if ((a >= 0 && b >= 0 && c >= 0) || (a <= 0 && b <= 0 && c <= 0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Called whenever the base has no target, so the snow stops as soon as the target is lost.
    /// </summary>
    protected override void searchTarget()
    {
        snowEmitter.isEmit = false;
        base.searchTarget();
    }
    protected override void fire()
    {
        if (snowEmitter.gameObject.activeSelf == false)
        {
            snowEmitter.gameObject.SetActive(true);
        }
        snowEmitter.isEmit = true;

        for (int it = 0; it < effects.Count; it++)
            if (effects[it] != null)
                effects[it].SetActive(true);
        // Rotate the cone about the tower's position by the angle turned since it was built.
        point_0_Rotate = RotatePointAroundPivot(point_0_Base, cashTransform.position, Quaternion.Euler(cashTransform.eulerAngles.x, cashTransform.eulerAngles.y, cashTransform.eulerAngles.z - startAng));
        point_1_Rotate = RotatePointAroundPivot(point_1_Base, cashTransform.position, Quaternion.Euler(cashTransform.eulerAngles.x, cashTransform.eulerAngles.y, cashTransform.eulerAngles.z - startAng));
        point_2_Rotate = RotatePointAroundPivot(point_2_Base, cashTransform.position, Quaternion.Euler(cashTransform.eulerAngles.x, cashTransform.eulerAngles.y, cashTransform.eulerAngles.z - startAng));
        for (int it = tank_controller.currentTanks.Count - 1; it >= 0; it--)
        {
            if (tank_controller.currentTanks[it] != null)
            {
                currentEnemies = tank_controller.currentTanks[it];
                deltaX = currentEnemies.position.x - cashTransform.position.x;
                deltaY = currentEnemies.position.y - cashTransform.position.y;
                if (deltaX > antiR&&deltaX<r&&deltaY<r && deltaY > antiR)
                    if (IsCollide(point_0_Rotate, point_1_Rotate, point_2_Rotate, currentEnemies.position))
                    {
                        currentEnemiesController = currentEnemies.GetComponent<enemies_controller>();
                        // The slow amount is damage times the time since the last reset. The base
                        // fires only once timeShoot <= 0, so with vFire = 2 and timeShoot = -0.02
                        // the amount is damage * 0.52.
                        currentEnemiesController.slow(damage * (1.0f / vFire - timeShoot));
                    }
            }
        }
        // Ships are swept only when this tower is set to target them; planes are never swept.
        if (isShipTypeTargetFind)
        {
            for (int it = ship_controller.currentShips.Count - 1; it >= 0; it--)
            {
                if (ship_controller.currentShips[it] != null)
                {
                    currentEnemies = ship_controller.currentShips[it];
                    deltaX = currentEnemies.position.x - cashTransform.position.x;
                    deltaY = currentEnemies.position.y - cashTransform.position.y;
                    if (deltaX > antiR && deltaX < r && deltaY < r && deltaY > antiR)
                        if (IsCollide(point_0_Rotate, point_1_Rotate, point_2_Rotate, currentEnemies.position))
                        {
                            currentEnemiesController = currentEnemies.GetComponent<enemies_controller>();
                            currentEnemiesController.slow(damage * (1.0f / vFire - timeShoot));
                        }
                }
            }
        }
        // The cooldown is reset after the sweep because the slow amount above reads the overshoot
        // in timeShoot.
        timeShoot = 1 / vFire;
    }
}
