/*
 * Ground enemy. On refresh it draws a random ground track for the road, redrawing while it equals
 * the track last used there, and is placed at the track's first point facing the second. Update
 * moves it only while GameParametrs.ISPLAY is set. Enabled tanks join the static currentTanks list
 * and leave it when disabled.
 */
using UnityEngine;

public class tank_controller : enemies_controller
{
    static public System.Collections.Generic.List<int> prevRoad;
    static public System.Collections.Generic.List<Transform> currentTanks;
    static public float tankRotateSpeed = 0.55f;

    void OnEnable()
    {
        // currentTanks must exist, through ClearCurrentTanks, before any tank is enabled.
        currentTanks.Add(cashTransform);
    }
    void OnDisable()
    {
        currentTanks.Remove(cashTransform);
    }
    static public void ClearCurrentTanks()
    {
        currentTanks = new System.Collections.Generic.List<Transform>();
    }
    
    public override void init(int type)//машина
    {
        base.init(type);
        
        cashTransform.parent = level_factory.tanks.GetChild(type);

        // A larger rotation speed than planes use, so tanks turn toward each road point faster.
        rotationSpeed = tankRotateSpeed;
    }

    public override void refresh(int numRoad, float lives, float speed, int price)
    {
        base.refresh(numRoad, lives, speed, price);

        // The first draw happens before prevRoad is padded; that does not matter, since the
        // comparison runs only after padding.
        int numTrack = Random.Range(0, level_factory.road.road[numRoad].Count);

        while (prevRoad.Count <= numRoad)
        {
            prevRoad.Add(-1);
        }

        while (prevRoad[numRoad] == numTrack)
        {
            numTrack = Random.Range(0, level_factory.road.road[numRoad].Count);
        }

        // Recording the track lets the next tank on this road avoid repeating it.
        prevRoad[numRoad] = numTrack;

        road = level_factory.road.road[numRoad][numTrack];

        cashTransform.position = road[0];

        float ang = Mathf.Atan2(road[1].y - road[0].y, road[1].x - road[0].x) * Mathf.Rad2Deg;

        cashTransform.rotation = Quaternion.Euler(0, 0, ang);
    }
	// Update is called once per frame
	void Update () 
    {
        if (GameParametrs.ISPLAY)
        {
            move();
        }
	}
}
