/*
 * Base class for pooled rockets. Init runs once: it parents the rocket under the rockets child for
 * its type, raises the needBangs counts, precomputes the collision square, sets up trails and
 * deactivates the rocket. Refresh reuses the rocket with a new position, heading, target, damage
 * and speed. Subclasses call findNewTarget to pick the nearest enemy, collideTarget to detect a
 * hit, and multiDamage for area damage, and they override bang and fire. Tanks are always
 * candidates; ships and planes count only when their flags are set.
 */
using System.Collections.Generic;
using UnityEngine;

public class rocket_controller : MonoBehaviour {

    /// <summary>
    /// Index of the child of level_factory.rockets that this rocket is parented under.
    /// </summary>
    protected int type;

    /// <summary>
    /// v is 100 times the v0 passed to Refresh. r is the half-width of the square search window,
    /// and sqR is the squared-distance limit that findNewTarget starts from.
    /// </summary>
    protected float v ;
    protected float r ;
    protected float damage;
    protected float sqR;


    protected Transform cashTransform;
    protected Transform targetTransform ;

    public bool isAirTypeTargetFind;
    public bool isShipTypeTargetFind;

    /// <summary>
    /// distCollide holds distCollideRoot squared; collideTarget compares each axis against
    /// distCollideRoot itself.
    /// </summary>
    protected int distCollide ;
    public int distCollideRoot;

    public List<Transform> trail;
    public int idTrail;

    public virtual void Init(int type)
    {
        
        cashTransform = transform;
        this.type = type;          
        transform.parent = level_factory.rockets.GetChild(type);
        // Starts at 1, so child 0 of bangs is never counted. With 4 bang children, each rocket
        // adds 1 to needBangs[1], [2] and [3].
        for (int i = 1; i < level_factory.bangs.childCount; i++)
        {
            level_loader.needBangs[i]++;
        }

        // For example, distCollideRoot 3 gives distCollide 9.
        distCollide = distCollideRoot * distCollideRoot;

        for (int i = 0; i < trail.Count; i++)
        {
            trail[i].GetComponent<TrailCreator>().Init(idTrail);
        }

        // Pooled: the rocket stays inactive until Refresh turns it on.
        gameObject.SetActive(false);
    }

    public virtual void Refresh(Vector3 pos, float ang, Transform newTarget,float damage,float v0)
    {
        cashTransform.gameObject.SetActive(true);
        cashTransform.position = pos;
        cashTransform.rotation = Quaternion.Euler(0, 0, ang);
       
        targetTransform = newTarget;
        // For example, v0 0.5 gives v 50, and every trail is refreshed with that same speed.
        this.v = 100* v0;
        this.damage = damage;


        for (int i = 0; i < trail.Count; i++)
        {
            trail[i].GetComponent<TrailCreator>().Refresh(v);
        }
    }

    /// <summary>
    /// Picks the nearest candidate whose squared distance is below the current minimum, starting
    /// from sqR. If nothing qualifies, targetTransform keeps its previous value. Tanks are checked
    /// first, then ships, then planes. Because the comparison is strict, an equally distant later
    /// candidate does not replace an earlier one.
    /// </summary>
    protected void findNewTarget()
    {
        bool isNewTarget = false;
        float min = sqR;
        for (int i = tank_controller.currentTanks.Count - 1; i >= 0; i--)
        {
            Transform trTarget = tank_controller.currentTanks[i];
            // A cheap per-axis box test rejects far targets before computing sqrMagnitude.
            if (Mathf.Abs(trTarget.position.x - cashTransform.position.x) < r)
            {
                if (Mathf.Abs(trTarget.position.y - cashTransform.position.y) < r)

                {
                    float currentDist = (cashTransform.position - trTarget.position).sqrMagnitude;
                    if (currentDist < min)
                    {                       
                        min = currentDist;
                        targetTransform = trTarget;
                        isNewTarget = true;
                    }
                }
            }
        }

        if (isShipTypeTargetFind)
        {
            for (int i = ship_controller.currentShips.Count - 1; i >= 0; i--)
            {
                Transform trTarget = ship_controller.currentShips[i];
                if (Mathf.Abs(trTarget.position.x - cashTransform.position.x) < r)
                {
                    if (Mathf.Abs(trTarget.position.y - cashTransform.position.y) < r)

                    {
                        float currentDist = (cashTransform.position - trTarget.position).sqrMagnitude;
                        if (currentDist < min)
                        {
                            min = currentDist;
                            targetTransform = trTarget;
                            isNewTarget = true;
                        }
                    }
                }
            }

        }


        if (isAirTypeTargetFind)
        {
            for (int i = plane_controller.currentPlanes.Count - 1; i >= 0; i--)
            {
                Transform trTarget = plane_controller.currentPlanes[i];
                if (Mathf.Abs(trTarget.position.x - cashTransform.position.x) < r)
                {
                    if (Mathf.Abs(trTarget.position.y - cashTransform.position.y) < r)
                    {
                        float currentDist = (cashTransform.position - trTarget.position).sqrMagnitude;                    
                        if (currentDist < min)
                        {
                            min = currentDist;
                            targetTransform = trTarget;
                            isNewTarget = true;
                        }
                    }
                }
            }
        }
        // Calls time_life.refresh only when the target actually changed in this search.
        if (isNewTarget)
        {
            gameObject.GetComponent<time_life>().refresh();
        }
    }

    protected virtual void collideTarget()
    {
        // The hit test is a square: both axis gaps must be under distCollideRoot. With root 3,
        // offsets of (2, 2.5) count as a hit even though the straight-line distance is about 3.2.
        // targetTransform must be set before this is called.
        if(Mathf.Abs(cashTransform.position.y - targetTransform.position.y) < distCollideRoot)
            if (Mathf.Abs(cashTransform.position.x - targetTransform.position.x) < distCollideRoot)
            {        
                 gameObject.GetComponent<time_life>().refresh();
                 // The rocket is deactivated, returning it to the pool, before bang receives the
                 // target.
                 gameObject.SetActive(false);
                 bang(targetTransform);
            }
    }

    /// <summary>
    /// Empty hooks; subclasses supply the explosion and firing behaviour.
    /// </summary>
    protected virtual void bang(Transform tank)
    {
       
    }

    protected virtual void fire(Transform tank)
    {
       
    }

    /// <summary>
    /// Applies damage through life_line.setDamage to every enemy within radius r of cashTransform.
    /// It runs a box test, then a squared distance check against r * r. There is no cap on how many
    /// enemies are hit; tanks come first, then planes and ships when their flags allow.
    /// </summary>
    protected void multiDamage(Vector3 pos,float r,float damage)
    {        
        float sqR = r * r;
        for (int i = tank_controller.currentTanks.Count - 1; i >= 0; i--)
        {
            Transform trTarget = tank_controller.currentTanks[i];
            if (Mathf.Abs(trTarget.position.x - cashTransform.position.x) < r)
            {
                if (Mathf.Abs(trTarget.position.y - cashTransform.position.y) < r)

                {
                    float currentDist = (cashTransform.position - trTarget.position).sqrMagnitude;
                    if (currentDist < sqR)
                    {
                        trTarget.GetComponent<enemies_controller>().lifeLine.GetComponent<life_line>().setDamage(damage);
                    }
                }
            }
        }
        if (isAirTypeTargetFind)
        {
            for (int i = plane_controller.currentPlanes.Count - 1; i >= 0; i--)
            {
                Transform trTarget = plane_controller.currentPlanes[i];
                if (Mathf.Abs(trTarget.position.x - cashTransform.position.x) < r)
                {
                    if (Mathf.Abs(trTarget.position.y - cashTransform.position.y) < r)
                    {
                        float currentDist = (cashTransform.position - trTarget.position).sqrMagnitude;
                        if (currentDist < sqR)
                        {
                            trTarget.GetComponent<enemies_controller>().lifeLine.GetComponent<life_line>().setDamage(damage);
                        }
                    }
                }
            }
        }

        if (isShipTypeTargetFind)
        {
            for (int i = ship_controller.currentShips.Count - 1; i >= 0; i--)
            {
                Transform trTarget = ship_controller.currentShips[i];
                if (Mathf.Abs(trTarget.position.x - cashTransform.position.x) < r)
                {
                    if (Mathf.Abs(trTarget.position.y - cashTransform.position.y) < r)

                    {
                        float currentDist = (cashTransform.position - trTarget.position).sqrMagnitude;
                        if (currentDist < sqR)
                        {
                            trTarget.GetComponent<enemies_controller>().lifeLine.GetComponent<life_line>().setDamage(damage);
                        }
                    }
                }
            }

        }

    }

    /// <summary>
    /// Trails follow the rocket's render visibility: they are deactivated off-screen and
    /// reactivated on return.
    /// </summary>
    void OnBecameInvisible()
    {
        for (int i = 0; i < trail.Count; i++)
        {
            trail[i].GetComponent<TrailCreator>().DeActivateToVisible();
        }
    }

    void OnBecameVisible()
    {       
        for (int i = 0; i < trail.Count; i++)
        {
            trail[i].GetComponent<TrailCreator>().ActivateToVisible();
        }
    }
}
