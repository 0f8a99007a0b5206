/*
 * Unity component declaring Start and Update callbacks, neither of which changes any state.
 */
using UnityEngine;

public class Level_Color_Controller : MonoBehaviour {
    void Start () {
		
	}
	
	void Update () {
		
	}
}
