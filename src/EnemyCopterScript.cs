using UnityEngine;
using System.Collections;

public class EnemyCopterScript : EnemyScript
{
    public ParticleEmitter particles;
    public AudioSource crashAudio;

    /// <summary>
    /// Spins three full turns (1080°) while dropping to y = -10 over 3 s. The death sound and
    /// particles start at the 2 s mark with the crash sound, and the base death sound is not used.
    /// </summary>
    public override void playDeathAnimation()
    {
        Constants.killBonus += Methods.getRandomNumber(17, 20);
        Constants.kill_count_copter++;
        StopCoroutine("rotateAroundPlayer");
        LeanTween.rotateY(gameObject, 1080, 3);
        LeanTween.moveY(gameObject, -10, 3);
        StartCoroutine("showParticles");
        Invoke("crashSound", 2f);
    }

    private IEnumerator showParticles()
    {
        yield return new WaitForSeconds(2f);
        Methods.playSound(deathSound);
        particles.emit = true;
    }

    private void crashSound()
    {
        Methods.playSound(crashAudio);
    }

    public override void OnStartingFire()
    {
        StartCoroutine("rotateAroundPlayer");
    }

    private IEnumerator rotateAroundPlayer(){
        while (true)
        {
            // Orbits the target around the world up axis at moveSpeed degrees per second.
            transform.RotateAround(getTarget().transform.position, Vector3.up, myData.moveSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
    }

    public void onCopterSpawnSAD(EnemyDO pData)
    {
        onSpawn(pData, null);

        particles.emit = false;
    }
    public void onCopterSpawnPAB(EnemyDO pData, Transform exitTransform)
    {
        onSpawn(pData, exitTransform);
        particles.emit = false;
    }


}
