/*
 * Holds the settings for one line of enemies: kind, road, lives, speed, price, timing, count and
 * two flags. set fills every field in one call with no checks.
 */
using UnityEngine;

public class enemies_line
{
    public int type;
    public int subType;
    
    public float lives;
    public float speed ;
    public int road;
    public float timeStart;
    public float timeDelta;
    public int num;
    public int price;
    public bool waitPrevious;
    public bool last;

    /// <summary>
    /// The argument order differs from the field order: road comes before lives here.
    /// </summary>
    public void set(int type, int subType, int road, float lives, float speed, int price,
                         float timeStart, float timeDelta, int num, bool waitPrevious, bool last)
    {
        this.type = type;
        this.subType = subType;
        this.road = road;
        this.lives = lives;
        this.speed = speed;
        this.price = price;
        this.timeStart = timeStart;
        this.timeDelta = timeDelta;
        this.num = num;
        this.waitPrevious = waitPrevious;
        this.last = last;
    }
	
}
