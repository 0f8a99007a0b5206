using UnityEngine;

public class emitter_life : MonoBehaviour {

	public float timeLife;
	float timeLife0;
	EllipsoidParticleEmitter emitter;

	// Use this for initialization
	void Start () {
		timeLife0 = timeLife;
		emitter = GetComponent<EllipsoidParticleEmitter> ();
	}

	public void refresh(){
	}
	// Update is called once per frame
	void Update () {
		// Looping countdown that restarts from the value captured at Start.
		timeLife -= Time.deltaTime;
		if (timeLife < 0) {
			timeLife = timeLife0;
		}
	}
}
