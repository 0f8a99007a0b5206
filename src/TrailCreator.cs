using UnityEngine;

public class TrailCreator : MonoBehaviour 
{
	private int idTrail;              
    //Дистанция между треками
	private float updateTrail0;       
    //Время последения работы код
	private float updateTrail;      
    private float speed;
    private float size;     

    private Transform cashTransform; 

    //Параметр укладывания треков вдоль движения
    /// <summary>
    /// Кросс св-во. Подгоняет дистанцию между треками, для правильного отображения след,
    /// так как эмиттер отражает тело объекта
    /// </summary>
    public float crossAspect;
	//Кол-во треков на одной уровне для инициализации
	public int needNumTrail;
	private bool isVisible;

	//Свойства трека спауни из пустого эмиттера
	public bool isLifeEmmiter;
	private Color colorEmmiter;
	private float timeLifeTrail;

    //Инициализация - первично
    public void Init(int idTrail)
    {
		this.idTrail = idTrail;
        cashTransform = transform;

		//Кол-во треков относится к меню из которого запускается уровень
		level_loader.needTrails [idTrail]+=needNumTrail;

		// Mark spacing is the sprite width divided by crossAspect, so crossAspect must not be 0.
		var objTrail = (GameObject)Resources.Load("prefabs/trails/trail_"+idTrail);
		size = objTrail.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		size /= crossAspect;

		isVisible = false;
    }

    //Рефреш - действия при надобности, изменении скорости и пр..
    public void Refresh(float speed)
    {
        this.speed = speed;
        updateTrail = 0f;
        // Seconds between marks so they lie one size apart, e.g. 0.4 / 2 = 0.2 s. A speed of 0
        // makes it infinite. Until Refresh is called this is 0 and a mark spawns every frame.
        updateTrail0 = size / speed;
    }

    //если спауним эмиттер из пустого объекта - могли назначить ему цвет и время жизни
    public void SetLifeEmmiterParametrs (Color color, float time)
    {
		colorEmmiter = color;
		timeLifeTrail = time;
    }

    //Выполняето каждый кадр
    void Update()
    {
		if (isVisible)
        {
			createTrails();
        }
    }

	void createTrails()
	{ 
		if (GameParametrs.ISPLAY)
		{
			updateTrail-=Time.deltaTime;

			if (updateTrail<0)
			{
				// Resets to the full period and drops leftover time, so the real interval rounds
				// up to whole frames. The timer stands still while ISPLAY is false.
				updateTrail=updateTrail0;
			}
			else
			{
				return;
			}

			if (!isLifeEmmiter)
			{
				level_factory.createTrail(idTrail,cashTransform.position,cashTransform.rotation.eulerAngles.z);
			}
			else
			{
				// Needs SetLifeEmmiterParametrs first, otherwise the colour is (0,0,0,0) and the
				// lifetime 0.
				level_factory.createTrail(idTrail,cashTransform.position,colorEmmiter,timeLifeTrail);
			}
		}
	}

	public void ActivateToVisible()
	{
		isVisible = true;
	}

	public void DeActivateToVisible()
	{
		isVisible = false;
	}
}
