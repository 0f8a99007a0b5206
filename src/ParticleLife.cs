/*
 * Drives one pooled particle. Set places it gunLenght along angle ang from its parent, sets scale,
 * lifetime and a random spin for its first child, then activates it. While the game plays, Update
 * grows it, moves it along its own x axis and spins the child. It deactivates the particle when
 * the lifetime runs out so the emitter can reuse it. While play is paused, the child's Animator is
 * frozen.
 */
using UnityEngine;

public class ParticleLife : MonoBehaviour
{

    public float rotationSpeed = 30f;
    private Transform cashTransform;
    private float speed;
    private float time;
    private float time0;
    private float speedScale;
    private Vector3 speedScaleVector;
    private Vector3 speedVector;
    private Vector3 rotationSpeedVector;
    private Transform particleTransform;
    private Animator particleAnimator;
    private float speedParticleAnimator;
    private GameObject cashGameObject;

    public void Set(Vector3 position, float speed, float time, float scale, float speedScale, float ang, float gunLenght)
    {
        this.speed = speed;
        time0 = time;
        this.time = time0;
        this.speedScale = speedScale;
        // Lookups are cached on the first Set, and Update uses these references, so Set must run
        // first.
        if (cashTransform == null)
        {
            cashTransform = transform;
            particleTransform = cashTransform.GetChild(0);
            cashGameObject = gameObject;
            particleAnimator = particleTransform.GetComponent<Animator>();
        }
        // The Animator plays at 1/time speed, so a one-second clip spans the whole lifetime; a 0.5
        // s lifetime gives speed 2.
        speedParticleAnimator = 1f / time;
        particleAnimator.speed = speedParticleAnimator;
        cashTransform.localScale = new Vector3(scale, scale, 1);

        cashTransform.rotation = Quaternion.Euler(0, 0, ang);
        particleTransform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
        speedScaleVector = new Vector3(speedScale, speedScale, 0);
        speedVector = new Vector3(speed, 0, 0);
        rotationSpeedVector = new Vector3(0, 0, Random.Range(-rotationSpeed, rotationSpeed));
        cashTransform.localPosition = Vector3.zero;

        // Translate defaults to local space, so the gun-length offset follows the rotation just
        // set.
        cashTransform.Translate(gunLenght, 0, 0);

        gameObject.SetActive(true);
    }


    void Update()
    {
        if (GameParametrs.ISPLAY)
        {
            // Restores the Animator speed each frame, since a pause set it to 0.
            particleAnimator.speed = speedParticleAnimator;
            time -= Time.deltaTime;

            // Growth and motion are per second: speedScale 0.5 adds 0.5 to the x and y scale each
            // second.
            cashTransform.localScale += speedScaleVector * Time.deltaTime;
            cashTransform.Translate(speedVector * Time.deltaTime);
            particleTransform.eulerAngles += rotationSpeedVector * Time.deltaTime;

            if (time < 0)
            {
                cashGameObject.SetActive(false);
            }
        }
        else
        {
            particleAnimator.speed = 0;
        }
    }
}
