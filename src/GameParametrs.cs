/*
 * Static difficulty, sound, effect and play flags read across scripts.
 */
using UnityEngine;

public class GameParametrs : MonoBehaviour {
	public static int DIFFICULT;
	public static bool ISSOUND = true;
	public static bool ISEFFECT = true;
	public static bool ISPLAY = true;
}
