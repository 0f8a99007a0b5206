/*
 * Drag-to-place preview for buying a tower (type 0) or a bomb (type 1). init sizes the range and
 * footprint circles from level_loader parameters, then Update follows the pointer each frame and
 * tints the range circle red or white. White marks a valid spot: releasing the mouse then buys
 * there through level_factory and deducts the price from interface_controller.money, while red
 * simply closes the preview. Validity combines money, overlap with active towers by distance,
 * contact with level-tagged triggers and, for bombs, the bottom 7% of the screen. For 0.1 seconds
 * after enabling, a release closes the preview without buying.
 */
using UnityEngine;
using System.Collections;

public class gun_ico_controller : MonoBehaviour {
	#region parameters
	//object
	private SpriteRenderer radiusRenderer;
	private SpriteRenderer boundRenderer;
	/// <summary>
	/// Cached own transform, set in init, so Update needs init to have run first.
	/// </summary>
	private Transform cashTransform;

	/// <summary>
	/// Set while touching a level-tagged trigger, and setColorTowerCollider skips its check while
	/// it is true, keeping the red set by OnTriggerEnter2D.
	/// </summary>
	private bool onEnter;
	private string typeName;
	private Color wrongPosColor;
	/// <summary>
	/// Footprint radius after the 1.15 margin, added to each placed tower's bound radius in the
	/// overlap test.
	/// </summary>
	private float rBoundTower;

	/// <summary>
	/// Index into the level_loader tower or bomb parameter tables.
	/// </summary>
	private int subType;
	//type of machine (tower or bomb)
	private int type;

	private Transform gun;

	/// <summary>
	/// False for 0.1 s after each enable, and during that time a release closes the preview without
	/// buying.
	/// </summary>
	private bool canCreate;
	/// <summary>
	/// Animator on level/sObj, found only for towers, so it stays null for bombs.
	/// </summary>
	private Animator levelColor;
	#endregion
	#region supporting
	void OnEnable ()
	{
		//for eliminating incorrect shot
		canCreate = false;
		StartCoroutine (WaitForCanCreate());

		if (levelColor != null)
		{
			levelColor.SetBool ("Show", true);
		}
	}
	void OnDisable ()
	{
		if (levelColor != null)
		{
			levelColor.SetBool ("Show", false);
		}
	}

	IEnumerator WaitForCanCreate ()
	{
		yield return new WaitForSeconds (0.1f);
		canCreate = true;
	}

	public void init(int type, int subType, Sprite sprite)
	{
		this.type = type;
		this.subType = subType;
		cashTransform = transform;

		cashTransform.parent = GameObject.Find ("gun_ico").transform;
		Transform bound = cashTransform.Find ("bound");
		Transform radius = cashTransform.Find ("radius");
		gun = cashTransform.Find ("tower");

		if (type == 0)
		{
			this.subType = subType;
			gun.GetComponent<SpriteRenderer> ().sprite = sprite;
			radiusRenderer = radius.GetComponent<SpriteRenderer> ();
			boundRenderer = bound.GetComponent<SpriteRenderer> ();
			typeName = "tower";

			//tower bound init
			if (gun.GetComponent<SpriteRenderer> ().bounds.size.x > 
				2 * gun.GetComponent<SpriteRenderer> ().sprite.pivot.x / gun.GetComponent<SpriteRenderer> ().sprite.pixelsPerUnit)
			{
				// The collider radius is the sprite's farthest horizontal extent from its pivot.
				// Example: pivot 64 px at 100 ppu is 0.64 units, and width 2 > 1.28, so the radius
				// is 2 - 0.64 = 1.36.
				GetComponent<CircleCollider2D> ().radius = gun.GetComponent<SpriteRenderer> ().bounds.size.x - 
					gun.GetComponent<SpriteRenderer> ().sprite.pivot.x / gun.GetComponent<SpriteRenderer> ().sprite.pixelsPerUnit;
			}
			else
			{
				GetComponent<CircleCollider2D> ().radius = gun.GetComponent<SpriteRenderer> ().sprite.pivot.x / gun.GetComponent<SpriteRenderer> ().sprite.pixelsPerUnit;
			}
			// Adds a 15% margin, and the result is kept in rBoundTower for the overlap tests.
			GetComponent<CircleCollider2D>().radius *= 1.15f;
			rBoundTower = GetComponent<CircleCollider2D>().radius;

			// At unit scale this makes the range circle's width twice the level-0 range. Example:
			// range 3 and sprite width 1.5 give scale 4, so the width becomes 6.
			float scale = level_loader.towerParametrs[subType][0].radius/radiusRenderer.bounds.size.x;
			radiusRenderer.transform.localScale = new Vector3(scale * 2f, scale * 2f, 1f);

			// Sizes the footprint circle the same way, to twice the collider radius.
			scale = GetComponent<CircleCollider2D>().radius/boundRenderer.bounds.size.x;
			boundRenderer.transform.localScale = new Vector3(scale * 2f, scale * 2f, 1f);

			wrongPosColor = new Color(1f, 0.1f, 0.1f);

			levelColor = GameObject.Find("level/sObj").GetComponent<Animator>();
		}
		if (type == 1)
		{
			gun.GetComponent<SpriteRenderer> ().sprite = sprite;
			radiusRenderer = radius.GetComponent<SpriteRenderer> ();
			// Bombs have no footprint, so they get no overlap check and no level animator.
			bound.gameObject.SetActive(false);

			float scale = level_loader.bombParametrs[subType].radius/radiusRenderer.bounds.size.x;
			radiusRenderer.transform.localScale = new Vector3(scale * 2f, scale * 2f, 1f);
			typeName = "bomb";

			wrongPosColor = new Color(1f, 0.1f, 0.1f);
		}
	}
	#endregion
	#region modificate
	void Update ()
	{
		// Subtracting the difference amounts to assigning the pointer's world point, and the
		// Translate then shifts it 10 units along local z.
		cashTransform.position -= cashTransform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
		cashTransform.Translate(0f, 0f,10f);

		if (canCreate)
		{
			if (type == 0)
			{
				//if not have money for so powerful tower
				if (level_loader.towerParametrs[subType][0].price > interface_controller.money)
				{
					radiusRenderer.color = wrongPosColor;
				}
				else
				{
					// Overlap is checked only when the tower is affordable, so the red set for
					// money is not overwritten.
					setColorTowerCollider();
				}
				if (Input.GetMouseButtonUp(0))
				{
					// Hides the bound circles of every active tower by walking the three-level
					// hierarchy under level_factory.towers.
					for (int i = 0; i < level_factory.towers.childCount; i++)
					{
						for (int j = 0; j < level_factory.towers.GetChild(i).childCount; j++)
						{
							for (int k = 0; k < level_factory.towers.GetChild(i).GetChild(j).childCount; k++)
							{
								if (level_factory.towers.GetChild(i).GetChild(j).GetChild(k).gameObject.activeSelf)
								{
									level_factory.towers.GetChild(i).GetChild(j).GetChild(k).GetComponent<tower_controller>().visibleBound(false);
								}
							}
						}
					}

					// The tint doubles as the validity flag, and only white buys, at level 0 with
					// that level's stats.
					if (radiusRenderer.color == Color.white)
					{
						//for buying
						level_factory.createTower(subType, 0, Quaternion.Euler(0f,0f,0f), cashTransform.position, 
						                           level_loader.towerParametrs [subType] [0].radius, 
						                           level_loader.towerParametrs [subType] [0].damage, 
						                           level_loader.towerParametrs [subType] [0].vFire, 
						                           level_loader.towerParametrs [subType] [0].vBullet,
						                           level_loader.towerParametrs [subType] [0].price);

						interface_controller.setMoney(interface_controller.money - level_loader.towerParametrs [subType] [0].price);
					}
					// Cleared so the next use does not start with the overlap check suppressed.
					onEnter = false;
					gameObject.SetActive(false);
				}
			}
			if (type == 1)
			{
				//if not have money for so powerful bomb or too close to UI(bottom)
				if ((level_loader.bombParametrs[subType].price > interface_controller.money) ||
				    (Camera.main.WorldToViewportPoint(cashTransform.position).y < 0.07f))
				{
					// Viewport y below 0.07 means the bottom 7% of the screen.
					radiusRenderer.color = wrongPosColor;
				}
				else
				{
					radiusRenderer.color = Color.white;
				}

				if (Input.GetMouseButtonUp(0))
				{
					if (radiusRenderer.color == Color.white)
					{
						//for buying
						level_factory.createBomb(subType, cashTransform.position, 
						                          level_loader.bombParametrs[subType].radius, 
						                          level_loader.bombParametrs[subType].damage,
						                          level_loader.bombParametrs[subType].price);

						interface_controller.setMoney(interface_controller.money - level_loader.bombParametrs[subType].price);
					}
					gameObject.SetActive(false);
				}
			}
		}
		else
		{
			// A release during the grace period closes the preview without buying.
			if (Input.GetMouseButtonUp(0))
			{
				onEnter = false;
				if (type == 0)
				{
					for (int i = 0; i < level_factory.towers.childCount; i++)
					{
						for (int j = 0; j < level_factory.towers.GetChild(i).childCount; j++)
						{
							for (int k = 0; k < level_factory.towers.GetChild(i).GetChild(j).childCount; k++)
							{
								if (level_factory.towers.GetChild(i).GetChild(j).GetChild(k).gameObject.activeSelf)
								{
									level_factory.towers.GetChild(i).GetChild(j).GetChild(k).GetComponent<tower_controller>().visibleBound(false);
								}
							}
						}
					}
				}
				gameObject.SetActive(false);
			}
		}

	}

	//test collider for towers for set color (red or white)
	void setColorTowerCollider()
	{
		// Inside a level trigger, the red from OnTriggerEnter2D is kept and no tower check runs.
		if (!onEnter)
		{
			for (int i = 0; i < level_factory.towers.childCount; i++)
			{
				for (int j = 0; j < level_factory.towers.GetChild(i).childCount; j++)
				{
					for (int k = 0; k < level_factory.towers.GetChild(i).GetChild(j).childCount; k++)
					{
						Transform t = level_factory.towers.GetChild(i).GetChild(j).GetChild(k);
						if (t.gameObject.activeSelf)
						{
							// Two circles overlap when their center distance is at most the sum of
							// their radii. Example: 0.8 + 0.7 gives r = 1.5.
							float r = rBoundTower + t.GetComponent<tower_controller>().getBoundR();
							
							// Per-axis rejection runs before the square-root distance.
							if (Mathf.Abs(cashTransform.position.x - t.position.x) < r)
							{
								if (Mathf.Abs(cashTransform.position.y - t.position.y) < r)
								{
									if (Vector2.Distance(new Vector2(cashTransform.position.x, cashTransform.position.y), 
									                     new Vector2(t.position.x, t.position.y)) <= r)
									{
										radiusRenderer.color = wrongPosColor;
										// The first overlapping tower is enough to mark the spot
										// invalid.
										return;
									}
								}
							}
						}
					}
				}
			}

			// Reached only when no active tower overlaps.
			radiusRenderer.color = Color.white;
		}
	}
	#endregion

	#region colliders
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "level")
		{
			radiusRenderer.color = wrongPosColor;
			onEnter = true;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "level")
		{
			// Exit also tints red, and the next Update recomputes the color from money and
			// overlap, or from money and screen position for bombs.
			radiusRenderer.color = wrongPosColor;
			onEnter = false;
		}
	}
	#endregion
}
