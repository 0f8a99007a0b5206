/*
 * Counts timeLife down and deactivates the object when it goes below zero, restoring the saved
 * start value so the next activation runs equally long; refresh restarts the count early.
 */
using UnityEngine;

public class fire_controller : MonoBehaviour {
	public float timeLife;
	float timeLife0;
	EllipsoidParticleEmitter emitter;

	// Use this for initialization
	void Start () {
		timeLife0 = timeLife;
		emitter = GetComponent<EllipsoidParticleEmitter> ();

	}
	
	public void init(){
		timeLife0 = timeLife;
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
	}
}
