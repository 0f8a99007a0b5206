/*
 * Gives a sprite a drop shadow: on Start a child object copies the sprite in black at half
 * opacity, offset by shadowDist. While the game is playing, the shadow's world position and
 * rotation are set from the parent each frame, so the offset stays in world axes even when the
 * parent rotates.
 */
using UnityEngine;

public class shadow : MonoBehaviour {

	Transform cashTransform;
	Transform shadowTransform;
	public Vector3 shadowDist;
	
	void Start () {
		cashTransform = transform;
		createShadow ();
	}

	void createShadow(){
		Sprite sprite = GetComponent<SpriteRenderer> ().sprite;

		GameObject shadow = new GameObject ();
		shadowTransform = shadow.transform;

		shadowTransform.parent = cashTransform;
		shadowTransform.position = cashTransform.position + shadowDist;
		shadowTransform.rotation = cashTransform.rotation;
		shadow.name = "shadow";

		shadow.AddComponent<SpriteRenderer>();
		SpriteRenderer spriteRendererShadow = shadow.GetComponent<SpriteRenderer> ();
		spriteRendererShadow.sprite=sprite;
		spriteRendererShadow.color=new Color(0,0,0,0.5f);
	}

	void shadowUpdate(){
		shadowTransform.position = cashTransform.position + shadowDist;
		shadowTransform.rotation = cashTransform.rotation;
	}

	// Update is called once per frame
	void Update () {
		if (GameParametrs.ISPLAY) {
			shadowUpdate ();
		}
	}
}
