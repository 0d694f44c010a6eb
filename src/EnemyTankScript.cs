/*
 * Tank enemy with a turret that tracks the target once firing starts, a recoil effect on each
 * shot, and particles on death. The spawn wrappers turn particles off after onSpawn, so a reused
 * tank starts without them. Death plays the base sound, adds a random bonus and counts a tank
 * kill.
 */
using UnityEngine;
using System.Collections;

public class EnemyTankScript : EnemyScript
{
    private const float animZ = 1.0f;
    private const float turnSpeed = 200.0f;

    public GameObject tankBarrel;
    public GameObject tankTop;
    public ParticleEmitter particles;

    private Vector3 barrelBaseScale;
    private Vector3 basePosition;

    public AudioSource fireSound;

    public void onTankSpawnSAD(EnemyDO pData)
    {
        onSpawn(pData, null);
        particles.emit = false;
    }
    public void onTankSpawnPAB(EnemyDO pData, Transform exitTransform)
    {
        onSpawn(pData, exitTransform);
        particles.emit = false;
    }



    public override void OnGunFired()
    {
        base.OnGunFired();
        Methods.playSound(fireSound);
        barrelBaseScale = tankBarrel.transform.localScale;
        basePosition = transform.position;
      
        // Recoil doubles the barrel's x and halves its y (z is set to animZ), restoring it over
        // 0.3 s. The body is pushed 0.5 units back along its forward and eased back over 1 s. Base
        // scale and position are re-read on every shot.
        tankBarrel.transform.localScale = new Vector3(barrelBaseScale.x * 2f, barrelBaseScale.y / (2.0f), animZ);
        transform.position = basePosition - transform.forward * (0.5f);
        LeanTween.scale(tankBarrel, barrelBaseScale, 0.3f);
        LeanTween.move(transform.gameObject, basePosition, 1.0f);
    }

    public override void OnStartingFire()
    {
        StartCoroutine("moveTankHead");
    }

    private IEnumerator moveTankHead()
    {

        while (true)
        {

            yield return new WaitForEndOfFrame();
            // Only tankTop turns, at up to 200 degrees per second toward the target.
            Quaternion q = Quaternion.LookRotation(getTarget().transform.position - tankTop.transform.position);
            tankTop.transform.rotation = Quaternion.RotateTowards(tankTop.transform.rotation, q, turnSpeed * Time.deltaTime);
            yield return Methods._sync(this);
        }
    }
    public override void playDeathAnimation()
    {
        base.playDeathAnimation();

        Constants.killBonus += Methods.getRandomNumber(10, 16);
        Constants.kill_count_tank++;

        particles.emit = true;
    }


}
