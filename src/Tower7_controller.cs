/*
 * Tower that fires rockets, rotating the launch point across the children of cashTransform named
 * "tool". init collects those points after base setup, and fire turns on the effects, sets the
 * shot timer and launches one rocket. The damage getters report current and next-level damage on a
 * scale of 3.5.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tower7_controller : tower_controller {
    private int currentTool;
    /// <summary>
    /// Launch points in child order; currentTool indexes the next one to use.
    /// </summary>
    private List<Transform> tool = new List<Transform>();

    public override void init(int type, int level)
    {
        base.init(type,level);
        currentTool = 0;
        for (int i = 0; i < cashTransform.childCount; i++)
        {
            if (cashTransform.GetChild(i).name.Equals("tool"))
            {
                tool.Add(cashTransform.GetChild(i));
            }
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
        // Shot interval is the inverse of vFire: a vFire of 2 gives 0.5.
        timeShoot = 1 / vFire;

        for (int i = 0; i < effects.Count; i++)
        {
            if (effects[i] != null)
            {
                effects[i].SetActive(true);
            }
        }
        createRocket();
    }
    private void createRocket()
    {
        level_factory.createRocket(2, tool[currentTool].position,
            cashTransform.rotation.eulerAngles.z, targetTransform,
            damage, vBullet);
        // Wraps around, so with three tools the launch sequence is 0, 1, 2, 0.
        if (currentTool < tool.Count - 1)
        {
            currentTool++;
        }
        else
        {
            currentTool = 0;
        }
    }
    public override float getDamageAmount()
    {
        // For example, damage 50 with maxDamage 100 gives 1.75.
        return (damage * 3.5f / maxDamage);
    }
    public override float getDamageUpdateAmount()
    {
        // Returns 0 when level is already the last entry in towerParametrs for this type.
        if (level + 1 < level_loader.towerParametrs[type].Count)
        {
            return (level_loader.towerParametrs[type][level + 1].damage /
                maxDamage * 3.5f);
        }
        else { return 0; }
    }
}
