/*
 * Unguided rocket that flies straight and bursts near an aim point scattered around its target,
 * dealing area damage there and then deactivating itself.
 */
using UnityEngine;

public class rocket1_controller : rocket_controller
{
    public float rDamage;
    public float rPogreshnost;
    Vector3 positionTarget;
    float distPrev = 1000 * 1000;
    public override void Init(int type)
    {
        base.Init(type);
    }
    public override void Refresh(Vector3 pos, float ang, Transform newTarget, float damage, float v0)
    {
        base.Refresh(pos, ang, newTarget, damage, v0);
        // The aim point is fixed at launch: the target position offset by up to ±rPogreshnost on
        // each axis.
        positionTarget = newTarget.position + new Vector3(Random.Range(-1f, 1f) * rPogreshnost, Random.Range(-1f, 1f) * rPogreshnost);

    }
    void Update()
    {
        if(GameParametrs.ISPLAY)
        {
            collideTarget();
            cashTransform.Translate(v * Time.deltaTime, 0, 0);
        }
    }
    protected override void bang(Transform position)
    {
        level_factory.createBang(cashTransform.position, 2, 6,1.5f*rDamage);
        multiDamage(position.position, rDamage, damage);
        distPrev = 2000 * 2000;
        gameObject.GetComponent<time_life>().refresh();
        gameObject.SetActive(false);
    }
    protected override void collideTarget()
    {
        // The rocket bursts once the squared distance to the aim point starts growing, just past
        // the closest pass: 400, 100 and 25 are stored, then 36 > 25 triggers the bang.
        float distNow = (cashTransform.position - positionTarget).sqrMagnitude;
        if (distPrev < distNow)
            bang(cashTransform);
        else
            distPrev = distNow;
    }
}
