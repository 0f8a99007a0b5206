/*
 * Pooled explosion effect. init parents it under the bang group for its type and finds its
 * time_life component; refresh moves it to pos with z lowered by 0.5, sets that component's
 * timeLife to 0.5 and activates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class bang_controller : MonoBehaviour {

	Transform cashTransform;
	float size0;
	float time0;
	List<float> size, energy, velocity,  minEmission, maxEmission;
	time_life timeLife;
	List<time_life> bangTimeLife;
	List<EllipsoidParticleEmitter> bangEllipsoidParticleEmitter;

	public void init(int type){
		cashTransform = transform;
		cashTransform.parent = level_factory.bangs.GetChild(type);
		timeLife = cashTransform.GetComponent<time_life> (); 
	}
	
	public void refresh(Vector3 pos, float sizeNew, float coefV){
		cashTransform.position = new Vector3 (pos.x, pos.y, pos.z - 0.5f);
		timeLife.timeLife = 0.5f;
		cashTransform.gameObject.SetActive (true);
	}
}
