/*
 * Positions, sizes and shows a pooled explosion sprite. Init caches the transform, places it under
 * the bang group for its type and reads the sprite's width, so it must run before Refresh. Refresh
 * scales the sprite to the requested width, staggers its depth, can randomise its spin, then
 * activates it.
 */
using UnityEngine;

public class BangController : MonoBehaviour {

	Transform cashTransform;
	float size0;
	Animator animator;
	public bool isRndRotation;
	public float minRandomRotation=0;
	public float maxRandomRotation=360;
	/// <summary>
	/// Shared by every bang, so each Refresh takes a depth offset 0.0001 larger than the last one,
	/// wrapping back to 0.0001 once it reaches 0.1.
	/// </summary>
	static float bangPosNoIntersaction=0;
	float randPosZ;

	public void Init(int type){
		cashTransform = transform;
		cashTransform.parent = level_factory.bangs.GetChild(type);
		animator = GetComponent<Animator>();
		size0 = GetComponent<SpriteRenderer> ().sprite.bounds.size.x;
	}
	
	public void Refresh(Vector3 pos, float sizeNew){
		if (sizeNew > 200) {
			sizeNew = 200;
		}
        randPosZ = bangPosNoIntersaction;
        bangPosNoIntersaction += 0.0001f;
        if (bangPosNoIntersaction>= 0.1f){
            bangPosNoIntersaction= 0.0001f;
        }

        cashTransform.position = new Vector3 (pos.x, pos.y, pos.z -1 - randPosZ);
		// Scale is target width over the sprite's own width: a 2-unit sprite asked for 6 gets
		// scale 3.
		cashTransform.localScale = new Vector3 (sizeNew / size0, sizeNew / size0, 1);
		if (isRndRotation) {
			cashTransform.localRotation = Quaternion.Euler (0,0,Random.Range(minRandomRotation, maxRandomRotation));
		}

        gameObject.SetActive(true);
	}

	public void DeActivate(){
		gameObject.SetActive(false);
	}
}
