/*
 * Lets touch input pan and pinch-zoom an orthographic camera while keeping its view inside the
 * level's grass sprite. Start derives the largest zoom that still fits the level, applies the
 * starting zoom, computes pan limits and starts at the left edge. Each frame, unless a menu or gun
 * icon is showing, zoomCamera runs before moveCamera, and both share dragOrigin and the pan
 * limits, which are recomputed whenever the size changes.
 */
using UnityEngine;

public class camera_controller : MonoBehaviour {

	public static float minFps=18;

	Transform cashTransform;
	Camera currentCamera;
	int moveSpeed;
	Transform gun_ico;
	float maxXleft, maxXright;
	float maxYleft, maxYright;
	float ortoSizeMax;
	Vector3 dragOrigin;
	Vector3 zoomTo;
	float speedZoom=60;
	float curWidthToNormal;
	bool isPress;
	SpriteRenderer level;
	float  aspectRatio;
	public float ortoCurrent;
	public float ortoSizeMin;

	// Use this for initialization
	void Start () {
		currentCamera = Camera.main ;
		cashTransform = transform;
		level = GameObject.Find ("level").transform.Find ("grass").GetComponent<SpriteRenderer>();
		aspectRatio= (float)Screen.width/ Screen.height;
		// The view may grow only until it touches the level's tighter side. For a 40x20 level on a
		// 16:9 screen, 2 ≥ 1.78, so the maximum half-height is 10.
		if ((level.bounds.size.x / level.bounds.size.y) >= aspectRatio)
		{
			ortoSizeMax = level.bounds.size.y / 2;
		}
		else
		{
			ortoSizeMax = ((level.bounds.size.x) / 2) / aspectRatio;
		}
		currentCamera.orthographicSize = ortoCurrent;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		gun_ico = GameObject.Find ("gun_ico").transform;
		// Speed for MoveTowards, in world units per second, so a drag target is normally reached
		// within one frame.
		moveSpeed = 60 * 60;
		// Scales finger movement to a 1280-pixel-wide screen: on a 640-wide screen pinches count
		// double.
		curWidthToNormal=1280.0f/Screen.width; 
		zoomTo = Vector3.zero;
		// Furthest the centre may move while the visible half-width stays inside the level: level
		// width 40, size 5 and aspect 1.78 give 20 − 8.9 = 11.1.
		maxXright = level.bounds.size.x / 2 - currentCamera.orthographicSize*aspectRatio;
		maxXleft = - maxXright;
		maxYright = level.bounds.size.y / 2 - currentCamera.orthographicSize;
		maxYleft = - maxYright;

		Vector3 dir = cashTransform.position;
		dir.x = maxXleft;
		dir.y = Mathf.Clamp (dir.y, maxYleft, maxYright);
		cashTransform.position = dir;
		SetTimeScale (1.0f);
	}

	/// <summary>
	/// Sets fixedDeltaTime and maximumDeltaTime using Time.SetTimeScale.
	/// If timeScale is zero, fixedDeltaTime is 1/60.
	/// If not, fixedDeltaTime is 1/(60 * timeScale).
	/// maximumDeltaTime is set to 1/(minFPS * timeScale).
	/// </summary>
	/// <param name="timeScale">New Time.TimeScale value to set.</param>
	public static void SetTimeScale(float timeScale)
	{
		Time.timeScale = timeScale;
		if (timeScale == 0)
		{
			Time.fixedDeltaTime = 1.0f / 60.0f;
			Time.maximumDeltaTime = 1.0f / minFps;
		}
		else
		{
			Time.fixedDeltaTime = 1.0f / (60.0f * timeScale);
			Time.maximumDeltaTime = 1.0f / (minFps * timeScale);
		}
	}

	// Update is called once per frame
	void Update () {
		if (isCanChange()) {
			zoomCamera (); 
			moveCamera ();
		}
	}


	/// <summary>
	/// Vector3.zero in zoomTo marks "no anchor captured", so the anchor is taken once at the start
	/// of each pinch and cleared when the pinch ends.
	/// </summary>
	void zoomCamera(){
		//zoom
		if (Input.touchCount == 2) { 
			Touch touchZero = Input.GetTouch (0);
			Touch touchOne = Input.GetTouch (1); 
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition; 
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition; 
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude; 
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude; 
			// Positive when the fingers move together, which enlarges orthographicSize and zooms
			// out.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag; 
			
			if (zoomTo == Vector3.zero) {
				zoomTo = currentCamera.ScreenToWorldPoint (Input.mousePosition);
			}

			if (touchOne.phase == TouchPhase.Moved || touchZero.phase == TouchPhase.Moved) {
				if (currentCamera.orthographicSize != ortoSizeMin){
					// Shifts the camera so the world point under the pointer moves back toward the
					// anchor, keeping the zoom centred there; it is skipped once the size has hit
					// the minimum.
					cashTransform.position= Vector3.MoveTowards(cashTransform.position, -currentCamera.ScreenToWorldPoint(Input.mousePosition)+cashTransform.position + zoomTo, moveSpeed*Time.deltaTime);
				}
			}

			currentCamera.orthographicSize += curWidthToNormal*deltaMagnitudeDiff*speedZoom*Time.deltaTime;
			
			currentCamera.orthographicSize = Mathf.Max (currentCamera.orthographicSize, ortoSizeMin);
			currentCamera.orthographicSize = Mathf.Min (currentCamera.orthographicSize, ortoSizeMax);
			
			// Limits shrink as the view grows, so they are rebuilt before clamping.
			maxXright = level.bounds.size.x/2- currentCamera.orthographicSize*aspectRatio;
			maxXleft = - maxXright;
			maxYright= level.bounds.size.y/2 - currentCamera.orthographicSize;
			maxYleft = - maxYright;

			//clamp
			Vector3 dir = cashTransform.position;
			dir.x = Mathf.Clamp(dir.x, maxXleft, maxXright);
			cashTransform.position = dir;
			
			dir = cashTransform.position;
			dir.y = Mathf.Clamp(dir.y, maxYleft, maxYright);
			cashTransform.position = dir;

			// Resets the drag start to the first finger so a one-finger drag after the pinch does
			// not jump.
			dragOrigin = currentCamera.ScreenToWorldPoint(Input.GetTouch(0).position);

		} else if (zoomTo != Vector3.zero){
			zoomTo = Vector3.zero;
			if (Input.touchCount > 0) {
				dragOrigin = currentCamera.ScreenToWorldPoint (Input.GetTouch (0).position);
			}
		}

	}

	void moveCamera(){
		if (Input.touchCount == 1) { 
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				dragOrigin = currentCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
				isPress = true;
			}
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				isPress = false;
			}
			
			if (isPress) {
				if (Input.GetTouch (0).phase == TouchPhase.Moved) {
					//create vector dragOrigin-currentCamera.ScreenToWorldPoint(Input.GetTouch(0).position)
					//and add it to position of camera
						cashTransform.position= Vector3.MoveTowards(cashTransform.position, -currentCamera.ScreenToWorldPoint(Input.GetTouch(0).position)+cashTransform.position+ dragOrigin, moveSpeed*Time.deltaTime);

						//clamp
						Vector3 dir = cashTransform.position;
						dir.x = Mathf.Clamp(dir.x, maxXleft, maxXright);
						cashTransform.position = dir;

						dir = cashTransform.position;
						dir.y = Mathf.Clamp(dir.y, maxYleft, maxYright);
						cashTransform.position = dir;
				}
			}
		}
	}

	/// <summary>
	/// Camera input is blocked while the win, lose or game menu is showing, or while any child of
	/// gun_ico is active.
	/// </summary>
	bool isCanChange(){
		if (WinGameMenu.IsShow || game_menu_interface.isGameMenuActive || LoseGameMenu.IsShow) {
			return false;
		}
		for (int i = 0; i < gun_ico.childCount; i++) {
			if (gun_ico.GetChild(i).gameObject.activeSelf){
				return false;
			}
		}
		return true;
	}

}
