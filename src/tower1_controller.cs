/*
 * Rocket tower that, on each shot, launches a type-0 rocket at the current target from one of its
 * launch points, taking them in turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class tower1_controller : tower_controller
{
    List<Transform> tool = new List<Transform>();
    private int currentTool;

    //тип 1 - башня ракетница - дорогая, медленная, наносит большой урон(в среднем в 2 раза больше башни 0) 
    public override void init(int type, int level)
    {
        base.init(type, level);
        currentTool = 0;
        // Children named "tool" become launch points, and each one also adds one to
        // level_loader.needRockets[0].
        for (int it = 0; it < cashTransform.childCount; it++)
        {
            if (cashTransform.GetChild(it).name.Equals("tool"))
            {
                level_loader.needRockets[0]++;
                tool.Add(cashTransform.GetChild(it));
            }
        }
    }
    protected override void fire()
    {
        timeShoot = 1 / vFire;
        for (int it = 0; it < effects.Count; it++)
            if (effects[it] != null)
                effects[it].SetActive(true);
        createRocket();
    }
    private void createRocket()
    {
        level_factory.createRocket(0, tool[currentTool].position, cashTransform.rotation.eulerAngles.z, targetTransform, damage, vBullet);
        // Launch points are used round-robin: with three, shots come from 0, 1, 2, 0 and so on.
        if (currentTool < tool.Count - 1)currentTool++;else currentTool = 0;
    }

}
