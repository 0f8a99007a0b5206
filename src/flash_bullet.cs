/*
 * A lightning segment sprite stretched from one transform to a target, dealing damage every
 * 1/vFire seconds and spawning further segments to nearby enemies. Each spawned segment records
 * this one as flashPrev and has one fewer chain step, so chains end at chainNum 0. A segment hides
 * itself when its endpoints or tower are inactive, when the target leaves maxDist, or when the
 * tower's chain is broken.
 */
using UnityEngine;

public class flash_bullet : MonoBehaviour {

	Transform cashTransform;
	public Transform from, to, tower, flashPrev;
	float size0;
	int type;
	float damage,  maxDist;
	int chainNum;
	float vFire, timeShoot0, timeShoot;

	public float distFind;
	/// <summary>
	/// Squared search radius, compared against sqrMagnitude to avoid square roots.
	/// </summary>
	float distFindSq;

	 public void init(int type){
		cashTransform = transform;
		cashTransform.parent = level_factory.flashTransform.GetChild (type);
		this.type = type;
		size0 = GetComponent<SpriteRenderer> ().sprite.bounds.size.x;
		distFindSq = distFind * distFind;
		gameObject.SetActive(false);
	}

	public void refresh(Transform from, Transform to, Transform tower, Transform flashPrev, float damage, float vFire, float maxDist, int chainNum){
		this.from = from;
		this.to = to;
		this.tower = tower;
		this.flashPrev = flashPrev;
		this.damage = damage;
		this.maxDist = maxDist;
		// maxDist arrives squared (searchTarget passes distFindSq), so its root is stored as the
		// real range.
		this.maxDist = Mathf.Sqrt(maxDist);
		this.chainNum = chainNum;
		this.vFire = vFire;
		// vFire is hits per second: 4 gives a 0.25 s interval.
		timeShoot0 = 1 / vFire;
		timeShoot = timeShoot0;
		setParameters ();
		gameObject.SetActive (true);
	}

	// Update is called once per frame
	void Update () {
		if (GameParametrs.ISPLAY) {
			timeShoot -= Time.deltaTime;
			if (!from.gameObject.activeSelf || !to.gameObject.activeSelf || !tower.gameObject.activeSelf) {
				gameObject.SetActive (false);
				return;
			}
			// Position and stretch are rebuilt every frame so the bolt follows both moving ends.
			if (isChain ()) {
				setParameters ();
				if (timeShoot < 0) {
					timeShoot = timeShoot0;
					searchTarget ();
					// Damage is applied after searchTarget and only if the target is still active.
					if (to.gameObject.activeSelf) {
						to.GetComponent<enemies_controller> ().lifeLine.GetComponent<life_line> ().setDamage (damage);
					}
				}
			} else {
				gameObject.SetActive (false);
			}
		}
	}

	void setParameters(){
		cashTransform.position = new Vector3 (from.position.x, from.position.y, cashTransform.position.z);

		float dist= Vector3.Distance(cashTransform.position, to.position);
		// Out of range also deactivates the segment, which through isChain ends segments further
		// down the chain.
		if (dist > maxDist) {
			gameObject.SetActive(false);
			return;
		}
		// Stretch factor is distance over the sprite's width: 5 units with a 0.5-wide sprite gives
		// 10.
		float scaleDist=dist/size0;
		cashTransform.eulerAngles = new Vector3 (0, 0, Mathf.Atan2(to.position.y-cashTransform.position.y, to.position.x-cashTransform.position.x)*Mathf.Rad2Deg);
		cashTransform.localScale = new Vector3 (scaleDist, 1, 1);
	}

	/// <summary>
	/// The segment starting at the tower's tool is the chain root and always counts as linked. Any
	/// other segment lives while its previous segment is active and some active segment of the same
	/// tower still starts at the tool.
	/// </summary>
	bool isChain(){
		Transform toolTransform = tower.GetComponent<tower5_controller> ().toolTransform;
		if (from == toolTransform) {
			return true;
		}
		if (!flashPrev.gameObject.activeSelf) {
			return false;
		}
		for (int i = 0; i < level_factory.flashTransform.GetChild(0).childCount; i++) {
			Transform child = level_factory.flashTransform.GetChild(0).GetChild(i);
			if(child.gameObject.activeSelf && child.GetComponent<flash_bullet>().tower==tower && child.GetComponent<flash_bullet>().from==toolTransform){
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Runs on each shot. Every tank or ship other than the current target that no other active
	/// segment of this tower already hits, and that lies within distFind of the target, gets a new
	/// segment from the target with one chain step less.
	/// </summary>
	void searchTarget(){
		if (chainNum>0)
		{
			for (int i = 0; i < tank_controller.currentTanks.Count; i++)
			{
				Transform enemy = tank_controller.currentTanks[i];
				if (enemy != to)
				{
					bool isNoFlashTarget=true;
					for (int j = 0; j < level_factory.flashTransform.GetChild(0).childCount; j++)
					{
						Transform child = level_factory.flashTransform.GetChild(0).GetChild(j);

						if (child.gameObject.activeSelf && child!=cashTransform && child.GetComponent<flash_bullet>().to == enemy && child.GetComponent<flash_bullet>().tower==tower)
						{
							isNoFlashTarget=false;
						}
					}

					if (isNoFlashTarget)
					{
						// Box check on x and y before the exact squared-distance check.
						if (Mathf.Abs(enemy.position.x - to.position.x) < distFind)
						{
							if (Mathf.Abs(enemy.position.y - to.position.y) < distFind)
							{
								float distSqr = (to.position - enemy.position).sqrMagnitude;
								if (distSqr<distFindSq)
								{	
									level_factory.createFlash(0,to, enemy, tower, cashTransform, damage, vFire, distFindSq, chainNum-1);
								}
							}
						}
					}
				}	
			}
			for (int i = 0; i < ship_controller.currentShips.Count; i++)
			{
				Transform enemy = ship_controller.currentShips[i];
				if (enemy != to)
				{
					bool isNoFlashTarget=true;
					for (int j = 0; j < level_factory.flashTransform.GetChild(0).childCount; j++)
					{
						Transform child = level_factory.flashTransform.GetChild(0).GetChild(j);
						if (child.gameObject.activeSelf && child!=cashTransform && child.GetComponent<flash_bullet>().to == enemy && child.GetComponent<flash_bullet>().tower==tower)
						{
							isNoFlashTarget=false;
						}
					}
					if (isNoFlashTarget)
					{
						if (Mathf.Abs(enemy.position.x - to.position.x) < distFind)
						{
							if (Mathf.Abs(enemy.position.y - to.position.y) < distFind)
							{
								float distSqr = (to.position - enemy.position).sqrMagnitude;
								if (distSqr<distFindSq)
								{	
									level_factory.createFlash(0,to, enemy, tower, cashTransform, damage, vFire, distFindSq, chainNum-1);
								}
							}
						}
					}
				}	
			}
		}
	}
}
