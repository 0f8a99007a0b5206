/*
 * Base behaviour for enemies that follow a list of road points. init builds the life bar and trail
 * emitters, and refresh resets speed, lives and price each time an enemy is reused. Subclass
 * Update methods call move each frame during play; it steers toward road[nextPoint] and advances
 * when close enough. At the end of the road, move deactivates the enemy and takes a life from the
 * player, opening the lose menu at zero. slow and returnAgility raise and decay a slow factor
 * between 0 and 1 that cuts speed by up to half and tints the sprite.
 */
using UnityEngine;

public class enemies_controller : MonoBehaviour
{
	
    protected float v;//текущая скорость
    protected float v0;//максимальная скорость
    protected Transform cashTransform;
    protected float slowCoef;
    protected SpriteRenderer rendererSprite;
    /// <summary>
    /// Starts at 1 because subclasses place the enemy at road[0], so the first target is the second
    /// point.
    /// </summary>
    protected int nextPoint = 1;
    protected int price;
    protected System.Collections.Generic.List<Vector3> road=new System.Collections.Generic.List<Vector3>();
    public float distToNextSegment;
    protected float distToNextSegmentSq;

    public Transform lifeLine;
    public life_line lifeLine_controller;

    public System.Collections.Generic.List<Transform> trail;
    protected float rotationSpeed;
    public int idTrail;

    /// <summary>
    /// Static sum of every slow amount applied to all enemies, including amounts later cut off by
    /// the cap of 1.
    /// </summary>
    static public float totalFreeze = 0;
    private TrailCreator lifeEmmiter;
    
    private bool isUpdate; 
    private float angRotationTemp;

    // Use this for initialization
    public virtual void init(int type)
    {
        cashTransform =transform;
        rendererSprite = GetComponent<SpriteRenderer>();
        v = 0;
        v0 = 0;
        // Before this line the field holds the prefab; after it, the spawned instance parented to
        // this enemy.
        lifeLine = Instantiate(lifeLine);
        lifeLine.SetParent(cashTransform);
        lifeLine_controller = lifeLine.GetComponent<life_line>();
        lifeLine_controller.init();
        slowCoef = 0;
        rendererSprite.color = Color.white;

        distToNextSegmentSq = distToNextSegment * distToNextSegment;

        for (int i = 0; i < trail.Count; i++)
        {
            trail[i].GetComponent<TrailCreator>().Init(idTrail);
        }
        
    }

    public virtual void refresh(int numRoad, float lives, float speed, int price)
    {
        // Speed is scaled by 100; v0 keeps the full speed and v the current one.
        v0 = speed*100;
        v = v0;
        this.price = price;
        lifeLine_controller.refresh(lives);
        gameObject.SetActive(true);
        nextPoint = 1;
        slowCoef = 0;
        rendererSprite.color = Color.white;

        if (lifeEmmiter == null)
        {
            lifeEmmiter = lifeLine_controller.lifeEmmiter;
        }

        for (int i = 0; i < trail.Count; i++)
        {
            trail[i].GetComponent<TrailCreator>().Refresh(v);
        }

        isUpdate = true;
        angRotationTemp = 0;
    }

    public virtual void returnAgility(float coef)
    {
        // Speed uses the slow factor from before this call's decay: with v0 200 and slowCoef 0.6,
        // v becomes 140. The factor then drops by coef times 0.017, 0.0204 for 1.2. Red and green
        // become 1 - slowCoef/2, 0.7 at 0.6, giving a blue tint.
        v = v0 - v0 * slowCoef/2;

        if (slowCoef == 0)
        {
            return;
        }
        else
        {
            slowCoef -= coef*0.017f;
            if (slowCoef < 0)
            {
                slowCoef = 0;
                v = v0;
                rendererSprite.color = Color.white;
            }
            else
            {
                tempColorReturnAgility.r = 1-slowCoef/2;
                tempColorReturnAgility.g = tempColorReturnAgility.r;
                rendererSprite.color = tempColorReturnAgility;
            }
        }
    }

    Color tempColorReturnAgility = Color.white;

    public virtual void slow(float coef)
    {
        
        // A fully slowed enemy ignores further slows and adds nothing to totalFreeze.
        if (slowCoef == 1)
        {
            return;
        }
        else
        {
            slowCoef += coef;
            totalFreeze += coef;

            if (slowCoef > 1)
                slowCoef = 1;
        }
    }

    protected virtual void move()
    {
        // A point counts as reached when both axis gaps are below distToNextSegment, a square test
        // rather than a distance test.
        if (Mathf.Abs(cashTransform.position.y - road[nextPoint].y) < distToNextSegment)
        {
            if (Mathf.Abs(cashTransform.position.x - road[nextPoint].x) < distToNextSegment)
            {
                nextPoint++;
                if (nextPoint == road.Count)
                {
                    deActivate();

                    // The life is taken after deActivate, which also lowers road_controller's wave
                    // enemy count.
                    interface_controller.life--;
                    
                    interface_controller.setLife();
                    if (interface_controller.life<=0)
                    {

                        GameObject.Find("Interface Camera/Canvas").transform.Find("Lose_menu").gameObject.SetActive(true);
                       
                    }
                    return;
                }
            }
        }

        // The turn allowance grows with speed every frame but is spent only when isUpdate is true.
        // Steering and agility recovery therefore run every second frame, each using two frames'
        // worth of allowance.
        angRotationTemp += rotationSpeed * v * Time.deltaTime;

        if (isUpdate)
        {
            float ang = Mathf.Atan2(road[nextPoint].y - cashTransform.position.y, road[nextPoint].x - cashTransform.position.x) * Mathf.Rad2Deg;
            
            cashTransform.rotation = Quaternion.RotateTowards(cashTransform.rotation, Quaternion.Euler(0, 0, ang), angRotationTemp);
            returnAgility(1.2f);
            angRotationTemp = 0;
        }
     
        // Moves along the local x axis, which the steering rotates toward the target.
        cashTransform.Translate(v * Time.deltaTime, 0, 0);

        if (isUpdate)
        {
            isUpdate = false;
        }
        else
        {
            isUpdate = true;
        }
    }

    public void deActivate()
    {
        road_controller.currentWaveEnemiesCount--;
        gameObject.SetActive(false);
    }
    public int getPrice()
    {
        return price;
    }
    public float getSpeed()
    {
        return v0;
    }

   
    /// <summary>
    /// Trails and the life emitter pause off screen and resume when visible; lifeEmmiter stays null
    /// until the first refresh.
    /// </summary>
    void OnBecameInvisible()
    {
        for (int i = 0; i < trail.Count; i++)
        {
            trail[i].GetComponent<TrailCreator>().DeActivateToVisible();
        }

        if (lifeEmmiter != null)
        {
            lifeEmmiter.DeActivateToVisible();
        }
        
    }
    void OnBecameVisible()
    {
        for (int i = 0; i < trail.Count; i++)
        {
            trail[i].GetComponent<TrailCreator>().ActivateToVisible();
        }

        if (lifeEmmiter != null)
        {
            lifeEmmiter.ActivateToVisible();
        }
    }
}
