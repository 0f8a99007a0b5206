/*
 * Base for placed bombs that hit every tank and ship inside a radius. setParameters stores radius,
 * damage and price and shows the bomb at z -1; subclasses override fire for each target and bang
 * to trigger the blast. Update freezes the animator while the game is not playing.
 */
using UnityEngine;

public class bomb_controller : MonoBehaviour {

	protected int price;
	protected float r, damage;
	protected 	Transform cashTransform;
	Animator animatorMove;

	public virtual void setParameters(Vector3 pos, float r, float damage, int price){
		this.r = r;
		this.damage = damage;
		this.price = price;
		cashTransform.position = new Vector3 (pos.x, pos.y, -1);
		gameObject.SetActive (true);
		
	}

	public virtual void init(int type){
		cashTransform = transform;
		cashTransform.parent = level_factory.bombs.GetChild (type);
		// Adds one to level_loader.needBangs for each bang type from index 1 upward; index 0 is
		// skipped.
		for(int i =1;i<level_factory.bangs.childCount;i++){
			level_loader.needBangs[i]++;
		}
		animatorMove = GetComponent<Animator> ();
	}

	protected virtual void fire(Transform tank){
		
	}

	public virtual void bang(float coefV){

	}

	/// <summary>
	/// Distances are measured from the bomb's transform. A cheap box test on x and y comes before
	/// the exact squared-distance test: with r 3, an offset of (2,2) gives 8 &lt; 9 and is hit,
	/// while (2.5,2.5) gives 12.5 and is not.
	/// </summary>
	protected void multiDamage(Vector3 pos, float r, float damage){
		float r2 = r * r;
		// Counting down keeps the loop valid if fire removes the current entry from the list.
		for (int i = tank_controller.currentTanks.Count - 1; i >= 0; i--) {
			Transform tank = tank_controller.currentTanks [i];
			if (Mathf.Abs (tank.position.x - cashTransform.position.x) < r) {
				if (Mathf.Abs (tank.position.y - cashTransform.position.y) < r) {
					float distSqr = (cashTransform.position - tank.position).sqrMagnitude;
					if (distSqr < r2) {	
						fire(tank);
					}
				}
			}
		}
		// Ships get the same box-then-circle test as tanks.
		for (int i = ship_controller.currentShips.Count - 1; i >= 0; i--) {
			Transform tank = ship_controller.currentShips [i];
			if (Mathf.Abs (tank.position.x - cashTransform.position.x) < r) {
				if (Mathf.Abs (tank.position.y - cashTransform.position.y) < r) {
					float distSqr = (cashTransform.position - tank.position).sqrMagnitude;
					if (distSqr < r2) {	
						fire(tank);
					}
				}
			}
		}
	}

	public int getPrice(){ 
		return price;
	}

	// Update is called once per frame
	void Update () {
		if (GameParametrs.ISPLAY) {
			animatorMove.speed = 1;
		} else {
			animatorMove.speed = 0;
		}
	}
}
