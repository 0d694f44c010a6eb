/*
 * Drives a first-person sniper view: drag gestures turn the camera or the scope zoom slider, and a
 * fire button or the Space key fires hitscan shots along the camera's forward ray. Start reads the
 * selected weapon's stats through updateGun, which also sets the zoom range, magazine size,
 * damage, sway and active gun model. Update runs the zoom field-of-view lerp and the scope sway
 * tween, and keeps calling OnTap while the button is held. OnTap spends ammo, applies damage to
 * what the ray hits, starts a reload when the magazine is empty, and hands the last kill to the
 * slow-motion killShot cinematic. The canFire, loading, isZoomed and SloMoScale fields tie these
 * coroutines together, and SloMoScale divides wait times so delays stay the same in real time
 * during slow motion.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
	/// <summary>
	/// Used as the delay in disableBloodSplat and in killShot; setGunsFiringRate also assigns it to
	/// FIRE_RATE.
	/// </summary>
	private const float BLOODSPLAT_DISABLE_TIME = 0.2f;

	public enum RotationAxes {MouseXAndY = 0,MouseX = 1,MouseY = 2}
	/// <summary>
	/// OnDrag only reacts in MouseXAndY mode; the other two values make drags do nothing.
	/// </summary>
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	/// <summary>
	/// Pitch limits in degrees; OnDrag clamps rotationY into this range before it is applied as the
	/// negated X Euler angle.
	/// </summary>
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	public float smoothing = 3F;
	bool isTouchOver = true;
	bool SwitchMuzzle = true;
	public float minFOV = 10f;
	public float maxFOV = 45f;
	Vector2 pos = new Vector2(20, 40);
	Vector2 size = new Vector2(96, 96);
	float b2width = 80;
	float b2height = 40;
	/// <summary>
	/// Position inside the zoom range: Update aims the FOV at (maxFOV - minFOV) * zoomLevel +
	/// minFOV, so 0 gives the narrowest (most zoomed) view and 1 gives maxFOV.
	/// </summary>
	[Range(0f,1f)]
	public float zoomLevel = 0.1f;
	public float defaultFOV = 60f;
	public float noZoomSensitivity = 1.5f;
	public float zoomSensitivity = 0.3f;
	/// <summary>
	/// Set to noZoomSensitivity when unscoped and to zoomSensitivity once OnScopeViewActive
	/// finishes; OnDrag multiplies drag deltas by it.
	/// </summary>
	private float currentSensitivity;
	/// <summary>
	/// Stability narrows the horizontal random range in ShakeZoom from both ends: e.g. with 0.5 and
	/// offsets 0..5 the range becomes 0.5..4.5.
	/// </summary>
	[Range(0f,1f)]
	public float Stability = 0.5f;
	/// <summary>
	/// Upper bound of scope sway; unless overrideStability is set, updateGun recomputes it as 5 *
	/// (1 - stability / 100).
	/// </summary>
	public float maxStabilityOffset = 5f;
	public Animator _SniperAnimator;
	Vector3 GunPosition = new Vector3(0, 0, -0.96f);
	private float rotationY = 0.0f;
	
	public Bullet bulletPrefab;
	bool isDown;
	
	float rateOfFire = 1;
	/*TOUCH REQUIREMENTS */
	
	float Speed = 1f;
	/// <summary>
	/// Cleared by OnTap when a shot fires and set again by enableFireWRTRateOfFire after rateOfFire
	/// seconds, so holding the button fires at that rate.
	/// </summary>
	public bool canFire;
	
	bool HitYes;
	public GameObject Player;
	public Canon Gun;
	
	float FIRE_RATE = 0;
	int mGrenadeLauncherReLoadingTime = 0, mGrenadeLauncherTotalDelay;
	
	FingerGestures.SwipeDirection direction;
	float rotationX = 0f;
	float tempX;
	float tempY;
	
	Animator Left;
	Animator Right;
	public GameObject[] GunsSection;
	public Animator[] GunsAnimators;
	
	bool waiting = true;
	private RaycastHit hit;
	private RaycastHit hit1;
	private RaycastHit hit2;
	private RaycastHit hit3;
	private RaycastHit hit4;
	public Transform bulletCastPoint;					// RIFLE
	public Transform bulletCastPointLeft;				// GRENADE LAUNCHER
	public Transform bulletCastPointRight;				// PISTOL
	public Transform bulletCastPointUp;					// R.P.G
	public Transform bulletCastPointDown;				// ASSULT RIFLE
	
	private float mBulletDamage;
	public GameObject Gun1MuzzleLeft;
	public GameObject Gun1MuzzleRight;
	public GameObject Gun2MuzzleLeft;
	public GameObject Gun2MuzzleRight;
	public GameObject Gun3MuzzleLeft;
	public GameObject Gun3MuzzleRight;
	public GameObject Gun4MuzzleLeft;
	public GameObject Gun4MuzzleRight;
	public GameObject Gun5MuzzleLeft;
	public GameObject Gun5MuzzleRight;
	
	// =======================
	public GameObject BloodSplat;
	public DragRecognizer drag;
	/// <summary>
	/// One-based weapon number (GunSelected + 1), used for the pooled sound name and the rate
	/// lookups.
	/// </summary>
	int CurrentGun = 0;
	Vector3 MuzzleScale;
	Vector3 MuzzleScale1;
	Vector3 MuzzleScale2;
	Vector3 MuzzleScale3;
	Vector3 MuzzleScale4;
	Vector3 MuzzleScale5;
	public bool isEnabled = true;
	/// <summary>
	/// Zero-based index into GunsSection, GunsAnimators, MuzzleFlash, fireEffectTransform and the
	/// PreferenceManager getters.
	/// </summary>
	int GunSelected = 0;
	public bool isMovementDisabled = false;
	public bool isZoomSlider = false;
	// AUDIO
	public AudioSource[] gunSounds;
	AudioSource cg1Sound;
	AudioSource cg2Sound;
	public AudioSource shellSound;
	HudScript hud;
	/// <summary>
	/// Magazine size; OnTap compares it against the shared Constants.Bullet_Fired counter, and the
	/// HUD shows it minus that counter.
	/// </summary>
	float AirGunCapacity = 0;
	float AirGunReloadtime = 10;
	public Texture2D emptyProgressBar;
	public Texture2D fullProgressBar;
	/// <summary>
	/// Shared between drawNow, which counts the bullet icons it shows, and reloadBullets, which
	/// resets it to 0 when the reload ends.
	/// </summary>
	int Count = 0;
	float progress = 0;
	/// <summary>
	/// True while reloadBullets waits; it stops OnTap from starting a second reload and stops
	/// special-gun animations from being halted mid-reload.
	/// </summary>
	bool loading = false;
	public GameObject[] bullets;
	public LevelSwitchHandler LevelSwitcher;
	public GameObject Guns;
	public Texture FrontBlue;
	public Texture SideBlue;
	public Texture FrontGreen;
	public Texture SideGreen;
	public Texture FrontRed;
	public Texture SideRed;
	public Texture FrontViolet;
	public Texture SideViolet;
	public Texture FrontFire;
	public Texture SideFire;
	public GameObject MuzzleFront;
	public GameObject MuzzleSide;
	public GameObject MuzzleSide2;
	bool isPressed = false;
	public tk2dSprite[] FireButton;
	public GameObject reloadText;
	Rect box2;
	GameObject[] gos;
	AudioSource emptyGunSound;
	public Transform[] firePoints;
	int firePtIndex = 0;
	int fireMaterialId;

	public bool isZoomed = true;

	public float minStabilityOffset = 0f;
	public bool overrideStability=false;
	public GameObject CameraParent;
	private bool isTweening = false;
	public ScopeZoomScript scopeSlider;

	public DragonsSceneBehaviour dragonsController;
	// Begin Screen UI Objects
	public GameObject beginScreen;
	public GameObject beginScreenCamera;
	public TextMesh beginScreenObjective;

	public AnimateTweenUsingPositionArray Fire1;
	public AnimateTweenUsingPositionArray Fire2;
	public AnimateTweenUsingPositionArray ZoomButton;
	public TextMesh gunCapacity;
	public TextMesh gunBullets;

	public SpecialGunAnimScript[] SGAnimation;
	public TextMesh d2txt;

	int totalEnemyCount;
	// Sand Shell Transform
	public Transform shellTransform;
	public GameObject[] MuzzleFlash;
	GameObject currentMuzzle;
	public GameObject[] fireEffectTransform;

	/// <summary>
	/// Raised by onDown on each press, even with an empty magazine; the empty delegate means
	/// raising it needs no null check.
	/// </summary>
	public static event System.Action PlayerFire = delegate {};

	public GameObject killshotShell;
	public GameObject killshotParticle;
	public GameObject promoPanel;

	public bool MovementTutorialOverride = false;

	public Animation KillShotCamera;
	string[] KillShotAnimations = new string[] {"KillshotCamera","KillshotCamera 1","KillshotCamera 2"};
	
	/// <summary>
	/// 1 in normal play and 10 during slow motion (timeScale 0.1); delays are divided by it and
	/// per-frame motion is multiplied by it, so they match real time in both modes.
	/// </summary>
	float SloMoScale = 1f;
	float SloMoTime = 10f;
	float SloMoRefillTime = 10f;

	Vector3 orignalPosBeforeAnim;
	/// <summary>
	/// Set only by a Space press, so a Space release calls onUp only after a matching onDown.
	/// </summary>
	bool fDown;
	bool found;
	/// <summary>
	/// Set when a reload forces the scope closed; reloadBullets reopens the scope through
	/// ToggleZoom once the reload ends.
	/// </summary>
	bool ZoomBack;
	/// <summary>
	/// Fades the camera in, plays the draw pose, and takes the starting yaw and pitch from the
	/// current Euler angles, with pitch negated to match how OnDrag writes it back. It then fills
	/// the begin-screen text, creates the bullet and explosion pools before any shot, hides the
	/// first five bullet icons (so bullets needs at least five entries), and loads the selected gun
	/// with updateGun before writing the ammo counters.
	/// </summary>
	void Start () 
	{		
		this.GetComponent<CameraFade>().Fade();		
		Constants.SNIPER_3D_GAMEPLAY_TUTORIAL = Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial();
		_SniperAnimator.SetTrigger("DrawGunPose");
		rotationX = transform.localEulerAngles.y;
		rotationY = -transform.localEulerAngles.x;
		TargetX = rotationX;
		TargetY = rotationY;

		if(LMC.currentLevelData != null)
		{
			totalEnemyCount = Methods.calculateSum(LMC.currentLevelData.enemyCount);
			beginScreenObjective.text = LMC.calculateKp(LMC.currentLevelData) + "";
			d2txt.text = Constants.ResolveTextSize(Constants.Level_Message, 32);
		}
		
		GunPosition = Guns.transform.localPosition;
		box2 = new Rect(Screen.width/2 - b2width/2,Screen.height/2 - b2height/2, b2width, b2height);
		Debug.Log("Gun Selected : " + PreferenceManager.getSelectedGun());
		hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
		StartCoroutine(WarnCivilianAim());
		bulletPrefab.CreatePool();
		bulletPrefab.explosionPrefab.CreatePool();
		setGunsFiringRate();
		if ( rigidbody )
			rigidbody.freezeRotation = true;
		Left = GunsAnimators[0];
		AirGunCapacity = PreferenceManager.getAirGunCapacity(CurrentGun);
		for(int i=0;i<5;i++)
		{
			bullets[i].SetActive(false);
		}
		currentSensitivity = noZoomSensitivity;
		updateGun();
		gunCapacity.text = "/" + AirGunCapacity.ToString();
		gunBullets.text = AirGunCapacity.ToString();
		orignalPosBeforeAnim = Guns.transform.localPosition;
	}

	void spawnFireEffect() {
	}



	/// <summary>
	/// Example: a stored zoom of 4 gives minFOV = 40 / 4 = 10 and maxFOV = 40, so the zoomLevel
	/// lerp in Update spans 10 to 40 degrees.
	/// </summary>
	void CalculateZoomMin(int gunId) {
		float widestFOV = 40f;
		float zoom = PreferenceManager.getAirGunZoom(gunId);
		float computedZoom = widestFOV * (1f / zoom);
		minFOV = computedZoom;
		maxFOV = widestFOV;
	}
	
	/// <summary>
	/// When a discounted, still-locked promo weapon should be shown and has not been played, that
	/// weapon is forced and the promo panel is opened; otherwise the saved selection is used. Both
	/// ids are one-based, hence the -1.
	/// </summary>
	private void updateGun()
	{
		if(Constants.discountedWeaponInfo != null && Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo && !Constants.getIsGunUnLocked((int)Constants.discountedWeaponInfo.id))
		{
			GunSelected = (int)Constants.discountedWeaponInfo.id -1;
			promoPanel.SetActive(true);
			Constants.DoubleFoldBegin = true;
			FindObjectOfType<HudScript>().ShowMissionDetailDialog(false);
		}else
		{
			GunSelected = PreferenceManager.getSelectedGun() - 1;
			promoPanel.SetActive(false);
		}
		CurrentGun = GunSelected + 1;
		// The pooled firing sound is fetched a second later by loadGunSound, using CurrentGun as
		// set above.
		Invoke("loadGunSound",1f);
		AirGunCapacity = PreferenceManager.getAirGunCapacity(GunSelected);
		AirGunReloadtime = 2f;
		fireMaterialId = GunSelected + 1;
		mBulletDamage = PreferenceManager.getAirGunDamage(GunSelected);
		if( !overrideStability )
			maxStabilityOffset = 5 * (1f - PreferenceManager.getAirGunStability(GunSelected)/100);
		CalculateZoomMin(GunSelected);
		rateOfFire = PreferenceManager.getAirGunRateOfFire(GunSelected);
		// Activates only the selected model among 24 sections, so GunsSection and GunsAnimators
		// need 24 entries. Special guns animate through SGAnimation instead, so Left keeps its
		// previous animator for them.
		for(int i=0;i<24;i++)
		{
			if(i == GunSelected)
			{
				GunsSection[i].SetActive(true);
				if(!isSpecialGun(i))
				{
					Left = GunsAnimators[i];					
				}
			}
			else
			{
				GunsSection[i].SetActive(false);
			}
		}
		if(MuzzleFlash[GunSelected] != null)
			currentMuzzle = MuzzleFlash[GunSelected];
		setGunsFiringRate();
	}

	/// <summary>
	/// Shows the muzzle flash for 0.05 seconds of scaled time each time OnTap fires.
	/// </summary>
	IEnumerator animateMuzzle()
	{
		currentMuzzle.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		currentMuzzle.SetActive(false);
	}
	
	public void updateGunAndRate()
	{
		updateGun();
	}
	/// <summary>
	/// Subscribes the drag handler only while the component is enabled; OnDisable removes it so the
	/// recognizer holds no handler for a disabled component.
	/// </summary>
	void OnEnable() {
		canFire = true;
		drag.OnGesture += OnDrag;
	}
	void OnDisable() {
		drag.OnGesture -= OnDrag;
	}
	
	/// <summary>
	/// Tweens CameraParent's local rotation toward a random offset over 5 seconds using estimated
	/// real time. ShakeDone clears isTweening so Update starts the next sway while the scope stays
	/// open.
	/// </summary>
	private void ShakeZoom()
	{
		isTweening = true;
		LeanTween.rotateLocal(CameraParent,new Vector2(Mathf.Sin(Time.time * 0.5f) * UnityEngine.Random.Range(minStabilityOffset+Stability,maxStabilityOffset-Stability),Mathf.Sin(Time.time * 0.5f) * UnityEngine.Random.Range(minStabilityOffset,maxStabilityOffset)),5f).setOnComplete(ShakeDone).setEase(LeanTweenType.easeInOutCubic).setUseEstimatedTime(true);
	}

	void ShakeDone()
	{
		isTweening = false;
	}
	
	void Update () 
	{
		// The Space key mirrors the on-screen fire button by calling the same onDown and onUp
		// handlers.
		if(Input.GetKeyDown(KeyCode.Space))
		{
			onDown();
			fDown = true;
		}
		if(fDown)
			if(Input.GetKeyUp(KeyCode.Space))
			{
				onUp();
			fDown = false;
			}

		if(isZoomed)
		{
			// Eases the FOV toward the zoom target each frame; the SloMoScale factor keeps the
			// easing speed the same in real time during slow motion.
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView,((maxFOV - minFOV) * zoomLevel) + minFOV, Time.deltaTime * SloMoScale * 2);
		}
		
		// Starts a new sway tween whenever zoomed with none running, and cancels any running tween
		// as soon as the scope closes.
		if( isZoomed && !isTweening )
		{
			ShakeZoom();
		}else if( !isZoomed && isTweening )
		{
			LeanTween.cancel(CameraParent);
			isTweening = false;
		}

		// While the button is held, OnTap runs every frame; canFire inside it limits the actual
		// shots to the weapon's rate.
		if(isPressed)
		{
			if(Methods.isPaused())
				return;
			if(isMovementDisabled)
				return;
			OnTap();
		}
		if(Input.GetMouseButtonUp(0))
		{
		}
	}

	/// <summary>
	/// Waits are divided by SloMoScale: in slow motion 0.1 / 10 = 0.01 scaled seconds at timeScale
	/// 0.1 is still 0.1 real seconds. After the delays it hides the arm model, moves the guns 40
	/// units down, switches to zoom sensitivity and swaps the aim reticle for the scope overlay.
	/// </summary>
	IEnumerator OnScopeViewActive()
	{
		yield return new WaitForSeconds(0.1f / SloMoScale);
		isZoomed = true;
		yield return new WaitForSeconds(0.3f / SloMoScale);
		Guns.transform.localPosition = new Vector3(0,-40f,-0.96f);
		SkinnedMeshRenderer model = _SniperAnimator.GetComponentInChildren<SkinnedMeshRenderer>();
		model.enabled = false;
		Vector3 pos = orignalPosBeforeAnim;
		pos.y = -40;
		Guns.transform.localPosition = pos;
		currentSensitivity = zoomSensitivity;
		Constants.ZoomPressed = true;
		hud.aim.SetActive(false);
		hud.zoomScope.SetActive(true);
	}

	/// <summary>
	/// Closing the scope restores everything OnScopeViewActive changed plus the default FOV; the
	/// Aim pose is only cleared while enemies remain, so after the final kill the pose is left
	/// alone. Opening sets the Aim pose and defers the rest to ToggleZoomOld.
	/// </summary>
	private void ToggleZoom() {
		if(isZoomed) {
			if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
			{
				FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceElimination();
			}
			SkinnedMeshRenderer model = _SniperAnimator.GetComponentInChildren<SkinnedMeshRenderer>();
			model.enabled = true;
			Guns.transform.localPosition = orignalPosBeforeAnim;
			currentSensitivity = noZoomSensitivity;
			isZoomed = false;
			camera.fieldOfView = defaultFOV;
			hud.aim.SetActive(true);
			hud.zoomScope.SetActive(false);
			if(LMC.g_enemyUnitsRemaining > 0)
			{
				_SniperAnimator.SetBool("Aim",false);
			}
		}else{
			_SniperAnimator.SetBool("Aim",true);
			ToggleZoomOld();	
		}		
		
	}

	/// <summary>
	/// Only the unzoomed branch does work: it forces the tutorial's zoom step if the tutorial is
	/// unfinished and starts OnScopeViewActive by name.
	/// </summary>
	private void ToggleZoomOld()
	{
		if(isZoomed) {
		}else{
			if(!Constants.SNIPER_3D_GAMEPLAY_TUTORIAL)
			FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomScope();
			StartCoroutine("OnScopeViewActive");	
		}	
		
	}

    public void SlowThenStopGuns()
    {
        cg1Sound.Stop();
        cg2Sound.Play();
    }

	/// <summary>
	/// Swaps both fire button sprites to the pressed frame and marks the button held; the fire
	/// animation plays only when unscoped, and scoped recoil only when more than one enemy remains.
	/// </summary>
	public void onDown()
	{
		// SetSprites FALSE on Mouse Pressed
		FireButton[0].SetSprite(17);
		FireButton[1].SetSprite(17);
		isPressed = true;
		PlayerFire();
		if(!isZoomed)
		{
			_SniperAnimator.SetTrigger("Fire");
		}else if(LMC.g_enemyUnitsRemaining > 1)
		{
			hud.RecoilScope();
		}

		if(!canFire)
		{
			return;
		}
	}

	/// <summary>
	/// Releasing ends the held state used by Update; special guns get their stop animation unless a
	/// reload is running, others switch the animator back to FireUP.
	/// </summary>
	public void onUp()
	{
		if(isSpecialGun(GunSelected))
		{
			if(!loading)
			{
				specialGunAnimationStop(GunSelected);
			}
		}else
		{
			Left.SetBool("FireUP",true);
			Left.SetBool("FireDown",false);
			
		}
		// SetSprites True on Mouse Released
		FireButton[0].SetSprite(18);
		FireButton[1].SetSprite(18);
		isTouchOver = true;
		isPressed = false;
	}

	/// <summary>
	/// Maps special gun ids to SGAnimation slots: 8–11 become 0–3 and 20–23 become 4–7, e.g. id 21
	/// gives slot 5. Any other id falls back to slot 0.
	/// </summary>
	void specialGunAnimationPlay(int id)
	{
		int index = 0;
		switch(id)
		{
			case 8:index = 0;break;
			case 9:index = 1;break;
			case 10:index = 2;break;
			case 11:index = 3;break;
			case 20:index = 4;break;
			case 21:index = 5;break;
			case 22:index = 6;break;
			case 23:index = 7;break;
		}
		SGAnimation[index].playAnim(SpecialGunAnimScript.GunState.Fire);
	}

	/// <summary>
	/// Same id-to-slot mapping as specialGunAnimationPlay, playing the stop state.
	/// </summary>
	void specialGunAnimationStop(int id)
	{
		int index = 0;
		switch(id)
		{
			case 8:index = 0;break;
			case 9:index = 1;break;
			case 10:index = 2;break;
			case 11:index = 3;break;
			case 20:index = 4;break;
			case 21:index = 5;break;
			case 22:index = 6;break;
			case 23:index = 7;break;
		}
		SGAnimation[index].playAnim(SpecialGunAnimScript.GunState.Stop);
	}

	/// <summary>
	/// Same id-to-slot mapping as specialGunAnimationPlay, playing the reload state.
	/// </summary>
	void specialGunAnimationReload(int id)
	{
		int index = 0;
		switch(id)
		{
			case 8:index = 0;break;
			case 9:index = 1;break;
			case 10:index = 2;break;
			case 11:index = 3;break;
			case 20:index = 4;break;
			case 21:index = 5;break;
			case 22:index = 6;break;
			case 23:index = 7;break;
		}
		SGAnimation[index].playAnim(SpecialGunAnimScript.GunState.Reload);
	}

	/// <summary>
	/// Looks up the rate stat by the one-based CurrentGun; for ids outside 1–4 getAirgunRate
	/// returns -1.
	/// </summary>
	void setGunsFiringRate()
	{
		float airGunRate = getAirgunRate(CurrentGun);
		if(airGunRate < 90)
		{
			FIRE_RATE = 1f - (float)(airGunRate * 0.01);
		}else
		{
			FIRE_RATE = 0.1f;
		}
		FIRE_RATE = BLOODSPLAT_DISABLE_TIME;
	}
	
	/// <summary>
	/// Splits the delay into two halves: the first ends the fire animation and the second
	/// re-enables firing. Example: rof 1 in normal play gives 0.5 s + 0.5 s; in slow motion each
	/// half is 0.05 scaled seconds, which is still 0.5 real seconds.
	/// </summary>
	IEnumerator enableFireWRTRateOfFire(float rof)
	{
		yield return new WaitForSeconds(rof/(2*SloMoScale));
		if(isSpecialGun(GunSelected))
		{
			if(!loading)
			{
				specialGunAnimationStop(GunSelected);
			}
		}else
		{
			Left.SetBool("FireUP",true);
			Left.SetBool("FireDown",false);
		}
		yield return new WaitForSeconds(rof/(2*SloMoScale));
		canFire = true; 
	}

	/// <summary>
	/// Hides all five bullet icons, then after 0.1 s shows one per AirGunReloadtime / 5. With the
	/// 2-second reload time set in updateGun, a new icon appears every 0.4 s.
	/// </summary>
	IEnumerator drawNow()
	{
		int drawn = 0;
		while(drawn < 5)
		{
			bullets[drawn++].gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(0.1f);
		while(Count < 5)
		{
			bullets[Count++].gameObject.SetActive(true);
			if(Count == 5)
			{
				yield return true;
			}
			yield return new WaitForSeconds(AirGunReloadtime/5);
		}
	}
	
	/// <summary>
	/// Blinks the reload text every 0.2 s for as long as the coroutine runs.
	/// </summary>
	IEnumerator reloadEffectRoutine()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.2f);
			reloadText.SetActive(!reloadText.activeSelf);
		} 
	}
	
	/// <summary>
	/// Plays the reload sound and animation, then blocks reloading for AirGunReloadtime before
	/// zeroing the shared shot counter and resetting the ammo display to a full magazine.
	/// </summary>
	IEnumerator reloadBullets()
	{
		Methods.playSound(shellSound);
		_SniperAnimator.SetTrigger("Reload");
		loading = true;
		yield return new WaitForSeconds(AirGunReloadtime);
		Constants.Bullet_Fired = 0;
		loading = false;
		Count = 0;
		if(ZoomBack)
		{
			ZoomBack = false;
			ToggleZoom();	
		}
		reloadText.SetActive(false);
		
		gunCapacity.text = "/" + AirGunCapacity.ToString();
		gunBullets.text = AirGunCapacity.ToString();
	}
	

	/// <summary>
	/// Picks the reload sound by zero-based gun index: 0–3 and 12–15 play the sniper reload after a
	/// 1-second delay, 4–7 and 16–19 play the automatic reload, and 8–11 and 20–23 play the sniper
	/// reload at once. Other indices play nothing.
	/// </summary>
	private void playReloadSound()
	{
		if( (GunSelected >= 0 && GunSelected <= 3) || (GunSelected >= 12 && GunSelected <= 15))
		{
			StartCoroutine("PlayDelayedReloadSound");
		}else if( (GunSelected >= 4 && GunSelected <= 7) || (GunSelected >= 16 && GunSelected <= 19))
		{
			Methods.playSound(Constants.getAudioFromContainer("AutoReload"));
		}else if( (GunSelected >= 8 && GunSelected <= 11) || ((GunSelected >= 20 && GunSelected <= 23)))
		{
			Methods.playSound(Constants.getAudioFromContainer("SniperReload"));			
		}
	}

	/// <summary>
	/// If the gameplay tutorial is unfinished, TutorialAim runs instead and this loop never starts.
	/// Otherwise it casts the fire ray every 0.1 s and shows the civilian warning only when a head
	/// or enemy collider belonging to a civilian is under the crosshair.
	/// </summary>
	IEnumerator WarnCivilianAim()
	{
		bool Break = false;
		if(!Constants.SNIPER_3D_GAMEPLAY_TUTORIAL)
		{
			StartCoroutine(TutorialAim());
			Break = true;
		}
		while(!Break)
		{	
			if(Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
			{
				if(hit.collider.gameObject.name.Equals("Head") || hit.transform.tag.Equals("enemy")) // Shooting at head
				{
					EnemyScript enemy=hit.transform.GetComponent<EnemyScript>();
					if(enemy && enemy.isCivilian)
					{
						hud.ShowCivilianWarning(true);
					}else{
						hud.ShowCivilianWarning(false);
					}
				}else{
					hud.ShowCivilianWarning(false);
				}
			}
			else{
				hud.ShowCivilianWarning(false);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Uses RaycastAll so a tutorial target behind other colliders still counts; the first
	/// TutorialEnemy hit forces the zoom-button step and ends the loop.
	/// </summary>
	IEnumerator TutorialAim()
	{
		bool Break = false;
		while(!Break)
		{
			RaycastHit[] hits = Physics.RaycastAll(bulletCastPoint.position, transform.forward);
			foreach(RaycastHit hit in hits)
			{
				if(hit.collider.tag.Equals("TutorialEnemy"))
				{
					FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
					Break = true;
					break;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	private IEnumerator PlayDelayedReloadSound()
	{
		yield return new WaitForSeconds(1);
		Methods.playSound(Constants.getAudioFromContainer("SniperReload"));
		
	}

	/// <summary>
	/// Fires while shots remain in the magazine. Example: capacity 5 with Constants.Bullet_Fired at
	/// 5 takes the reload branch instead.
	/// </summary>
	public void OnTap()
	{
		// Only the shot branch is limited by canFire; the reload branch runs on every call while
		// the magazine is empty, and loading keeps it from restarting.
		if(AirGunCapacity > Constants.Bullet_Fired)
		{
			if(canFire)
			{
				isDown = true;
				canFire = false;
				if(isSpecialGun(GunSelected))
				{
					if(!loading)
					{
						specialGunAnimationPlay(GunSelected);
					}
				}else
				{
					if(Left.GetBool("FireUP"))
					{
						Left.SetBool("FireUP",false);
					}
					Left.SetBool("FireDown",true);
					PoolHandler.Instance.spawnShell(shellTransform.position);
				}
				// Starts the cooldown before the shot counter changes, so the remaining count
				// shown below already includes this shot.
				StartCoroutine(enableFireWRTRateOfFire(rateOfFire));
				Constants.Bullet_Fired++;
				if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
				{
					FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
				}
				if(currentMuzzle!=null)
				StartCoroutine(animateMuzzle());
				
				if(fireEffectTransform[GunSelected] != null)
				PoolHandler.Instance.spawnFireEffect(fireEffectTransform[GunSelected].transform.position,fireEffectTransform[GunSelected].transform.eulerAngles,GunSelected%4);
				
				Methods.playPoolSound(currentGunSound);
				
				SoundManager.GetInstance().StopSound(SoundManager.Sound.MENU_BG);
				SoundManager.GetInstance().Play(SoundManager.Sound.BG_MUSIC2);
				gunBullets.text = (AirGunCapacity - Constants.Bullet_Fired).ToString();
				// Hitscan along the camera's forward ray from the rifle cast point. A "Head"
				// collider takes double damage, and only a kill on a non-civilian, non-vehicle
				// soldier leads to PlayKillShot.
				if(Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
				{
					if(hit.collider.gameObject.name.Equals("Head")) // Shooting at head
					{
						Constants.HeadShots++;
						hud.ShowHeadShot();
						EnemyScript enemy=hit.transform.GetComponent<EnemyScript>();
						if(enemy.isCivilian)
						{
							Constants.IsKilledByPlayer = true;
						}
						
						if(enemy.setDamage(mBulletDamage*2,bulletCastPoint.position))
						{
							if(enemy.isSoldier && !enemy.isCivilian && !enemy.isVehical)
							{
								if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
								{
									FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
								}
								PlayKillShot(hit,enemy);
							}
						}else{
							if(!enemy.isVehical)
								animateBloodSplat(hit.point,enemy.isSoldier);
						}
					}
					// Firing-range dummies report which part was hit through the tag, which the
					// dummy's parent receives.
					if(hit.transform.tag.Equals("DummyHead") || hit.transform.tag.Equals("DummyBase"))
					{
						Debug.Log(hit.transform.tag);
						hit.transform.parent.GetComponent<FiringRangeDummy>().OnHit(hit.transform.tag);
					}
					else if(hit.transform.tag.Equals("enemy")) // Not shooting at head
					{
						EnemyScript enemy=hit.transform.GetComponent<EnemyScript>();
						if(enemy.isCivilian)
						{
							Constants.IsKilledByPlayer = true;
						}
						if(enemy.setDamage(mBulletDamage,bulletCastPoint.position))
						{
							if(enemy.isSoldier && !enemy.isCivilian && !enemy.isVehical)
							{
								PlayKillShot(hit,enemy);
								if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
								{
									FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
								}
							}else if(enemy.isVehical)
							{
								// A destroyed vehicle gets an explosion placed 5 units below the
								// hit point.
								Instantiate(PoolHandler.Instance.bulletExplode,hit.point - Vector3.up * 5,PoolHandler.Instance.bulletExplode.transform.rotation);
							}
						}else{
							if(!enemy.isVehical)
								animateBloodSplat(hit.point,enemy.isSoldier);
							else if(enemy.isVehical) {
								Instantiate(PoolHandler.Instance.bulletHit,hit.point,Quaternion.identity);
							}
						}
					}
				}
			}
		}else{
				if(!loading)
				{
					StartCoroutine(drawNow());
					StartCoroutine("reloadBullets");
					playReloadSound();
					if(isZoomed)
					{
						ToggleZoom();
						ZoomBack = true;
					}
					if(isSpecialGun(GunSelected))
					{
						specialGunAnimationReload(GunSelected);
					}
				}
		}
	}

    /// <summary>
    /// Re-enables the gun models' root object.
    /// </summary>
    public void showGuns()
	{
		Guns.SetActive(true);
	}

	/// <summary>
	/// Only soldiers get a pooled blood splat; other targets show nothing here.
	/// </summary>
	private void animateBloodSplat(Vector3 pos, bool isSoldier)
	{
		if(isSoldier){
			PoolHandler.Instance.showSplat(pos);
		}
	}

	/// <summary>
	/// Turns the BloodSplat object off after BLOODSPLAT_DISABLE_TIME of scaled time.
	/// </summary>
	IEnumerator disableBloodSplat()
	{
		yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
		BloodSplat.SetActive(false);
	}
	IEnumerator StopBarrel()
	{
		yield return new WaitForSeconds(0.5f);
	}
	
	IEnumerator SlowBarrel()
	{
		yield return new WaitForSeconds(0.2f);
		
	}

	/// <summary>
	/// Start sets TargetX and TargetY to the initial rotation.
	/// </summary>
	float TargetX;
	float TargetY;
	float LastX;
	float LastY;

	/// <summary>
	/// Ignored while paused or while movement is disabled, as in Update. When the zoom slider is
	/// inactive, the drag turns the camera; otherwise the vertical drag rotates the scope slider
	/// instead.
	/// </summary>
	void OnDrag(DragGesture gesture) {
		if(Methods.isPaused())
			return;
		if(isMovementDisabled)
			return;
		isTouchOver = false;
		if(axes == RotationAxes.MouseXAndY)
		{	
			if(!isZoomSlider)
			{
				if(MovementTutorialOverride)
					return;
				// Example: a 100-pixel drag over a 0.016 s frame at sensitivity 1.5 and Speed 1
				// turns 100 * 0.016 * 1.5 = 2.4 degrees; SloMoScale cancels the shorter deltaTime
				// during slow motion.
				tempX = gesture.DeltaMove.x * (Time.deltaTime * SloMoScale * currentSensitivity) * Speed;
				tempY = gesture.DeltaMove.y * (Time.deltaTime * SloMoScale * currentSensitivity) * Speed;
				rotationX += tempX;
				rotationY += tempY;
				rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
				// Pitch is negated because a positive X Euler angle tilts the camera down; yaw is
				// not clamped.
				Vector3 angleToRotateTo = new Vector3(-rotationY, rotationX, 0);
				transform.localEulerAngles = angleToRotateTo;
			}
			else{
				// Adds the drag to the slider's Z rotation, clamps it between the slider's limits,
				// then lets the slider recompute the zoom level.
				tempY = gesture.DeltaMove.y * (Time.deltaTime * SloMoScale * scopeSlider.rotTol);
				float recordedRotation = scopeSlider.transform.localRotation.eulerAngles.z + tempY;
				recordedRotation = Mathf.Clamp(recordedRotation,scopeSlider.lowZRot,scopeSlider.topZRot);
				scopeSlider.transform.localRotation=Quaternion.Euler(0,0,recordedRotation);
				scopeSlider.UpdateZoomLevel();
			}
		}
	}
	
	public void disableFireControl()
	{
		canFire = false;
	}
	
	public void enableFireControl()
	{
		canFire = true;
	}
	
	/// <summary>
	/// Only ids 1 to 4 have a stored rate; any other id returns -1.
	/// </summary>
	public int getAirgunRate(int id)
	{
		if(id == 1)
		{
			return PreferenceManager.getAirGunRate1();
		}else if(id == 2)
		{
			return PreferenceManager.getAirGunRate2();
		}else if(id == 3)
		{
			return PreferenceManager.getAirGunRate3();
		}else if(id == 4)
		{
			return PreferenceManager.getAirGunRate4();
		}
		return -1;
	}
	
	/// <summary>
	/// Zeroes the stored yaw and pitch; the camera keeps its current angles until the next drag
	/// writes these values back.
	/// </summary>
	public void resetRotations()
	{
		rotationX = rotationY = 0;
	}
	
	
	/// <summary>
	/// Takes the one-based gun number; the sounds are stored in pairs, so gun 3 uses gunSounds[4]
	/// and gunSounds[5].
	/// </summary>
	public void setSound(int selectedGun)
	{
		selectedGun--;
		cg1Sound = gunSounds[selectedGun*2];
		cg2Sound = gunSounds[selectedGun*2+1];
	}
	
	/// <summary>
	/// With no enemy units left, this kill becomes the cinematic: the scope closes, every coroutine
	/// on this component stops (reloads and slow-motion timers included), time returns to normal
	/// speed, and the HUD hides before killShot starts. Otherwise a pooled splat is attached to the
	/// enemy and played.
	/// </summary>
	public void PlayKillShot(RaycastHit pos, EnemyScript enemy)
	{
		if(LMC.g_enemyUnitsRemaining < 1)
		{
			if(isZoomed)
			{
				ToggleZoom();
			}	
			StopAllCoroutines();
			UnityEngine.Time.timeScale = SloMoScale = 1;
			Material mat = GetComponentInChildren<SkinnedMeshRenderer>().materials[0];
			mat.color = new Color(1,1,1,1);
			Player.GetComponent<PlayerScript>().BloodSplat.transform.gameObject.SetActive(false);
			this.enemy = enemy;
			hud.gameItems.SetActive(false);
			hud.hudItems.SetActive(false);
			StartCoroutine(killShot(pos));
			hud.hudItems.SetActive(false);
		}
		else
		{
			BloodSplatScript splat=PoolHandler.Instance.CreateSplat(hit.point);
			splat.transform.parent=enemy.transform;
			splat.gameObject.SetActive(true);
			splat.playSplat();
		}
	}
	
	public GameObject killShotBullet;
	EnemyScript enemy;
	
	/// <summary>
	/// Slows time to 0.005, tweens the kill-shot bullet to 0.1 above the hit point over 6 s of
	/// estimated time, and plays the first kill-shot camera animation. DontPause stays set until
	/// the sequence finishes.
	/// </summary>
	IEnumerator killShot(RaycastHit hit)
	{
		SoundManager.GetInstance().StopSound(SoundManager.Sound.BG_MUSIC2);

		if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
		{
			Constants.EventTutorialString += ":TapFire2";
			Constants.LogGAEvent(Constants.EventTutorialString);
		}
		
		Sniper3DCannonEmitPoint cannonEmission = GunsSection[GunSelected].GetComponentInChildren<Sniper3DCannonEmitPoint>();
		cannonEmission.SetCannonEmitPoint();		
		UnityEngine.Time.timeScale = 0.005f;
		Constants.DontPause=true;
		Vector3 pos = new Vector3(hit.point.x,hit.point.y + 0.1f,hit.point.z);
		Vector3 origPos = killShotBullet.transform.position;
		killShotBullet.SetActive(true);
		KillShotCamera.Play(KillShotAnimations[0]);
		Transform fireBurst = killShotBullet.transform.FindChild("Fire Burst");
		fireBurst.parent = killShotBullet.transform.parent;
		yield return new WaitForSeconds(0.005f);
		LeanTween.move(killShotBullet,pos,6F).setOnComplete(killShotAnimFinish).useEstimatedTime=true;
		UnityEngine.Time.timeScale = 0.01f;
		Vector3 initialEulers=enemy.transform.rotation.eulerAngles;
		float stopWatch=0;
		float OneThirdDistance = Vector3.Distance(killShotBullet.transform.position,pos) / 3;
		BloodSplatScript bloodSplat=PoolHandler.Instance.CreateSplat(pos);
		bloodSplat.transform.parent=enemy.transform;

		bool isClimber = enemy.GetComponent<Sniper3DClimberZombie>() != null;
		if(enemy.GetComponent<BossBehaviour>())
			enemy.GetComponent<BossBehaviour>().HaltAnim();
		// For the first third of the bullet's path, timeScale grows by each frame's deltaTime,
		// speeding the scene up gradually.
		while(Vector3.Distance(killShotBullet.transform.position,pos) > OneThirdDistance)
		{
			stopWatch+=Time.deltaTime;
			yield return null;
			UnityEngine.Time.timeScale+=Time.deltaTime;
		}
		killshotParticle.gameObject.SetActive(false);
		// Then it climbs by 0.24 per frame and is pinned at 0.75: e.g. 0.3 becomes 0.54, then
		// 0.78, then 0.75.
		while(UnityEngine.Time.timeScale<0.75f){
			UnityEngine.Time.timeScale+=0.24f;
			yield return null;
		}
		UnityEngine.Time.timeScale = 0.75f;
		while(Vector3.Distance(killShotBullet.transform.position,pos) > 1f)
		{
			stopWatch+=Time.deltaTime;
			yield return null;
		}
		// Once the bullet is within 1 unit of its target, the enemy dies, the splat plays, and
		// after brief pauses at full and 0.1 speed, time returns to 1.
		enemy.playDeathAnimation();
		bloodSplat.gameObject.SetActive(true);
		bloodSplat.playSplat();
		killshotShell.gameObject.renderer.enabled=false;		
		SoundManager.GetInstance().Play(SoundManager.Sound.COMPLETE);
		yield return new UnityEngine.WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
		UnityEngine.Time.timeScale=0.1f;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		UnityEngine.Time.timeScale=1f;
		Constants.DontPause=false;
	}
	
	/// <summary>
	/// Tween completion callback for the kill-shot bullet; it clears waiting.
	/// </summary>
	private void killShotAnimFinish()
	{
		waiting = false;
	}
	/// <summary>
	/// When the promo panel is up, the first press only closes it and reopens the mission dialog;
	/// the next press starts play.
	/// </summary>
	public void OnBeginPressed()
	{
		if(Constants.DoubleFoldBegin)
		{
			promoPanel.gameObject.SetActive(false);
			Constants.DoubleFoldBegin = false;
			FindObjectOfType<HudScript>().ShowMissionDetailDialog(true);
			return;
		}
		_SniperAnimator.SetTrigger("DrawGun");
		if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
		{
			FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceDrag();
		}
		Constants.BeginPressed = false;
		Constants.BeginPressed = true;
		isMovementDisabled = false;
		if(PreferenceManager.getStoreTutorialShown() && Constants.Selected_Level == 1)
		{
		}
		
		// Shows the tutorial panel while any of the store, level 3 or level 5 tutorials has not
		// been shown.
		if(!PreferenceManager.getStoreTutorialShown() || !PreferenceManager.getLevel5TutorialShowin() || !PreferenceManager.getLevel3TutorialShowin()){
			hud.TutorialPanel.SetActive(true);
		}else
		{
			hud.TutorialPanel.SetActive(false);
		}
		beginScreen.SetActive(false);
		hud.hudItems.SetActive(true);
		hud.gameItems.SetActive(true);
		hud.updateHUD();
		Constants.AppendIfContainsAndLog(ref Constants.EventTutorialString,":Begin","Welcome");
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2,":Begin",":Play");
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2,":PlayArea",":Play");
		// Logs "{LevelType}:Mission{n}:Begin", where n is Selected_Level - 1 (e.g. level 3 gives
		// Mission2) and is empty for survival levels.
		Constants.LogGAEvent(string.Format("{0}:Mission{1}:Begin",Constants.LevelType,Constants.LevelType.Equals(Sniper3DLevelWindow.LevelType.Survival.ToString())?string.Empty:(Constants.Selected_Level-1).ToString()));
	}

	/// <summary>
	/// The same eight ids that the specialGunAnimation methods map to SGAnimation slots.
	/// </summary>
	public bool isSpecialGun(int gunId)
	{
		return (gunId == 8 || gunId == 9 || gunId==10 || gunId==11 || gunId == 20 || gunId == 21 || gunId==22 || gunId==23);
	}

	PoolingSystem poolingSystem;
	GameObject currentGunSound;

	/// <summary>
	/// Fetches the pooled firing sound by name, e.g. "Gun5" for CurrentGun 5; Invoke calls it a
	/// second after updateGun.
	/// </summary>
	void loadGunSound()
	{
		poolingSystem = PoolingSystem.Instance;
		currentGunSound = poolingSystem.InstantiateAPS("Gun" + CurrentGun);
	}
	
	/// <summary>
	/// Pushes what the fire ray hits with a horizontal impulse of 100: a collider with a
	/// CharacterJoint gets it directly, and otherwise the first rigidbody under ragDoll, when one
	/// is given.
	/// </summary>
	public void PerformRaycast(GameObject ragDoll)
	{
		if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
		{
			Vector3 direction = transform.forward;
			direction = new Vector3(direction.x, 0, direction.z);
			
			if(hit.collider.gameObject.GetComponent<CharacterJoint>())
			{
				hit.rigidbody.AddForce(direction*100, ForceMode.Impulse);
			}else if(ragDoll)
			{
				ragDoll.GetComponentInChildren<Rigidbody>().AddForce(direction*100, ForceMode.Impulse);
			}
		}
	}

	/// <summary>
	/// Slows time to 0.1 and sets SloMoScale to 10 so the compensated delays and drag speeds stay
	/// the same in real time; the sniper animator runs on unscaled time so the weapon keeps normal
	/// speed.
	/// </summary>
	public void StartSloMo()
	{
		_SniperAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
		Time.timeScale = 0.1f;
		SloMoScale = 10;
		StartCoroutine("ConsumeSloMo");
	}

	/// <summary>
	/// Multiplying by SloMoScale turns scaled deltaTime back into real seconds, so the 10-unit
	/// SloMoTime lasts about 10 real seconds while the breath bar shrinks from full to empty.
	/// </summary>
	IEnumerator ConsumeSloMo()
	{
		float timer = SloMoTime;
		while(timer > 0)
		{
			timer -= Time.deltaTime * SloMoScale;
			hud.BreatherBar.localScale = new Vector3(Mathf.Clamp(timer/SloMoTime,0f,1f),1f,1f);
			yield return new WaitForEndOfFrame();
		}
		StopSloMo();
	}

	/// <summary>
	/// Refills the bar over SloMoRefillTime at normal speed, then lets the HUD allow slow motion
	/// again.
	/// </summary>
	IEnumerator RefillSloMo()
	{
		float timer = 0f;
		while(timer < SloMoRefillTime)
		{
			timer += Time.deltaTime * SloMoScale;
			hud.BreatherBar.localScale = new Vector3(Mathf.Clamp(timer/SloMoRefillTime,0f,1f),1f,1f);
			yield return new WaitForEndOfFrame();
		}
		hud.AllowSloMo();
	}
	
	/// <summary>
	/// Restores normal time and animator mode and starts the refill; it is called when ConsumeSloMo
	/// runs out.
	/// </summary>
	public void StopSloMo()
	{
		_SniperAnimator.updateMode = AnimatorUpdateMode.Normal;
		Time.timeScale = 1f;
		SloMoScale = 1f;
		StartCoroutine("RefillSloMo");
	}
}
