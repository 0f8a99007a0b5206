/*
 * Air enemy. On refresh it picks a random air track for the road, different from the previous
 * track used on that road. It is placed at the track's first point, facing the second, and moves
 * each frame while GameParametrs.ISPLAY is set. Enabled planes add themselves to the static
 * currentPlanes list.
 */
using UnityEngine;

public class plane_controller : enemies_controller
{
    static public System.Collections.Generic.List<int> prevRoad;
    static public System.Collections.Generic.List<Transform> currentPlanes;
    static public float planeRotateSpeed = 0.088f;

    void OnEnable()
    {
        // currentPlanes must be created by ClearCurrentPlanes before any plane is enabled.
        currentPlanes.Add(cashTransform);
    }
    void OnDisable()
    {
        currentPlanes.Remove(cashTransform);
    }
    static public void ClearCurrentPlanes()
    {
        currentPlanes = new System.Collections.Generic.List<Transform>();
    }
    
    public override void init(int type)
    {
        base.init(type);
        
        cashTransform.parent = level_factory.planes.GetChild(type);

        rotationSpeed = planeRotateSpeed;
    }

    public override void refresh(int numRoad, float lives, float speed, int price)
    {
        base.refresh(numRoad, lives, speed, price);

        // Pads prevRoad with -1 up to numRoad; -1 matches no track, so the first draw on a road is
        // always accepted.
        while (prevRoad.Count <= numRoad)
        {
            prevRoad.Add(-1);
        }

        int numTrack = Random.Range(0, level_factory.road.airRoad[numRoad].Count);
        // Example: with three tracks and track 1 used last, draws repeat until 0 or 2 comes up.
        while (prevRoad[numRoad]==numTrack)
        {
            numTrack = Random.Range(0, level_factory.road.airRoad[numRoad].Count);
        }

        prevRoad[numRoad] = numTrack;

        road = level_factory.road.airRoad[numRoad][numTrack];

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
