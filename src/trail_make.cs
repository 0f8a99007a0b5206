/*
 * Lays out road markers along polyline paths under the level/roads object, one child per path and
 * one sprite per step. Each path starts at its first point facing the second. For each waypoint,
 * the cursor then advances distTrail at a time, turning toward the waypoint by at most rotateSpeed
 * degrees per step, until it is close enough or 150 segments are placed. The list overload first
 * copies the Relise distances into the working fields; the nested overload uses whatever values
 * the fields hold.
 */
using System.Collections.Generic;
using UnityEngine;

public class trail_make : MonoBehaviour
{
	#region нормальный след
	//растояние между сегментами на вх
	public float distToNextSegment;

	/// <summary>
	/// Cursor for the next segment, shared by both overloads and reset at the start of every path.
	/// </summary>
	private Vector3 curPosition;

    //растояние передние сегментом за секунду на вх
    private float distTrail;
	/// <summary>
	/// Per-type step lengths; one is copied into distTrail before each segment, and it also scales
	/// the turn limit.
	/// </summary>
	public float distGroundTrail;
	public float distAirTrail;
	public float distWaterTrail;
	#endregion

	#region следы при выигрыше
	//растояние между сегментами на вх
	public float distToNextSegmentRelise;

	//растояние передние сегментом за секунду на вх
	public float distGroundTrailRelise;
	public float distAirTrailRelise;
	public float distWaterTrailRelise;

	/// <summary>
	/// When true, the list overload flips every segment vertically; the nested overload does not
	/// read it.
	/// </summary>
	public bool isReverse;
    #endregion

    public void makeTrails (List<List<Vector3>> road,int type)
	{
		// These assignments overwrite the public fields and persist, so later calls of the nested
		// overload also use the Relise values.
		distToNextSegment = distToNextSegmentRelise;
		distGroundTrail = distGroundTrailRelise;
		distAirTrail = distAirTrailRelise;
		distWaterTrail = distWaterTrailRelise;

		GameObject Trails_father = new GameObject();
		Trails_father.transform.SetParent(GameObject.Find("level/roads").transform);
		// Only types 0, 1 and 2 pick a name, prefab, step length and turn rate.
		if (type==0)
		{
			Trails_father.name="ground road";
		}
		if (type==1)
		{
			Trails_father.name="air road";	
		}
		if (type==2)
		{
			Trails_father.name="ship road";	
		}
        // Each path needs at least two points: the first fixes the start, and the direction from
        // it to the second sets the initial heading.
        for (int i = 0; i < road.Count; i++)
		{
			GameObject Trails_c = new GameObject();
			Trails_c.transform.SetParent(Trails_father.transform);
			Trails_c.name="road_"+i;

			//свойства 1-го сгмента трека
			float nextAngle = Mathf.Atan2(road[i][1].y - road[i][0].y, 
                                          road[i][1].x - road[i][0].x) * Mathf.Rad2Deg;

			//начальная точка трека
			curPosition = new Vector3(road[i][0].x,road[i][0].y);

			int iter=0;

			//проходим по всем точкам координат трека и создаем между ними сегменты трека
			for (int j = 0;j<road[i].Count;j++)
			{
				//ограничитель макс кол-во итераций 
				int segments = 0;
				// A waypoint counts as reached once the cursor is within distToNextSegment of it,
				// compared as squared lengths to avoid a square root; the 150 cap ends the loop
				// for a waypoint even if the cursor never gets that close.
				while ((curPosition - road[i][j]).sqrMagnitude > distToNextSegment * distToNextSegment && segments <150)
				{
					segments++;
					GameObject UnitRoad = null;
					float rotateSpeed = 0;
					if (type==0)
					{
						distTrail=distGroundTrail;
						UnitRoad = (GameObject)Instantiate(Resources.Load("prefabs/interface/trail_road"));
						// The turn limit scales with step length: distTrail 0.5 and a rotate speed
						// of 20 allow 10 degrees per segment.
						rotateSpeed = distTrail*tank_controller.tankRotateSpeed;
						// curPosition was rebuilt from a Vector2 after the last step, so its z is
						// 0 here and the segment lands at z -5; air uses -6 and ship +1.8.
						curPosition -=new Vector3(0,0,5);
					}
					if (type==1)
					{
						distTrail=distAirTrail;
						UnitRoad = (GameObject)Instantiate(Resources.Load("prefabs/interface/air_road")); 
						rotateSpeed = distTrail*plane_controller.planeRotateSpeed;
						curPosition -=new Vector3(0,0,6);
					}
					if (type==2)
					{
						distTrail=distWaterTrail;
						UnitRoad = (GameObject)Instantiate(Resources.Load("prefabs/interface/ship_road"));
						rotateSpeed = distTrail*ship_controller.shipRotateSpeed;
						curPosition -=new Vector3(0,0,-1.8f);
					}
					UnitRoad.transform.SetParent(Trails_c.transform);
					UnitRoad.transform.position = curPosition;
					UnitRoad.transform.rotation = Quaternion.Euler (0, 0, nextAngle);
					if (isReverse)
					{
						UnitRoad.transform.localScale=new Vector3(1,-1,1);
					}
					// Segments whose angle truncates to 180 or -180 get the same vertical flip
					// that isReverse applies.
					if ((int)nextAngle ==180 || (int)nextAngle == -180)
					{
						UnitRoad.transform.localScale=new Vector3(1,-1,1);
					}

						nextAngle = Mathf.Atan2(road[i][j].y - curPosition.y, 
                                                road[i][j].x - curPosition.x) * Mathf.Rad2Deg;

					     // Turns from the segment's heading toward the waypoint by at most
					     // rotateSpeed degrees; eulerAngles gives z in the 0 to 360 range.
					     nextAngle = Quaternion.RotateTowards(UnitRoad.transform.rotation,
                                                              Quaternion.Euler (0, 0, nextAngle),
                                                              rotateSpeed).eulerAngles.z;

							// Advances one step along the new heading: at 90 degrees with
							// distTrail 0.5, x stays about the same and y grows by 0.5.
							curPosition = new Vector2(curPosition.x + (distTrail * Mathf.Cos(nextAngle * Mathf.Deg2Rad)),
                                                          curPosition.y + (distTrail * Mathf.Sin(nextAngle * Mathf.Deg2Rad)));
							iter++;
						}

					}
				}

		}
	/// <summary>
	/// Same walk over groups of paths: each group becomes one road_ child, each inner path restarts
	/// the cursor and heading, and segments use the trail_0, trail_1 or trail_2 prefab with no
	/// vertical flip.
	/// </summary>
	public void makeTrails (List<List<List<Vector3>>> road,int type)
	{
		GameObject Trails_father = new GameObject();
		Trails_father.transform.SetParent(GameObject.Find("level/roads").transform);
		if (type==0)
		{
			Trails_father.name="ground road";
		}
		if (type==1)
		{
			Trails_father.name="air road";	
		}
		if (type==2)
		{
			Trails_father.name="ship road";	
		}
        for (int i = 0; i < road.Count; i++)
		{
			GameObject Trails_c = new GameObject();
			Trails_c.transform.SetParent(Trails_father.transform);
			Trails_c.name="road_"+i;

			for (int j = 0; j < road[i].Count; j++)
			{
				//свойства 1-го сгмента трека
				float nextAngle = Mathf.Atan2(road[i][j][1].y - road[i][j][0].y, 
				                              road[i][j][1].x - road[i][j][0].x) * Mathf.Rad2Deg;
				//начальная точка трека
				curPosition = new Vector3(road[i][j][0].x, road[i][j][0].y);
				int iter=0;

				//проходим по всем точкам координат трека и создаем между ними сегменты трека
				for (int k = 0;k<road[i][j].Count;k++)
				{
					//ограничитель макс кол-во итераций 
					int segments = 0;
					while ((curPosition - road[i][j][k]).sqrMagnitude > distToNextSegment * distToNextSegment && segments <150)
					{
						segments++;
						GameObject UnitRoad = null;
						float rotateSpeed = 0;
						if (type==0)
						{
							distTrail=distGroundTrail;
							UnitRoad = (GameObject)Instantiate(Resources.Load("prefabs/interface/trail_0"));
							rotateSpeed = distTrail*tank_controller.tankRotateSpeed;
							curPosition -=new Vector3(0,0,5);
						}
						if (type==1)
						{
							distTrail=distAirTrail;
							UnitRoad = (GameObject)Instantiate(Resources.Load("prefabs/interface/trail_1")); 
							rotateSpeed = distTrail*plane_controller.planeRotateSpeed;
							curPosition -=new Vector3(0,0,6);
						}
						if (type==2)
						{
							distTrail=distWaterTrail;
							UnitRoad = (GameObject)Instantiate(Resources.Load("prefabs/interface/trail_2"));
							rotateSpeed = distTrail*ship_controller.shipRotateSpeed;
							curPosition -=new Vector3(0,0,-1.8f);
						}
						UnitRoad.transform.SetParent(Trails_c.transform);
						UnitRoad.transform.position = curPosition;
						UnitRoad.transform.rotation = Quaternion.Euler (0, 0, nextAngle);
							nextAngle = Mathf.Atan2(road[i][j][k].y - curPosition.y, 
							                        road[i][j][k].x - curPosition.x) * Mathf.Rad2Deg;
							nextAngle = Quaternion.RotateTowards(UnitRoad.transform.rotation, Quaternion.Euler (0, 0, nextAngle), rotateSpeed).eulerAngles.z;
							curPosition = new Vector2(curPosition.x + (distTrail * Mathf.Cos(nextAngle * Mathf.Deg2Rad)),
							                          curPosition.y + (distTrail * Mathf.Sin(nextAngle * Mathf.Deg2Rad)));
							iter++;
						}
						
					}
				}

		}
	}
}
