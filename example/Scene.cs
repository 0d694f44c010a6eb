/*
 * Builds in code the object tree a loaded scene would hold: the player with camera and MouseLook,
 * the HUD, pools, sounds, tutorial hints, the audio container, checkpoint guns, a ragdoll template
 * and three waypoints. Every component field is wired as an inspector would. The constructor first
 * resets PlayerLoop and the static level counters in LMC and Constants, so each Scene starts from
 * zero. Spawn builds one enemy root with colliders and the components of its kind. It fills the
 * enemy's fields and calls the kind's own PAB or SAD spawn method with values from Data.
 * Afterwards it updates the level counts and the enemies list. Make's active flag leaves many
 * objects hidden until game code shows them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part of Unity: builds the scene as Unity would load it, with the fields its inspector
/// would fill, and builds each kind of enemy as its prefab would be. Public arrays are never null.
/// </summary>
public class Scene
{
    /// <summary>
    /// Only these kinds count as level targets. A kind's position here is its slot in
    /// level.enemyCount, so tank uses slot 2.
    /// </summary>
    private static readonly string[] Counted = { "boss", "copter", "tank" };
    /// <summary>
    /// The ragdoll and each soldier's model share these bone names. Spawn finds ragdoll children by
    /// them to copy positions.
    /// </summary>
    private static readonly string[] Bones = { "Hips", "Spine", "Neck" };

    /// <summary>
    /// enemyCount is sized to Counted, so the increment in Spawn always lands in range.
    /// </summary>
    public readonly LevelData level = new LevelData { enemyCount = new int[Counted.Length] };
    public readonly MouseLook mouseLook;
    public readonly PlayerScript player;
    public readonly HudScript hud;
    public readonly Sniper3DGameplayTutorialManager tutorial;
    public readonly SoundManager sounds;
    public readonly CheckPointGuns checkPoint;
    /// <summary>
    /// Kept in spawn order; Program's commands address enemies by index in this list.
    /// </summary>
    public readonly List<EnemyScript> enemies = new List<EnemyScript>();
    /// <summary>
    /// Created inactive, so every template made under it is inactive in the hierarchy.
    /// </summary>
    private readonly Transform prefabs;
    private readonly GameObject ragdoll;
    private readonly Transform[] waypoints;

    /// <summary>
    /// A new run on a new level: Stand and Deliver, no targets yet, a full magazine.
    /// </summary>
    public Scene()
    {
        // LMC and Constants hold static state that outlives earlier Scenes, so it is zeroed here
        // before any object is made.
        PlayerLoop.Reset();
        // LMC shares this very LevelData object, so a later mission command is seen through LMC as
        // well.
        LMC.currentLevelData = level;
        LMC.g_enemyUnitsRemaining = LMC.totalEnemyUnitsInScene = 0;
        LMC.gameplayOver = false;
        Constants.Bullet_Fired = 0;
        prefabs = Make("Prefabs", null, false).transform;

        GameObject playerObject = Make("Player", null);
        playerObject.tag = "Player";
        // The box is centred 1 unit up and 2 units tall, so it spans from the feet at y 0 to y 2.
        Box(playerObject, 1, new Vector3(1, 2, 1));
        player = playerObject.AddComponent<PlayerScript>();
        player.BloodSplat = Make("BloodSplat", playerObject.transform, false);
        player.hitIndicator = Make("HitIndicator", playerObject.transform).transform;
        GameObject cameraParent = Make("CameraParent", playerObject.transform);
        // Lifts the camera rig 1.5 units above the player's origin.
        cameraParent.transform.localPosition = new Vector3(0, 1.5f, 0);
        GameObject view = Make("Main Camera", cameraParent.transform);
        view.AddComponent<Camera>();
        view.AddComponent<CameraFade>();
        DragRecognizer drag = view.AddComponent<DragRecognizer>();
        mouseLook = view.AddComponent<MouseLook>();

        GameObject hudObject = Make("Hud", null);
        hudObject.tag = "Hud";
        hud = hudObject.AddComponent<HudScript>();
        Transform hudItems = hudObject.transform;
        hud.aim = Make("Aim", hudItems);
        hud.zoomScope = Make("ZoomScope", hudItems, false);
        hud.gameItems = Make("GameItems", hudItems, false);
        hud.hudItems = Make("HudItems", hudItems, false);
        hud.TutorialPanel = Make("TutorialPanel", hudItems, false);
        hud.BreatherBar = Make("BreatherBar", hudItems).transform;
        hud.headShotLabel = Make("HeadShot", hudItems, false);
        hud.distanceShotLabel = Make("DistanceShot", hudItems, false);
        hud.civilianWarning = Make("CivilianWarning", hudItems, false);
        hud.missionDetailDialog = Make("MissionDetail", hudItems);
        hud.sloMoButton = Make("SloMoButton", hudItems);
        hud.targetsText = Add<TextMesh>("Targets", hudItems);

        MouseLook m = mouseLook;
        m.drag = drag;
        m.Player = playerObject;
        m.CameraParent = cameraParent;
        m.isZoomed = false;
        m.bulletCastPoint = view.transform;
        m.shellTransform = view.transform;
        m.shellSound = view.AddComponent<AudioSource>();
        m._SniperAnimator = Add<Animator>("Sniper", view.transform);
        Add<SkinnedMeshRenderer>("Arms", m._SniperAnimator.transform);
        m.Guns = Make("Guns", view.transform);
        // There are 24 guns, and each per-gun array has one slot per gun. SGAnimation holds up to
        // eight scripts, and gunSounds holds two sources per gun.
        m.GunsSection = new GameObject[24];
        m.GunsAnimators = new Animator[24];
        m.MuzzleFlash = new GameObject[24];
        m.fireEffectTransform = new GameObject[24];
        m.SGAnimation = new SpecialGunAnimScript[8];
        m.gunSounds = new AudioSource[48];
        int special = 0;
        for (int i = 0; i < 24; i++)
        {
            GameObject gun = Make("Gun" + (i + 1), m.Guns.transform);
            m.GunsSection[i] = gun;
            m.GunsAnimators[i] = gun.AddComponent<Animator>();
            // Each gun's emit point sits 1 unit in front of the gun.
            Add<Sniper3DCannonEmitPoint>("EmitPoint", gun.transform).transform.localPosition = new Vector3(0, 0, 1);
            m.MuzzleFlash[i] = Make("Muzzle", gun.transform, false);
            m.fireEffectTransform[i] = Make("FireEffect", gun.transform);
            // special advances only for special guns, so their scripts fill SGAnimation in gun
            // order with no gaps.
            if (m.isSpecialGun(i))
                m.SGAnimation[special++] = gun.AddComponent<SpecialGunAnimScript>();
            // Gun i owns sources 2i and 2i+1; for example, gun 3 uses slots 6 and 7.
            m.gunSounds[2 * i] = gun.AddComponent<AudioSource>();
            m.gunSounds[2 * i + 1] = gun.AddComponent<AudioSource>();
        }
        m.bullets = new GameObject[5];
        for (int i = 0; i < 5; i++)
            m.bullets[i] = Make("BulletIcon" + i, hudItems);
        m.FireButton = new[] { Add<tk2dSprite>("FireLeft", hudItems), Add<tk2dSprite>("FireRight", hudItems) };
        m.gunCapacity = Add<TextMesh>("GunCapacity", hudItems);
        m.gunBullets = Add<TextMesh>("GunBullets", hudItems);
        m.reloadText = Make("ReloadText", hudItems, false);
        m.scopeSlider = Add<ScopeZoomScript>("ScopeSlider", hudItems);
        m.BloodSplat = Make("ScreenSplat", hudItems, false);
        m.beginScreen = Make("BeginScreen", null);
        m.beginScreenCamera = Make("BeginScreenCamera", m.beginScreen.transform);
        m.beginScreenObjective = Add<TextMesh>("Objective", m.beginScreen.transform);
        m.d2txt = Add<TextMesh>("LevelMessage", m.beginScreen.transform);
        m.promoPanel = Make("PromoPanel", m.beginScreen.transform);
        GameObject killShot = Make("KillShot", null);
        m.killShotBullet = Make("KillShotBullet", killShot.transform, false);
        Make("Fire Burst", m.killShotBullet.transform);
        m.killshotShell = Add<MeshRenderer>("KillShotShell", m.killShotBullet.transform).gameObject;
        m.killshotParticle = Make("KillShotParticle", m.killShotBullet.transform);
        m.KillShotCamera = Add<Animation>("KillShotCamera", killShot.transform);
        m.bulletPrefab = Add<Bullet>("Bullet", prefabs);
        m.bulletPrefab.explosionPrefab = Make("Explosion", prefabs);
        // An empty array rather than null, keeping public arrays non-null.
        m.firePoints = new Transform[0];

        // The pool's templates all live under the inactive prefabs parent.
        PoolHandler pool = Add<PoolHandler>("PoolHandler", null);
        pool.bulletExplode = Make("BulletExplode", prefabs);
        pool.bulletHit = Make("BulletHit", prefabs);
        pool.shell = Make("Shell", prefabs);
        pool.fireEffects = new GameObject[4];
        for (int i = 0; i < 4; i++)
            pool.fireEffects[i] = Make("FireEffect" + i, prefabs);
        pool.bloodSplat = Add<BloodSplatScript>("BloodSplat", prefabs);

        PoolingSystem pooling = Add<PoolingSystem>("PoolingSystem", null);
        // One pooled item per gun, each an object with an AudioSource, named like the gun it
        // belongs to.
        pooling.items = new GameObject[24];
        for (int i = 0; i < 24; i++)
            pooling.items[i] = Add<AudioSource>("Gun" + (i + 1), prefabs).gameObject;

        sounds = Add<SoundManager>("SoundManager", null);
        sounds.sounds = new[] { sounds.gameObject.AddComponent<AudioSource>(), sounds.gameObject.AddComponent<AudioSource>(), sounds.gameObject.AddComponent<AudioSource>() };

        tutorial = Add<Sniper3DGameplayTutorialManager>("TutorialManager", null);
        tutorial.dragHint = Make("DragHint", tutorial.transform, false);
        tutorial.zoomButtonHint = Make("ZoomButtonHint", tutorial.transform, false);
        tutorial.zoomScopeHint = Make("ZoomScopeHint", tutorial.transform, false);
        tutorial.eliminationHint = Make("EliminationHint", tutorial.transform, false);

        // The tag lets Constants.getAudioFromContainer find this object. It then looks up the
        // child sources by the names given below.
        GameObject audio = Make("AudioContainer", null);
        audio.tag = "AudioContainer";
        Add<AudioSource>("AutoReload", audio.transform);
        Add<AudioSource>("SniperReload", audio.transform);

        checkPoint = Add<CheckPointGuns>("CheckPoint", null);
        // Switched off at once and shown only when the checkpoint command switches it back on. Its
        // five guns start hidden.
        checkPoint.gameObject.SetActive(false);
        checkPoint.Gun1 = Make("Gun1", checkPoint.transform, false);
        checkPoint.Gun2 = Make("Gun2", checkPoint.transform, false);
        checkPoint.Gun3 = Make("Gun3", checkPoint.transform, false);
        checkPoint.Gun4 = Make("Gun4", checkPoint.transform, false);
        checkPoint.Gun5 = Make("Gun5", checkPoint.transform, false);

        // The ragdoll template has three parts, each with a Rigidbody, a box and a CharacterJoint.
        // Hips sit at 0.5 with a box 1 tall, Spine at 1.15 and Neck at 1.5, both with boxes 0.3
        // tall.
        ragdoll = Make("Ragdoll", prefabs);
        foreach (string bone in Bones)
        {
            GameObject part = Make(bone, ragdoll.transform);
            part.transform.localPosition = new Vector3(0, bone == "Hips" ? 0.5f : bone == "Spine" ? 1.15f : 1.5f, 0);
            part.AddComponent<Rigidbody>();
            Box(part, 0, new Vector3(0.5f, bone == "Hips" ? 1f : 0.3f, 0.5f));
            part.AddComponent<CharacterJoint>();
        }
        // Every enemy is given these same three waypoints as its Targets.
        waypoints = new[] { Waypoint(-10, 20), Waypoint(10, 20), Waypoint(0, 35) };
    }

    /// <summary>
    /// Builds an enemy as its prefab would be and starts it through its own spawn call, toward the
    /// player or, in Point A to B, toward the exit. KIND dummy and tutorial place targets instead.
    /// </summary>
    public void Spawn(string kind, float x, float z, Vector3 exitPosition)
    {
        // Dummy and tutorial targets return early: they get no EnemyScript, are not added to
        // enemies and are not counted.
        if (kind == "dummy")
        {
            Transform dummy = Add<FiringRangeDummy>("Dummy", null).transform;
            dummy.position = new Vector3(x, 0, z);
            // The head box is centred 1.5 up. The base box is centred 0.65 up and 1.3 tall, so it
            // spans 0 to 1.3. These tags are what FiringRangeDummy.OnHit compares.
            Box(Make("DummyHead", dummy), 1.5f, new Vector3(0.4f, 0.4f, 0.4f)).tag = "DummyHead";
            Box(Make("DummyBase", dummy), 0.65f, new Vector3(0.6f, 1.3f, 0.6f)).tag = "DummyBase";
            return;
        }
        if (kind == "tutorial")
        {
            GameObject target = Box(Make("TutorialEnemy", null), 1, new Vector3(1, 2, 1));
            target.tag = "TutorialEnemy";
            target.transform.position = new Vector3(x, 0, z);
            return;
        }
        bool vehicle = kind == "copter" || kind == "tank";
        // Vehicles are built at twice the scale: boxes, head height and fire height all double.
        float size = vehicle ? 2 : 1;
        GameObject root = Make(kind, null);
        root.tag = "enemy";
        // The copter's root starts 10 units up; every other kind starts on the ground.
        root.transform.position = new Vector3(x, kind == "copter" ? 10 : 0, z);
        // The box's centre height is half its height, so its bottom rests at the root. For a tank,
        // the centre is 1.3 and the box is 2.6 tall.
        Box(root, 0.65f * size, new Vector3(0.6f, 1.3f, 0.6f) * size);
        root.AddComponent<Rigidbody>();
        EnemyScript enemy;
        switch (kind)
        {
            case "commando": enemy = root.AddComponent<EnemyCommandoScript>(); break;
            case "copter": enemy = root.AddComponent<EnemyCopterScript>(); break;
            case "tank": enemy = root.AddComponent<EnemyTankScript>(); break;
            // Four kinds share EnemySoldierScript and differ only by the flags and
            // BossBehaviour.IsBoss set below. Any unlisted kind throws ArgumentException.
            case "soldier": case "boss": case "civilian": case "cop": enemy = root.AddComponent<EnemySoldierScript>(); break;
            default: throw new ArgumentException("no such kind: " + kind);
        }
        enemy.animScript = root.AddComponent<ModelAnimatorScript>();
        root.AddComponent<Animator>();
        // NavMeshAgent and BossBehaviour go on every kind that is not a vehicle, the commando
        // included.
        if (!vehicle)
        {
            root.AddComponent<NavMeshAgent>();
            root.AddComponent<BossBehaviour>().IsBoss = kind == "boss";
        }
        GameObject head = Box(Make("head", root.transform), 0, new Vector3(0.4f, 0.4f, 0.4f) * size);
        head.transform.localPosition = new Vector3(0, 1.5f * size, 0);
        enemy.healthBar = Make("HealthBar", root.transform);
        enemy.MuzzleFlash = Make("MuzzleFlash", root.transform, false);
        enemy.firePosition = Make("FirePosition", root.transform).transform;
        enemy.firePosition.localPosition = new Vector3(0, size, 0);
        enemy.fireComponent = Make("Gun", root.transform);
        enemy.deathSound = root.AddComponent<AudioSource>();
        enemy.randomSoldierSounds = new[] { root.AddComponent<AudioSource>() };
        enemy.rotationSpeed = 2;
        enemy.walkThreshold = 1;
        enemy.runThreshold = 5;
        enemy.Targets = waypoints;
        enemy.isVehical = vehicle;
        enemy.isSoldier = !vehicle;
        enemy.isCivilian = kind == "civilian" || kind == "cop";
        enemy.IsCop = kind == "cop";
        // Only the kinds that use EnemySoldierScript fire by raycast: soldier, boss, civilian and
        // cop.
        enemy.isRayCastFire = enemy is EnemySoldierScript;
        if (vehicle)
            root.AddComponent<MeshRenderer>();

        // In Point A to B each enemy gets its own Exit object at exitPosition. In Stand and
        // Deliver, exit stays null and exitPosition is unused.
        bool pab = level.missionType == LevelData.MissionType.PointAtoB;
        Transform exit = pab ? Make("Exit", null).transform : null;
        if (pab)
            exit.position = exitPosition;
        EnemyDO data = Data(kind);
        if (enemy is EnemySoldierScript)
        {
            EnemySoldierScript soldier = (EnemySoldierScript)enemy;
            soldier.gunObject = enemy.fireComponent;
            soldier.fireSound = root.AddComponent<AudioSource>();
            soldier.stepsSound = root.AddComponent<AudioSource>();
            soldier.HeadArea = head;
            // Every soldier points at the one shared ragdoll template.
            soldier.RagdollModel = ragdoll;
            soldier.OriginalModel = Make("Model", root.transform);
            // The soldier's model gets one child per bone, placed at the ragdoll bone's local
            // position.
            foreach (string bone in Bones)
                Make(bone, soldier.OriginalModel.transform).transform.localPosition = ragdoll.transform.FindChild(bone).localPosition;
            if (pab)
                soldier.onSoldierSpawnPAB(data, exit);
            else
                soldier.onSoldierSpawnSAD(data);
        }
        else if (enemy is EnemyCommandoScript)
        {
            EnemyCommandoScript commando = (EnemyCommandoScript)enemy;
            commando.gunObject = enemy.fireComponent;
            if (pab)
                commando.onRocketSpawnPAB(data, exit);
            else
                commando.onRocketSpawnSAD(data);
        }
        else if (enemy is EnemyCopterScript)
        {
            EnemyCopterScript copter = (EnemyCopterScript)enemy;
            copter.particles = root.AddComponent<ParticleEmitter>();
            copter.crashAudio = root.AddComponent<AudioSource>();
            if (pab)
                copter.onCopterSpawnPAB(data, exit);
            else
                copter.onCopterSpawnSAD(data);
        }
        else
        {
            EnemyTankScript tank = (EnemyTankScript)enemy;
            tank.particles = root.AddComponent<ParticleEmitter>();
            tank.fireSound = root.AddComponent<AudioSource>();
            tank.tankTop = Make("Turret", root.transform);
            tank.tankTop.AddComponent<MeshRenderer>();
            tank.tankBarrel = Make("Barrel", tank.tankTop.transform);
            if (pab)
                tank.onTankSpawnPAB(data, exit);
            else
                tank.onTankSpawnSAD(data);
        }

        // The counters change after the spawn call, so that call sees the earlier counts. A copter
        // raises enemyCount[1] and the remaining targets. A soldier raises only the total in the
        // scene.
        int counted = Array.IndexOf(Counted, kind);
        if (counted >= 0)
        {
            level.enemyCount[counted]++;
            LMC.g_enemyUnitsRemaining++;
        }
        LMC.totalEnemyUnitsInScene++;
        // Added last, so the new enemy's index equals the list's count before this call.
        enemies.Add(enemy);
    }

    /// <summary>
    /// The spawn data a level gives each kind.
    /// </summary>
    private static EnemyDO Data(string kind)
    {
        // Soldier, and any kind not listed, takes the default entry with health 100. Every kind
        // has a recycle delay of 5.
        switch (kind)
        {
            case "boss": return new EnemyDO { health = 200, moveSpeed = 4, stopDistance = 20, fireRate = 1.5f, fireDamage = 8, recycleDelay = 5 };
            case "civilian": case "cop": return new EnemyDO { health = 50, moveSpeed = 2, stopDistance = 15, fireRate = 3, fireDamage = 0, recycleDelay = 5 };
            case "commando": return new EnemyDO { health = 150, moveSpeed = 3, stopDistance = 25, fireRate = 3, fireDamage = 10, recycleDelay = 5 };
            case "copter": return new EnemyDO { health = 300, moveSpeed = 10, stopDistance = 30, fireRate = 2, fireDamage = 8, recycleDelay = 5 };
            case "tank": return new EnemyDO { health = 400, moveSpeed = 3, stopDistance = 30, fireRate = 4, fireDamage = 15, recycleDelay = 5 };
            default: return new EnemyDO { health = 100, moveSpeed = 6, stopDistance = 20, fireRate = 2, fireDamage = 5, recycleDelay = 5 };
        }
    }

    /// <summary>
    /// The enemy's current health, which EnemyScript keeps in its spawn data.
    /// </summary>
    public static float Health(EnemyScript enemy)
    {
        // Reads EnemyScript's non-public instance field myData by reflection and returns its
        // health.
        return ((EnemyDO)typeof(EnemyScript).GetField("myData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(enemy)).health;
    }

    private Transform Waypoint(float x, float z)
    {
        Transform waypoint = Make("Waypoint", null).transform;
        waypoint.position = new Vector3(x, 0, z);
        return waypoint;
    }

    private static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // The parent is set before the local position, so zero places the object at its parent's
        // origin, or at the world origin when there is no parent.
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Always makes the holder active, unlike Make, whose flag can leave an object hidden.
    /// </summary>
    private static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// A box collider of the given size whose centre stands at the given height.
    /// </summary>
    private static GameObject Box(GameObject gameObject, float height, Vector3 size)
    {
        // Returns the object it was given, so calls can be chained, as Spawn does when tagging.
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.center = new Vector3(0, height, 0);
        box.size = size;
        return gameObject;
    }
}
