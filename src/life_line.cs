/*
 * Manages an enemy's health bar, which sits as a child of the enemy. init caches transforms and
 * can create a smoke trail emitter; refresh restores full health and hides the bar; setDamage
 * subtracts damage. A hit that leaves health above zero shows the bar, scales it to the remaining
 * fraction and turns on smoke below 80%. A fatal hit deactivates the enemy, spawns an explosion
 * and pays out its price. init must run before refresh or setDamage.
 */
using UnityEngine;

public class life_line : MonoBehaviour
{
	public Transform lifeEmmiterTransform;
	public TrailCreator lifeEmmiter;
	public int lifeEmmiterID = 7;

	private Transform cashTransform;
	public static float totalDMG = 0;

	private Quaternion rotation;

	private float life0;//максимальная жизнь юнита
	private float life;//остаток жизни юнита
	private float enemySize;//размер спрайта врага

	private Transform curLifeTransform;//Полоса жизни
	private Transform smokeTransform;//Детали при сильном повреждении
	private Transform tankTransform;

	private Transform bangs;

	private enemies_controller enemy_controller;

	//методы

	public void init()
	{
		cashTransform = transform;
		bangs = GameObject.Find("bangs").transform;
		tankTransform = cashTransform.parent;
		enemy_controller = tankTransform.GetComponent<enemies_controller>();
		enemySize = tankTransform.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		curLifeTransform = cashTransform.Find("live_cur");

		rotation = Quaternion.identity;
		cashTransform.GetComponent<time_life>().init();

		if (lifeEmmiterTransform != null)
		{
			// The prefab reference is replaced by the clone, which is then parented under the
			// tank's smoke child.
			lifeEmmiterTransform = Instantiate(lifeEmmiterTransform);

			lifeEmmiter = lifeEmmiterTransform.GetComponent<TrailCreator>();
			lifeEmmiterTransform.SetParent(tankTransform.Find("smoke"));

			lifeEmmiter.Init(lifeEmmiterID);
			// Set only when an emitter exists; otherwise it stays null, which refresh checks for.
			smokeTransform = tankTransform.Find("smoke").GetChild(0);
		}
    }
	public void refresh(float life0)
    {
        this.life0 = life0;
        life = life0;
        
        // The bar stays hidden until the first hit that does not kill.
        gameObject.SetActive(false);
        gameObject.GetComponent<time_life>().refresh();

        if (smokeTransform != null)
            smokeTransform.gameObject.SetActive(false);
        cashTransform.localPosition = new Vector3();
        
		if (lifeEmmiter != null)
		{
			lifeEmmiter.gameObject.SetActive(false);
			lifeEmmiter.Refresh(enemy_controller.getSpeed());
		}
	}
    public bool setDamage(float damage)
    {
		// Counts damage only up to the remaining health: 30 damage against 20 health adds 20 to
		// totalDMG.
		totalDMG += ((damage >= life) ? life : damage);

        life -= damage;
		
		// Returns false when the enemy dies and true otherwise.
		if (life <= 0)
		{
			life = 0; 

			SetDamageStage_0();

			return false;
		}

		SetDamageStage_1();
		SetDamageStage_2();

        return true;
	}

	private void SetDamageStage_0()
	{
		if (enemy_controller != null)
		{
			enemy_controller.deActivate();
			CreateBang();
			SetInterfaceMoney();
		}
	}
	private void CreateBang()
	{
		if (enemy_controller != null
			&& enemy_controller.transform != null
			&& level_factory.bangs != null)
		{
			level_factory.createBang(enemy_controller.transform.position, 6, level_factory.bangs.childCount, enemySize * 1.50f);
		}
	}
	private void SetInterfaceMoney()
	{
		if (enemy_controller != null)
		{
			interface_controller.setMoney(enemy_controller.getPrice() + interface_controller.money);
        }
	}
	private void SetDamageStage_1()
	{
		gameObject.SetActive(true);
		time_life time_l = gameObject.GetComponent<time_life>();
		if (time_l != null)
		{
			time_l.refresh();
		}
	}
	private void SetDamageStage_2()
	{
		// For 30 of 100 health, koef is 0.3, so the bar is at 30% width; koef2 is 0.7, and the
		// emitter parameter is (0.4 + 1.4) * 0.4 = 0.72.
		float koef = life / life0;

		curLifeTransform.localScale = new Vector3(koef, 1, 1);		
		
		if (koef < 0.8f && lifeEmmiter != null)
		{
			smokeTransform.gameObject.SetActive(true);
			float koef2 = 1 - koef;
			lifeEmmiter.SetLifeEmmiterParametrs(Color.white, (0.400f + 2.000f*koef2) * 0.4f);
		}
	}
   
	
    private void Update()
    {
		if (GameParametrs.ISPLAY)
		{
			// Sets the world rotation to identity each frame during play, so the bar does not turn
			// with its parent.
			cashTransform.rotation = rotation;
		}
    }
}
