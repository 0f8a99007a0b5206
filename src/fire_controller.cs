using UnityEngine;

public class fire_controller : MonoBehaviour {
	float timeLife;
	float timeLife0;
	EllipsoidParticleEmitter emitter;

	// Use this for initialization
	void Start () {
		emitter = GetComponent<EllipsoidParticleEmitter> ();

	}
	
	public void init(){
		emitter = GetComponent<EllipsoidParticleEmitter> ();
	}
	
	public void refresh(){
		timeLife=timeLife0;
	}
	// Update is called once per frame
	void Update () {
		timeLife-=Time.deltaTime;
		if (timeLife<0){
			gameObject.SetActive(false);
			timeLife=timeLife0;
		}
		// Because refresh runs every frame, the countdown restarts from timeLife0 after each step.
		refresh ();
	}
}
