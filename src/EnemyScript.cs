/*
 * Runs one enemy's life cycle: spawn setup, movement, firing at the player, damage and death.
 * Subclasses override the OnStartingFire, OnGunFired and playDeathAnimation hooks. onSpawn copies
 * the spawn data and starts one movement coroutine chosen by mission type. In Stand and Deliver
 * that loop calls startFiring once in range, and startFire then damages the player every fireRate
 * seconds. setDamage lowers health; on death it stops firing and movement, updates shared counters
 * in LMC and raises the static events. StartBehaviour and StaticBehaviourCoRoutine are separate
 * scripted paths that chase or wait for a given target and kill it on arrival.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Enemy script.
/// </summary>
public class EnemyScript : MonoBehaviour
{
    /// <summary>
    /// These bound the random extra stop distance. The int overload of Random.Range excludes the
    /// maximum, so the offset is a whole number from 1 to 9.
    /// </summary>
    private const int MIN_RAND_STOP = 1;
    private const int MAX_RAND_STOP = 10;
    private const float EXIT_DISTANCE_OFFSET = 5.0f;

    /// <summary>
    /// The NavMesh Stand and Deliver loop adds this to stopDistance so enemies halt at staggered
    /// ranges. For example, stopDistance 20 with offset 7 stops the enemy 27 units from the player.
    /// </summary>
    private float distanceOffset;
    /// <summary>
    /// It is static, so every enemy shares one value. setDamage sets it when a vehicle dies, and
    /// Start clears it.
    /// </summary>
    public static bool StopAllCars=false;



    /// <summary>
    /// These events are static and carry no arguments, so a subscriber hears about every enemy but
    /// not which one raised the event.
    /// </summary>
    public static event Action OnEnemyKilled;
    public static event Action OnEnemyExit;
    public static event Action OnCivilianKilled;
    public static event Action OnStaticTargetReached;

    public bool IsCop = false;

    public float MAX_HEALTH;

    public Canon gun;
    public GameObject healthBar;
    public float rotationSpeed;
    public GameObject target;

    /// <summary>
    /// StartBehaviour and StaticBehaviourCoRoutine count a target or waypoint as reached within
    /// this distance.
    /// </summary>
    public float targetDistanceThreshold = 4;

    public Transform[] Targets;

    /// <summary>
    /// In StartBehaviour this decides whether the enemy keeps re-pathing to target until within
    /// range, or sets one destination only.
    /// </summary>
    public bool targetIsMoving;

    private Bullet hitBullet;
    private PlayerScript playerScript;
    private bool isFiring;
    private float offsetForShake = -1f;
    private NavMeshAgent self;
    private float distance;
    private RaycastHit hit;
    public Transform firePosition;
    public GameObject MuzzleFlash;
    public GameObject fireComponent;
    public GameObject Head;
    private Vector3 MuzzleScale;
    public AudioSource deathSound;
    private bool isAlive = true;
    private HudScript hud;
    public bool isRayCastFire;
    private Transform exitTransform;
    public ModelAnimatorScript animScript;
    public bool deathAnimFix;

    public bool isSoldier;

    public AudioSource[] randomSoldierSounds;

    public float behaviourStartDelay;

    public bool isCivilian;

    /// <summary>
    /// StartBehaviour sets this; until then Update plays no run or walk animation.
    /// </summary>
    private bool started = false;

    protected EnemyDO myData = new EnemyDO();

    private Vector3 lastPos;

    /// <summary>
    /// These are speeds in units per second. Update compares them with movement per frame by
    /// scaling them by Time.deltaTime.
    /// </summary>
    public float walkThreshold = 10;
    public float runThreshold = 20;
    public bool shouldAnimateRunAutomatically = true;
    private float pDistance;

    public bool IsAlive
    {
        get
        {
            return isAlive;
        }
    }

    public bool isVehical;

    public bool disableFireEffect;

    #region MonoBehaviour methods
    /// <summary>
    /// Runs once when the object first becomes active. The agent and player lookups are skipped if
    /// self is already set, for example by onSpawn.
    /// </summary>
    IEnumerator Start()
    {
        if (self == null)
        {
            self = gameObject.GetComponent<NavMeshAgent>();
            playerScript = (PlayerScript)FindObjectOfType(typeof(PlayerScript));
            if (MuzzleFlash!=null)
                MuzzleScale = MuzzleFlash.transform.localScale;
            
        }

        StopAllCars = false;

        // Any child box collider whose name contains "head" in any letter case is renamed Head and
        // stored in Head. For soldiers it is also stored in HeadArea.
        BoxCollider[] colliders = GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider collider in colliders)
        {
            if (collider.name.ToLower().Contains("head"))
            {
                collider.name = "Head";
                Head = collider.gameObject;

                if (this is EnemySoldierScript)
                {
                    ((EnemySoldierScript)this).HeadArea = collider.gameObject;
                }
                
            }
        }

        isAlive = true;
        isFiring = false;
        gameObject.collider.enabled = true;
        if (Head != null)
            Head.SetActive(true);
        // Waits until the end of the first frame, then looks up the object tagged Hud.
        yield return new WaitForEndOfFrame();
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();

        if (self != null)
        {
            self.enabled = true;
            self.stoppingDistance = 0;
            distanceOffset = UnityEngine.Random.Range(MIN_RAND_STOP, MAX_RAND_STOP);
        }

        // Health is reset from MAX_HEALTH here. onSpawn goes the other way and sets MAX_HEALTH
        // from the spawn data.
        myData.health = MAX_HEALTH;

    }

    void Update()
    {
        // The animation is chosen from the distance moved since last frame. At 60 fps (deltaTime
        // about 0.0167), with runThreshold 20 and walkThreshold 10, a step over 0.33 units runs
        // and a step over 0.17 walks. A smaller step leaves the current animation playing.
        if (isAlive && started)
        {

            if (shouldAnimateRunAutomatically)
            {
                if (animScript != null)
                {
                    float dist = Vector3.Distance(transform.position, lastPos);

                    if (dist > runThreshold * Time.deltaTime)
                    {
                        animScript.playAnim(ANIMSTATES.Infantry.RUNNING);
                    }
                    else if (dist > walkThreshold * Time.deltaTime)
                    {
                        //walking

                        animScript.playAnim(ANIMSTATES.Infantry.WALKING);
                    }
                   
                }
            }
        }

        // lastPos is updated every frame, even while dead or not started, so the first step
        // measured after starting covers just one frame of movement.
        lastPos = transform.position;
    }

    /// <summary>
    /// Scripted movement that starts after behaviourStartDelay. It heads for target, chasing it if
    /// targetIsMoving. If target is null or the agent is disabled, it wanders between random
    /// Targets instead. Without a NavMeshAgent it only marks started.
    /// </summary>
    public IEnumerator StartBehaviour()
    {
        started = true;

        yield return new WaitForSeconds(behaviourStartDelay);

        if (self != null)
        {
            if (target != null && self.enabled)
            {
                self.SetDestination(target.transform.position);

                if (targetIsMoving)
                {
                    while (isAlive)
                    {
                        // The destination is refreshed every 0.5 s, not every frame. isAlive is
                        // checked again after the wait because the enemy may have died in the
                        // meantime.
                        yield return new WaitForSeconds(.5f);

                        if (!isAlive)
                            break;

						if (Vector3.Distance(transform.position, target.transform.position) > targetDistanceThreshold)
						{
                            self.SetDestination(target.transform.position);

                        }
                        else
                        {
                            self.Stop();

                            // On arrival, a living EnemyScript target gets an attack animation
                            // and, 0.5 s later, 1000 damage. Automatic run animation is paused for
                            // that second so it does not override the attack.
                            EnemyScript targetEnemy = target.GetComponent<EnemyScript>();


                            if (targetEnemy != null && targetEnemy.isAlive) 
                            {
                                shouldAnimateRunAutomatically = false;
                                ModelAnimatorScript anim = GetComponent<ModelAnimatorScript>();


                                anim.playAnim(ANIMSTATES.Infantry.ATTACK);
                                yield return new WaitForSeconds(.5f);
                                targetEnemy.setDamage(1000, target.transform.position);
                                yield return new WaitForSeconds(.5f);
                                shouldAnimateRunAutomatically = true;
                            }


                            // The event is raised on arrival whether or not the target was an
                            // enemy, and then the loop ends.
                            if (OnStaticTargetReached != null)
                            {
                                OnStaticTargetReached();
                            }
                            break;
                        }
                        
                    }    
                }
                
            }
            else
            {

				// With no Targets the coroutine just ends. The int Random.Range excludes the
				// maximum, so the index is always in bounds.
				if (Targets.Length > 0)
				{
					var waypoint = Targets [UnityEngine.Random.Range (0, Targets.Length)];
					while(IsAlive)
					{

						yield return new WaitForSeconds (.5f);

                        if (!isAlive)
                            break;

						if (Vector3.Distance (transform.position, waypoint.transform.position) > targetDistanceThreshold)
						{
							self.SetDestination (waypoint.transform.position);

						} else
						{
							// At each waypoint the enemy stops and idles 1 to 4 seconds. It then
							// picks another random waypoint, which may be the same one.
							self.Stop ();

							yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f,4.0f));
							waypoint = Targets [UnityEngine.Random.Range (0, Targets.Length)];

						}


					}
				}
            }
           
        }
    }

    public void StartStaticBehaviour()
    {
        StartCoroutine("StaticBehaviourCoRoutine");
    }

    /// <summary>
    /// Uses the same arrival check as StartBehaviour but never moves. It polls every 0.5 s until
    /// target comes within targetDistanceThreshold. It then deals 1000 damage to a living
    /// EnemyScript target, raises OnStaticTargetReached and ends. The empty far branch just keeps
    /// waiting.
    /// </summary>
    IEnumerator StaticBehaviourCoRoutine()
    {
        yield return new WaitForSeconds(behaviourStartDelay);


        if (target != null)
        {
                while (isAlive)
                {
                    yield return new WaitForSeconds(.5f);

                    if (!isAlive)
                        break;

                    if (Vector3.Distance(transform.position, target.transform.position) > targetDistanceThreshold)
                    {
                    }
                    else
                    {
                        EnemyScript targetEnemy = target.GetComponent<EnemyScript>();
                        if (targetEnemy != null && targetEnemy.isAlive)
                        {
                            targetEnemy.setDamage(1000, target.transform.position);
                        }

                        if (OnStaticTargetReached != null)
                        {
                            OnStaticTargetReached();
                        }
                        break;
                    }
                }
            
        }
    }

    #endregion

    #region ActorScript methods

    /// <summary>
    /// Counts the spawn, copies the spawn data and starts the movement loop for the current mission
    /// type: toward the player in Stand and Deliver, toward the exit in Point A to B.
    /// </summary>
    public void onSpawn(EnemyDO pData, Transform exitTransform)
    {
        // This can run again on a reused enemy: each call resets alive state, collider, head,
        // health limit and movement from pData.
        Constants.totalSpawn++;
        myData.copyValues(pData);
        // On the first call only, this caches the agent and makes the object tagged Player the
        // target.
        if (self == null)
        {
            self = gameObject.GetComponent<NavMeshAgent>();
            target = GameObject.FindGameObjectWithTag("Player");
            playerScript = target.GetComponent<PlayerScript>();
            if (MuzzleFlash != null)
                MuzzleScale = MuzzleFlash.transform.localScale;
            
        }

        // MAX_HEALTH is taken from the spawn health, so the health bar starts full: for example,
        // health 150 gives a ratio of 150/150 = 1.
        MAX_HEALTH = myData.health;
        if (self != null)
            self.speed = myData.moveSpeed;
		
        isAlive = true;
        isFiring = false;

        gameObject.collider.enabled = true;
        if (Head != null)
            Head.SetActive(true);
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();

        // With no current level data, no movement coroutine starts. The coroutines are started by
        // name so that stopMovement and the loops themselves can stop them with
        // StopCoroutine(string).
        if (LMC.currentLevelData != null)
        {
            switch (LMC.currentLevelData.missionType)
            {
                case LevelData.MissionType.StandAndDeliver:
                    if (self != null)
                    {
                        self.enabled = true;
                        self.stoppingDistance = 0;
                        distanceOffset = UnityEngine.Random.Range(MIN_RAND_STOP, MAX_RAND_STOP);
                        self.SetDestination(target.transform.position);
                        StartCoroutine("SADmoveToTargetNavMesh");
                    }
                    else
                    {
                        transform.LookAt(target.transform);
                        StartCoroutine("SADmoveToTargetSimple");
                    }
                    break;
                case LevelData.MissionType.PointAtoB:
                    this.exitTransform = exitTransform;
                    // In Point A to B the exit becomes the target, so getTarget and the movement
                    // loops head for the exit, not the player.
                    target = exitTransform.gameObject;
                    if (self != null)
                    {
                        self.enabled = true;
                        self.stoppingDistance = 0;
                        StartCoroutine("PABmoveToTargetNavMesh");
                    }
                    else
                    {
                        StartCoroutine("PABmoveToTargetSimple");
                    }

                    break;
            }
        }

        if (isSoldier)
        {
            // Random.Range(0, 100) gives 0 to 99, so only values 81 to 99 play a sound: a 19%
            // chance per spawn. randomSoldierSounds must be non-empty for soldiers.
            int randNum = UnityEngine.Random.Range(0, 100);
            if (randNum > 80)
            {
                Methods.playSound(randomSoldierSounds[UnityEngine.Random.Range(0, randomSoldierSounds.Length)]);
            }
        }


    }

    /// <summary>
    /// Runs every frame. Once within stopDistance plus distanceOffset, it stops the agent and
    /// starts firing. Firing then holds the enemy in place, because the distance check runs only
    /// while not firing.
    /// </summary>
    private IEnumerator SADmoveToTargetNavMesh()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (target != null)
            {
                if (!playerScript.isPlayerDead() && !LMC.gameplayOver)//is player dead or is round over?
                {
                    if (!isFiring)
                    {
                        distance = Vector3.Distance(target.transform.position, transform.position);
                        if (distance <= myData.stopDistance + distanceOffset)
                        {
                            if (!isFiring)
                            {
                                self.Stop();
                                startFiring();
                            }
                        }
                        else
                        {
                            self.destination = target.transform.position;

                        }
                    }
                }
                else
                {
                    // Firing, the agent and this loop are stopped only if firing was under way;
                    // otherwise the loop keeps polling.
                    if (isFiring)
                    {
                        stopFiring();
                        if (self != null)
                        {
                            self.Stop();
                        }
                        StopCoroutine("SADmoveToTargetNavMesh");
                    }
                }

            }
            yield return Methods._sync(this);
        }
    }

    /// <summary>
    /// True once the agent is within stoppingDistance of its destination and either has a path or
    /// has zero velocity.
    /// </summary>
    protected bool pathComplete()
    {
        if (Vector3.Distance(self.destination, self.transform.position) <= self.stoppingDistance)
        {
            if (self.hasPath || self.velocity.sqrMagnitude == 0f)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Variant for enemies without an agent. It turns toward the target by Slerp and walks forward
    /// at moveSpeed until within stopDistance, with no random offset. It then faces the target and
    /// fires.
    /// </summary>
    private IEnumerator SADmoveToTargetSimple()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();

            // The 0.000001 x nudge flips sign every frame, so consecutive nudges cancel and the
            // position does not drift.
            offsetForShake *= -1;
            transform.Translate(0.000001f * offsetForShake, 0f, 0f);

            if (target != null)
            {
                if (!playerScript.isPlayerDead() && !LMC.gameplayOver)//is player dead or is round over?
                {
                    //slerp to target
                    distance = Vector3.Distance(target.transform.position, transform.position);
                    if (distance > myData.stopDistance)
                    {
                        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed * Time.deltaTime);
                        transform.position += transform.forward * myData.moveSpeed * Time.deltaTime;
                    }
                    else
                    {
                        if (!isFiring)
                        {
                            transform.LookAt(target.transform.position);
                            startFiring();
                        }
                    }
                }
                else
                {
                    if (isFiring)
                    {
                        stopFiring();
                        StopCoroutine("SADmoveToTargetSimple");
                    }

                }

            }
            yield return Methods._sync(this);
        }

    }

    /// <summary>
    /// Steers toward the exit each frame until the player dies, this enemy dies or the round ends,
    /// then stops the agent. The range check uses the distance measured on the previous pass, so
    /// arriving within EXIT_DISTANCE_OFFSET (5 units) is acted on one frame later.
    /// </summary>
    private IEnumerator PABmoveToTargetNavMesh()
    {
        float distance = Vector3.Distance(transform.position, target.transform.position);
        while (!playerScript.isPlayerDead() && isAlive && !LMC.gameplayOver)
        {
            yield return new WaitForEndOfFrame();
            self.destination = target.transform.position;

            if (distance <= EXIT_DISTANCE_OFFSET)
            {
                PABRecycle();
            }


            distance = Vector3.Distance(transform.position, target.transform.position);
            yield return Methods._sync(this);
        }
        self.Stop();
    }

    /// <summary>
    /// The same exit loop for enemies without an agent. It moves by a Slerp turn and a forward
    /// step, as in SADmoveToTargetSimple.
    /// </summary>
    private IEnumerator PABmoveToTargetSimple()
    {
        float distance = Vector3.Distance(transform.position, target.transform.position);
        while (!playerScript.isPlayerDead() && isAlive && !LMC.gameplayOver)
        {
            yield return new WaitForEndOfFrame();
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed * Time.deltaTime);
            transform.position += transform.forward * myData.moveSpeed * Time.deltaTime;

            if (distance <= EXIT_DISTANCE_OFFSET)
            {
                PABRecycle();
            }


            distance = Vector3.Distance(transform.position, target.transform.position);
            yield return Methods._sync(this);
        }
    }

    /// <summary>
    /// Stopping by name only affects a startFire coroutine that was started by name, which is why
    /// startFiring uses the string form.
    /// </summary>
    private void stopFiring()
    {
        if (self != null && self.enabled)
        {
            self.Stop();
        }
        isFiring = false;
        StopCoroutine("startFire");
    }

    private void startFiring()
    {
        // The subclass hook runs before isFiring is set and the fire loop starts. This lets
        // overrides record base state, such as gun scale, before the first shot.
        OnStartingFire();
        isFiring = true;
        StartCoroutine("startFire");
    }

    void OnTriggerEnter(Collider collider)
    {

    }
    /// <summary>
    /// Notifies listeners, counts the enemy out of the scene and deactivates it, which also ends
    /// the loop that called this, so it runs once.
    /// </summary>
    private void PABRecycle()
    {
        if (OnEnemyExit != null)
        {
            OnEnemyExit();
        }
        LMC.totalEnemyUnitsInScene--;
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Scales the bar on x by the share of health left: for example, 30 of 120 gives 0.25. At zero
    /// or below, the bar keeps its last width.
    /// </summary>
    private void updateHealthBar()
    {
        if (myData.health > 0)
        {
            float healthPerc = myData.health / MAX_HEALTH;
            healthBar.transform.localScale = new Vector3(healthPerc, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
        }
        
    }

    /// <summary>
    /// Returns true only when this hit kills a non-civilian. It returns false for hits on an
    /// already dead enemy, hits that don't kill, and civilian kills. Because health at or below
    /// zero returns early, each death is handled once.
    /// </summary>
    public bool setDamage(float damage,Vector3 lookPoint)
    {
        if (myData.health <= 0)
            return false;

        myData.health -= damage;

        updateHealthBar();

        if (myData.health <= 0)
        {
            // A civilian death leaves the enemy counters alone. A kill from more than 35 units
            // shows the distance-shot message, and CivillianWasCop is set just before listeners
            // are told.
            if (isCivilian)
            {
                if (Head != null)
                    Head.SetActive(false);
                isAlive = false;
                collider.enabled = false;
                stopFiring();

                stopMovement();
                if (self != null)
                    self.enabled = false;

                float distance = Vector3.Distance(playerScript.gameObject.transform.position, gameObject.transform.position);
                if (distance > 35)
                {
                    hud.ShowDistanceShot();
                }

                playDeathAnimation();

                if (OnCivilianKilled != null)
                {
                    Constants.CivillianWasCop = this.IsCop;
                    OnCivilianKilled();
                }

            }
            else
            {
                if (isAlive)
                {
                    // isVehical is checked first, so BossBehaviour is looked up only for
                    // non-vehicles, which must carry that component.
                    if (isVehical || GetComponent<BossBehaviour>().IsBoss)
                        LMC.g_enemyUnitsRemaining--;

                    if (LMC.currentLevelData != null && LMC.currentLevelData.missionType == LevelData.MissionType.PointAtoB)
                    {
                        LMC.totalEnemyUnitsInScene--;
                        Debug.Log("Death Recycle : " + LMC.totalEnemyUnitsInScene);
                    }

                    if (Head != null)
                        Head.SetActive(false);
                    isAlive = false;
                    collider.enabled = false;
                    stopFiring();

                    stopMovement();
                    if (self != null)
                        self.enabled = false;

                    // A vehicle kill sets the shared StopAllCars flag and turns every child mesh
                    // material grey.
                    if (isVehical)
                    {
                        StopAllCars = true;

                        MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
                        foreach (var r in renderers)
                        {
                            r.material.color = Color.grey;
                        }
                    }

					// g_enemyUnitsRemaining may already have been decremented above, so the death
					// animation is skipped once it reaches zero. For example, killing a boss when
					// the count is 1 takes it to 0, and no animation plays.
					if (LMC.g_enemyUnitsRemaining >= 1) 
					{
						playDeathAnimation();
					}
                    
                    if (OnEnemyKilled != null)
                    {
                        OnEnemyKilled();
                    }
                }
                return true;
            }

        }
        return false;
    }
   

    /// <summary>
    /// Stops the coroutine that onSpawn started, chosen again from the mission type and whether an
    /// agent exists.
    /// </summary>
    private void stopMovement()
    {
        if (LMC.currentLevelData == null)
            return;
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                if (self != null)
                {
                    StopCoroutine("SADmoveToTargetNavMesh");
                    
                }
                else
                {
                    StopCoroutine("SADmoveToTargetSimple");
                }
                break;
            case LevelData.MissionType.PointAtoB:
                if (self != null)
                {
                    StopCoroutine("PABmoveToTargetNavMesh");
                }
                else
                {
                    StopCoroutine("PABmoveToTargetSimple");
                }
                break;    
        }
    }

    private IEnumerator recycleSelf()
    {
        yield return new WaitForSeconds(myData.recycleDelay);
    }

    public virtual void playDeathAnimation()
    {
        Methods.playSound(deathSound);
    }

    /// <summary>
    /// Fires every fireRate seconds until the player dies. Without raycast, every shot damages the
    /// player. With raycast, a shot hits only if a ray along fireComponent's forward reaches a
    /// Player-tagged collider within 1.5 × stopDistance, for example 30 units for stopDistance 20.
    /// </summary>
    private IEnumerator startFire()
    {
        while (!playerScript.isPlayerDead())
        {
            Vector3 firePos = firePosition == null ? transform.position : firePosition.position;
            OnGunFired();
            if (!isRayCastFire)
            {
                playerScript.setDamage(myData.fireDamage);
                playerScript.CalculateEnemyDirection(this.gameObject.transform);
            }
            else
            {
                if (Physics.Raycast(firePos, fireComponent.transform.forward, out hit, myData.stopDistance * 1.5f))
                {
                    if (hit.transform.tag.Equals("Player"))
                    {
                        playerScript.setDamage(myData.fireDamage);
                        playerScript.CalculateEnemyDirection(this.gameObject.transform);
                    }
                }
                Debug.DrawRay(firePos, fireComponent.transform.forward * (myData.stopDistance * 1.5f), Color.yellow);
            }
            yield return new WaitForSeconds(myData.fireRate);
        }
    }

    /// <summary>
    /// Unless disableFireEffect is set, each shot turns the whole enemy to face the player and
    /// flashes the muzzle. Subclasses call this before their own effects.
    /// </summary>
    public virtual void OnGunFired()
    {
        if (!disableFireEffect)
        {
            transform.LookAt(playerScript.transform.position);

            if (MuzzleFlash != null)
            {
                animateMuzzle();
            }
        }
    }

    public virtual void OnStartingFire()
    {
    }

    /// <summary>
    /// The scale is reset to the cached MuzzleScale each time because the previous tween left it at
    /// zero. It then shrinks to zero over 0.1 s and the flash is hidden.
    /// </summary>
    private void animateMuzzle()
    {
        MuzzleFlash.SetActive(true);
        MuzzleFlash.transform.localScale = MuzzleScale;
        LeanTween.scale(MuzzleFlash, Vector3.zero, .1f).setOnComplete(onMuzzleComplete);
    }

    private void onMuzzleComplete()
    {
        MuzzleFlash.SetActive(false);
    }

    public GameObject getTarget()
    {
        return target;
    }

    private int DieAfterSeconds;
    /// <summary>
    /// After the given number of seconds, this deals MAX_HEALTH damage, which is enough to empty
    /// full health.
    /// </summary>
    public void DieAfter(int DieAfterSeconds)
    {
        this.DieAfterSeconds = DieAfterSeconds;
        StartCoroutine("DieAfterTime");
    }

    IEnumerator DieAfterTime()
    {
        yield return new WaitForSeconds(DieAfterSeconds);
        MouseLook player = FindObjectOfType<MouseLook>();

        // Health of exactly zero passes this check, but setDamage then returns early.
        if (myData.health >= 0)
            setDamage(MAX_HEALTH, player.transform.position);
    }

    /// <summary>
    /// A C# event can only be raised inside its declaring class, so this method lets other code
    /// raise OnStaticTargetReached.
    /// </summary>
    public void OnStaticTargetReachedLocal()
    {
        if (OnStaticTargetReached != null)
        {
            OnStaticTargetReached();
        }
    }

    #endregion
}
