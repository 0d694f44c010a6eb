/*
 * Soldier enemy that adds sounds, a gun recoil kick and a ragdoll death to EnemyScript. The spawn
 * wrappers stop any leftover fire sound and re-enable HeadArea before onSpawn. OnStartingFire
 * stops footsteps and records the gun's base scale, which each OnGunFired kick returns to. On
 * death the soldier either swaps in a ragdoll or plays the animator death. It then hides HeadArea
 * and adds a kill bonus, and for bosses and vehicles it counts the kill and logs an analytics
 * event.
 */
using UnityEngine;

public class EnemySoldierScript : EnemyScript {

    public GameObject gunObject;
    private Vector3 baseGunScale;
    public AudioSource fireSound;
    public AudioSource stepsSound;
    /// <summary>
    /// EnemyScript.Start also sets this from the child collider whose name contains "head".
    /// </summary>
    public GameObject HeadArea;
    public GameObject RagdollModel;
    public GameObject OriginalModel;

    public void playStepSound()
    {
        Methods.playSound(stepsSound);
    }

    
    public void onSoldierSpawnSAD(EnemyDO pData)
    {
            fireSound.Stop();
            HeadArea.SetActive(true);
            onSpawn(pData,null);
    }
    public void onSoldierSpawnPAB(EnemyDO pData, Transform exitTransform)
    {
        fireSound.Stop();
        HeadArea.SetActive(true);
        onSpawn(pData, exitTransform);
        
    }

    public override void OnStartingFire()
    {
        stepsSound.Stop();
        baseGunScale = gunObject.transform.localScale;

        if (animScript != null)
        {
            animScript.playAnim(ANIMSTATES.Infantry.FIRE);
        }
    }

    public override void OnGunFired()
    {
        base.OnGunFired();

        Methods.playSound(fireSound);

        // The kick turns a base scale of (1,1,1) into (0.7,1.3,1), then tweens it back over 0.3 s.
        gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7f, baseGunScale.y * (1.3f), baseGunScale.z);
        LeanTween.scale(gunObject, baseGunScale, 0.3f);

    }

    public override void playDeathAnimation()
    {
        fireSound.Stop();
        if (RagdollModel != null)
        {
            AnimateRagdoll();
            base.playDeathAnimation();
        }
        else
        {
            base.playDeathAnimation();
        }
          
        HeadArea.SetActive(false);

        Constants.killBonus += Methods.getRandomNumber(5, 7);

        if (!isCivilian)
        {
            if ((GetComponent<BossBehaviour>() && GetComponent<BossBehaviour>().IsBoss) || isVehical)
            {
                Constants.kill_count_soldier++;

                // The event name joins LevelType, a mission index and the kill count. The index is
                // Selected_Level minus 1, so level 3 gives Mission2, and it is empty for Survival.
                Constants.LogGAEvent(string.Format("{0}:Mission{1}:EnemyKilled{2}", Constants.LevelType,
                    (Constants.LevelType.Equals(Sniper3DLevelWindow.LevelType.Survival.ToString()) ? string.Empty : (Constants.Selected_Level - 1).ToString()),
                    Constants.kill_count_soldier));
            }
        }

        

        if (animScript != null)
        {
            // Root motion lets the death animation move the model itself.
            animScript.getAnimator.applyRootMotion = true;
            animScript.playAnim(ANIMSTATES.Infantry.DEATH);
        }

    }

    /// <summary>
    /// Spawns the ragdoll where the model stands, then copies each same-named transform of the
    /// original onto the ragdoll, so it takes the model's pose, before hiding the original. Names
    /// must be unique for a one-to-one match. The whole enemy is destroyed 80 s later.
    /// </summary>
    public void AnimateRagdoll()
    {
        Transform[] originalModel =  OriginalModel.GetComponentsInChildren<Transform>();
        GameObject ragdollModelSpawned = (GameObject)Instantiate(RagdollModel, OriginalModel.transform.position, Quaternion.identity);
        ragdollModelSpawned.transform.parent = OriginalModel.transform.parent;
        Transform[] ragdollModel = ragdollModelSpawned.GetComponentsInChildren<Transform>();

        ragdollModelSpawned.transform.position = OriginalModel.transform.position;
        ragdollModelSpawned.transform.rotation = OriginalModel.transform.rotation;

        foreach (var originalBone in originalModel)
        {
            foreach (var ragdollBone in ragdollModel)
            {
                if (originalBone.name.Equals(ragdollBone.name))
                {
                    ragdollBone.position = originalBone.position;
                    ragdollBone.rotation = originalBone.rotation;
                }
            }
        }

        OriginalModel.SetActive(false);
        FindObjectOfType<MouseLook>().PerformRaycast(ragdollModelSpawned);

        Invoke("TimedDestroy", 80f);
    }

    void TimedDestroy()
    {
        Destroy(gameObject);
    }
}
