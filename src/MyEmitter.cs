/*
 * Emits pooled particles from a muzzle. At Start each child's ParticleLife is collected and
 * deactivated. While the game plays, the emitter is visible and isEmit is set, one inactive
 * particle is launched per 1/numParticles seconds, aimed along the parent's z rotation plus a
 * random spread. Disabling the emitter stops emission and hides all children.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class MyEmitter : MonoBehaviour
{

    public float time;
    public float speed;
    public float startScale;
    public float speedScale;
    public float angle;
    public float deltaAngle;
    public int numParticles;
    public bool isEmit;
    List<Transform> particlesTransform;


    private float timeToEmission0;
    private float timeToEmission;
    private float deltaPosition = 0.0001f;
    private float currentDeltaPosition;
    private float maxDeltaPosition = 0.001f;
    private Transform towerTransform;
    private Transform cashTransform;
    private float gunLenght;
    private List<ParticleLife> particles;
    private List<GameObject> particlesGo;
    private bool isVisible;



    void Start()
    {
        PrepareParticles();
    }


    void OnDisable()
    {
        isEmit = false;

        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);
    }


    public void SetTime(float r)
    {
        // Turns a travel distance into a lifetime: r = 10 and speed = 5 give 2 seconds, so
        // particles die after covering r.
        time = r / speed;
    }

    void PrepareParticles()
    {
        cashTransform = transform;
        towerTransform = cashTransform.parent;
        particles = new List<ParticleLife>();
        particlesGo = new List<GameObject>();
        for (int i = 0; i < cashTransform.childCount; i++)
        {
            particles.Add(cashTransform.GetChild(i).GetComponent<ParticleLife>());
            particlesGo.Add(particles[i].gameObject);
            particlesGo[i].SetActive(false);
        }
        // numParticles is a rate per second: 20 gives one emission every 0.05 s.
        timeToEmission0 = 1f / numParticles;
        timeToEmission = timeToEmission0;
        // The emitter's x offset becomes the gun length passed to each particle, and the emitter
        // itself is moved to the parent's origin.
        gunLenght = cashTransform.localPosition.x;
        cashTransform.localPosition = new Vector3(0, 0, cashTransform.localPosition.z);

    }


    /// <summary>
    /// Counts down by frame time and rearms at the full interval without carrying the overshoot, so
    /// at most one particle is emitted per frame.
    /// </summary>
    bool IsTimeToEmission()
    {
        timeToEmission -= Time.deltaTime;
        if (timeToEmission < 0)
        {
            timeToEmission = timeToEmission0;
            return true;
        }
        return false;
    }

    void Update()
    {
        if (GameParametrs.ISPLAY)
        {
            // World rotation is reset each frame so the child particles are not turned with the
            // tower; their direction comes only from the angle passed to Set.
            cashTransform.rotation = Quaternion.Euler(Vector3.zero);
            // Because of short-circuit order, the timer advances only while isEmit is set, and a
            // tick that falls while invisible is lost.
            if (isEmit && IsTimeToEmission() && isVisible)
            {
                // Only the first inactive particle is launched; if all are active, this tick emits
                // nothing.
                for (int i = 0; i < particles.Count; i++)
                {
                    if (!particlesGo[i].activeSelf)
                    {
                        particles[i].Set(transform.position, speed, time, startScale, speedScale, towerTransform.eulerAngles.z + Random.Range(-deltaAngle, deltaAngle), gunLenght);
                        break;
                    }
                }
            }
        }
    }

    void OnBecameVisible()
    {
        isVisible = true;
    }

    void OnBecameInvisible()
    {
        isVisible = false;
    }
}
