/*
 * Pooled smoke effect that follows a target until the target goes inactive, then stays where it
 * was until timeLife runs out. init saves the starting timeLife and must come before refresh,
 * which restores it and assigns the new target.
 */
using UnityEngine;

public class smoke_controller : MonoBehaviour {

	public Transform target;
	Transform cashTransform;
	public float timeLife;
	float timeLife0;
	EllipsoidParticleEmitter emitter;

	// Use this for initialization
	void Start () {
		emitter = GetComponent<EllipsoidParticleEmitter> ();
		cashTransform = transform;
	}
	
	public void init(int type){
		timeLife0 = timeLife;
		emitter = GetComponent<EllipsoidParticleEmitter> ();
		cashTransform = transform;
		cashTransform.parent = level_factory.smoke.GetChild (type);
		gameObject.SetActive (false);
	}

	public void refresh(Transform newTarget){
		gameObject.SetActive (true);
		cashTransform = transform;
		target = newTarget;
		timeLife = timeLife0;
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null) {
			if (target.gameObject.activeSelf) {
				cashTransform.position = target.position;
			} else {
				target = null;
			}
		}
		timeLife-=Time.deltaTime;
		// timeLife is not restored here, so the object stays hidden until refresh resets it.
		if (timeLife<0){
			gameObject.SetActive(false);
		}
	}
}
