/*
 * Rocket infantry built on EnemyScript. When firing begins, it records the gun's base scale, plays
 * the fire animation and starts turning the whole body toward the target. Each shot squashes the
 * gun to 0.7 x and 1.3 y, then eases it back over 0.3 s. On death it adds a random kill bonus,
 * counts a rocket kill and plays the death animation before the base death sound.
 */
using UnityEngine;
using System.Collections;

public class EnemyCommandoScript : EnemyScript
{
    private const float turnSpeed = 200.0f;

    public GameObject gunObject;

    private Vector3 baseGunScale;

    public void onRocketSpawnSAD(EnemyDO pData)
    {
        onSpawn(pData, null);
    }
    public void onRocketSpawnPAB(EnemyDO pData, Transform exitTransform)
    {
        onSpawn(pData, exitTransform);

    }


    public override void OnStartingFire()
    {
        baseGunScale = gunObject.transform.localScale;

        if (animScript != null)
        {
            Debug.Log("lets fire");
            animScript.playAnim(ANIMSTATES.Infantry.FIRE);
        }

        StartCoroutine("moveHead");
    }

    public override void OnGunFired()
    {
        base.OnGunFired();

        gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7f, baseGunScale.y * (1.3f), baseGunScale.z);
        LeanTween.scale(gunObject, baseGunScale, 0.3f);
    }

    public override void playDeathAnimation()
    {
        Constants.killBonus += Methods.getRandomNumber(8, 12);
        Constants.kill_count_rocket++;
        
        if (animScript != null)
        {
            animScript.playAnim(ANIMSTATES.Infantry.DEATH);
        }

        base.playDeathAnimation();
    }

    private IEnumerator moveHead()
    {

        while (true)
        {

            yield return new WaitForEndOfFrame();
            // The body turns at most 200 degrees per second toward the target, so a large turn
            // spreads over several frames.
            Quaternion q = Quaternion.LookRotation(getTarget().transform.position - transform.position);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, q, turnSpeed * Time.deltaTime);
            yield return Methods._sync(this);
        }
    }
}
