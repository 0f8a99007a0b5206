using UnityEngine;

/// <summary>
/// Ships: towers, rockets, bombs, flashes and trail_make read the shared list and turn speed.
/// </summary>
public class ship_controller : enemies_controller
{
    static public System.Collections.Generic.List<Transform> currentShips = new System.Collections.Generic.List<Transform>();
    static public float shipRotateSpeed = 0.3f;
}
