/*
 * Flies the player's ship. Each frame it turns touch, tilt or keyboard/gamepad input into a
 * direction vector, tilts the ship and camera from it in Update, and moves the rigidbody in
 * FixedUpdate at a forward speed plus steering. Firing, U-turns, view changes and wing trails
 * start from Update and run as coroutines, throttled by flags such as canFire, singleFire and
 * canRotate. A collision runs Kill, which respawns the ship at startPoint after a second or, once
 * lives run out, goes to endGame. From there Continue can spend a credit to restart, or GameEnd
 * loads another scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Player : MonoBehaviour
{
	/// <summary>
	/// Speed tier read from PlayerPrefs "Run" by CheckRun. Values 0 to 5 map fwdVel to 100 through
	/// 250, and any other value leaves fwdVel as set in the inspector.
	/// </summary>
	public int run;
	
	public bool firstPerson;
	
	/// <summary>
	/// Steering for this frame: x is horizontal, y is vertical, and each is kept roughly within
	/// -1..1. FixedUpdate scales x by realVel and y by vel.
	/// </summary>
	public Vector3 direction;
	
	public Transform thisTransform;
	
	public Transform aimReticle;
	
	/// <summary>
	/// Vertical steering speed. Horizontal steering uses realVel instead, which the U-turn
	/// coroutines and respawn set to vel or -vel, so left/right stays screen-relative after turning
	/// around.
	/// </summary>
	public float vel = 0;
	
	public float realVel = 0;
	
	public float fwdVel = 0;
	
	/// <summary>
	/// Static, so it is shared by every instance. It is set once in Awake from fwdVel.
	/// </summary>
	[NonSerialized]
	public static float playerSpeed;
	
	/// <summary>
	/// Signed forward (z) speed used by FixedUpdate. It is fwdVel when facing forward, -fwdVel
	/// after DirTwo, 0 during a turn or after death, and SlowToStop eases it toward 0.
	/// </summary>
	public float speedVel = 0;
	
	public Vector3 startPoint;
	
	/// <summary>
	/// True while the ship faces backwards after DirTwo. RotateShip reads it to pick the opposite
	/// turn, and Update reads it to put the camera on the other side.
	/// </summary>
	public bool rotate = false;
	
	/// <summary>
	/// Cleared at the end of each turn and set again 0.2 s later by CanRotateAgain, so turns cannot
	/// be chained faster than that.
	/// </summary>
	public bool canRotate;
	
	/// <summary>
	/// Ship yaw in degrees, rebuilt into the ship's rotation every frame. It is 180 facing forward
	/// and 0 after a U-turn, and shotFacing always holds the opposite value.
	/// </summary>
	public float shipFacing = 0;
	
	public Transform gameCamera;
	
	public Transform ship;
	
	public bool controlEnabled = false;
	
	public Transform shipMesh;
	
	public Material engineMaterial;
	
	public bool destroyed = false;
	
	public bool yInvert = false;
	
	public bool paused = false;
	
	public PauseMenu linktoPauseMenu;
	
	public Transform shot;
	
	public float shotFacing = 0;
	
	/// <summary>
	/// Gate for held-button fire. ShotMissile does nothing while this is false, and it starts false
	/// unless set in the inspector.
	/// </summary>
	public bool canFire = false;
	
	/// <summary>
	/// Seconds between auto-fire pairs. Awake forces it to 0.075 on Android and iPhone.
	/// </summary>
	public float autoShotTiming;
	
	public bool singleFire = false;
	
	/// <summary>
	/// Lives left. It is read from PlayerPrefs "Lives" and only decremented when ScoreController is
	/// not in timer mode.
	/// </summary>
	public int lifeNumber;
	
	public ParticleSystem playerExplosion;
	
	public ParticleSystem playerExplosionNoEffect;
	
	public Transform playerSpeedParticles;
	
	public ParticleSystem playerEngineParticles;
	
	public ParticleSystem shootParticle;
	
	public ParticleSystem rebornEffect;
	
	public ParticleSystem endLevelEffect;
	
	public float cameraRot = 0;
	
	/// <summary>
	/// Camera local z: -10 behind the ship, 10 when rotated, and 0 in first person.
	/// </summary>
	public float cameraPos;
	
	public float cameraPosY;
	
	public AudioSource shootSound;
	
	public AudioSource turnSound;
	
	public Transform explosionSound;
	
	/// <summary>
	/// Whether the two wing trails currently exist. CheckForAliScie uses it so trails spawn once
	/// per bank instead of every frame.
	/// </summary>
	public bool sciaAliActive = false;
	
	public Transform sciaAliMov;
	
	public Transform sciaAliController1;
	
	public Transform sciaAliController2;
	
	public SciaAli linktoSciaAli1;
	
	public SciaAli linktoSciaAli2;
	
	public Transform scia;
	
	public Transform sciaController;
	
	public SciaAli linktoSciaProiettili;
	
	public ParticleSystem capitalShipExplosion;
	
	public GameObject fadeCamera;
	
	public ScoreController linktoScoreController;
	
	public ChangeMaterials linkToChangeMats;
	
	public Transform scoreTransform;
	
	public Transform energyTransform;
	
	public float cameraAspect = 0;
	
	public string cameraString;
	
	public int singleLevel = 0;
	
	/// <summary>
	/// 0 steers with a left-half touch stick. 1 steers by device tilt, and a left-half touch then
	/// performs a U-turn.
	/// </summary>
	public int mobileControl = 0;
	
	public int leftTouchZoneWidth = 60;
	
	public int leftTouchZoneHeight = 60;
	
	public int rightTouchZoneWidth = 60;
	
	public int rightTouchZoneHeight = 60;
	
	private bool leftStickDown = false;
	
	private bool rightStickDown = false;
	
	private bool fireTouchDown = false;
	
	private bool uturnTouchDown = false;
	
	public Rect fireTouchBounds = new Rect();
	
	public Rect uturnTouchBounds = new Rect();
	
	/// <summary>
	/// Finger id that claimed the fire zone, or -1 when none. Later touch phases are matched
	/// against it so only that finger keeps firing.
	/// </summary>
	private int fireTouchId = -1;
	
	private int uturnTouchId = -1;
	
	public Rect leftStickBounds = new Rect();
	
	/// <summary>
	/// Screen point where the left-stick finger first touched. lDiff is measured from here.
	/// </summary>
	private Vector2 leftStickCenter = new Vector2();
	
	public Rect rightStickBounds = new Rect();
	
	private Vector2 rightStickCenter = new Vector2();
	
	private int leftStickTouchId = -1;
	
	private int rightStickTouchId = -1;
	
	public Rect pauseButtonBounds = new Rect();
	
	public bool pauseButtonDown = false;
	
	public float touchTimeRight = 0;
	
	public float startTimeRight = 0;
	
	public float minSwipeDistX = 0f;
	
	public float minSwipeDistY = 0f;
	
	public float swipeX = 0;
	
	public float swipeY = 0;
	
	public float swipeDirection = 0;
	
	public float comfortVerticalSwipe = 0;
	
	public float comfortHorizontalSwipe = 0;
	
	public float maxSwipeTime = 0f;
	
	/// <summary>
	/// Set when a right-half touch begins. It is one of three conditions checked when that touch
	/// ends.
	/// </summary>
	public bool couldBeSwipe = false;
	
	public float minHoldTimeRight;
	
	public float couldBeHoldTimeRight;
	
	public bool levelEnded = false;
	
	public GameObject endGameJoystick;
	
	public GameObject endGameObj;
	
	public GameObject gameOverObj;
	
	public int credits = 0;
	
	public TextMesh creditsMesh;
	
	public GameObject displacementEffect;
	
	/// <summary>
	/// Left-stick offset in pixels, clamped to length 1.
	/// </summary>
	public Vector2 lDiff = new Vector2();
	
	public Vector2 rDiff = new Vector2();
	
	public float AccelerometerUpdateInterval = (1.0f / 60.0f);
	
	public float LowPassKernelWidthInSeconds = 0.05f;
	
	/// <summary>
	/// Precomputed from the two public defaults as (1/60)/0.05 ≈ 0.333. It is not recomputed if
	/// those fields are changed.
	/// </summary>
	private float LowPassFilterFactor = (1.0f / 60.0f) / 0.05f;
	
	private Vector3 lowPassValue = Vector3.zero;
	
	/// <summary>
	/// Acceleration treated as neutral. (0,0,-1) is what Input.acceleration reads for a device
	/// lying flat, face up.
	/// </summary>
	public Vector3 restPosition = new Vector3(0,0,-1);
	
	/// <summary>
	/// Rotation from the tilt captured at Start to restPosition. Multiplying readings by it makes
	/// the starting grip read as neutral.
	/// </summary>
	public Quaternion calibrationRotation;
	
	public MusicManager linkToMusicManager;
	
	/// <summary>
	/// Timer value restored by Continue, read from PlayerPrefs "continueTimer".
	/// </summary>
	public int continueTimer = 0;
	
	/// <summary>
	/// Loads settings from PlayerPrefs, resets all flight state to facing forward, and builds the
	/// touch zones from the screen size. Scene objects are found by name, so "CapitalShipExplosion"
	/// and "Music(Clone)" must exist when this runs.
	/// </summary>
	public virtual void Awake()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			autoShotTiming = 0.075f;
			mobileControl = PlayerPrefs.GetInt("MobileControl");
		}
		Screen.showCursor = false;
		startPoint = transform.position;
		thisTransform = transform;
		// Must run before playerSpeed and speedVel are copied, because both read the fwdVel that
		// CheckRun sets.
		CheckRun();
		playerSpeed = fwdVel;
		canRotate = true;
		realVel = vel;
		lifeNumber = PlayerPrefs.GetInt("Lives");
		linktoScoreController.newLife(lifeNumber);
		speedVel = fwdVel;
		controlEnabled = true;
		destroyed = false;
		singleLevel = PlayerPrefs.GetInt("singleLevel");
		continueTimer = PlayerPrefs.GetInt("continueTimer");
		yInvert = PlayerPrefs.GetInt("yAxis") == 1;
		cameraRot = 0;
		cameraPos = -10;
		shipFacing = 180;
		shotFacing = 0;
		collider.enabled = true;
		rDiff = new Vector2(0,0);
		lDiff = new Vector2(0,0);
		// Rects are (x, y, width, height) in screen pixels with origin at bottom-left, matching
		// touch positions. On 1920x1080 the fire zone starts at x 1790 and the U-turn zone covers
		// 1530 to 1790. Both overlap the right stick, and Update resolves the overlap by checking
		// pause, U-turn, fire, left, then right.
		leftStickBounds = new Rect(0, 0, Screen.width / 2, Screen.height);
		rightStickBounds = new Rect(Screen.width / 2, 0, Screen.width, Screen.height);
		pauseButtonBounds = new Rect(Screen.width - 100, Screen.height - 50, 100, 50);
		fireTouchBounds = new Rect(Screen.width - 130, 0, Screen.width, Screen.height);
		uturnTouchBounds = new Rect(Screen.width - 260, 0, 130, Screen.height);
		capitalShipExplosion = (ParticleSystem)GameObject.Find("CapitalShipExplosion").GetComponent(typeof(ParticleSystem));
		fadeCamera.SetActive(true);
		fadeCamera.SendMessage("FadeIn");
		credits = PlayerPrefs.GetInt("Credits");
		moveGUI();
		rebornEffect.Play();
		linkToMusicManager = (MusicManager)GameObject.Find("Music(Clone)").GetComponent(typeof(MusicManager));
	}
	
	/// <summary>
	/// Seeds the low-pass filter with the current tilt so it does not ease in from zero, then
	/// calibrates. It also spawns the shot trail at a fixed offset on the ship.
	/// </summary>
	public virtual void Start()
	{
		lowPassValue = Input.acceleration;
		Calibrate();
		sciaController = PoolManager.Pools["Enemy"].Spawn(scia, thisTransform.TransformPoint(0f, 0.119f, 0.6964722f), thisTransform.rotation);
		linktoSciaProiettili = (SciaAli)sciaController.GetComponent("SciaAli");
		linktoSciaProiettili.ActivateTrail(ship, new Vector3(0f, 0.119f, 0.6964722f));
	}
	/// <summary>
	/// Handles a hit as a coroutine. The destroyed check makes repeated collisions during the death
	/// sequence do nothing.
	/// </summary>
	public virtual IEnumerator Kill()
	{
		if (!destroyed)
		{
			StartCoroutine(linktoSciaProiettili.CancelTrail());
			controlEnabled = false;
			direction.x = 0;
			direction.y = 0;
			destroyed = true;
			collider.enabled = false;
			speedVel = 0;
			linktoScoreController.resetChainOnDead();
			shipMesh.renderer.enabled = false;
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				PoolManager.Pools["Player"].Spawn(playerExplosionNoEffect, thisTransform.position, Quaternion.identity);
			}
			else
			{
				PoolManager.Pools["Player"].Spawn(playerExplosion, thisTransform.position, Quaternion.identity);
			}
			linktoScoreController.ResetMultiplier();
			PoolManager.Pools["Audio"].Spawn(explosionSound, ship.transform.position, Quaternion.identity);
			// In timer mode a death halves the remaining time (40 becomes 20) instead of costing a
			// life.
			if (linktoScoreController.isTimer != 0)
			{
				linktoScoreController.timer = linktoScoreController.timer / 2;
				linktoScoreController.newTimer(1);
			}
			else
			{
				// In lives mode a death costs a life.
				lifeNumber--;
				linktoScoreController.newLife(lifeNumber);
			}
			// Waits one second before deciding between game over and respawn.
			yield return new WaitForSeconds(1);
			// Game over only happens in lives mode. Totals are saved first, and yield break skips
			// the respawn below.
			if (linktoScoreController.isTimer == 0 && lifeNumber <= 0)
			{
				PlayerPrefs.SetInt("totalCubes", (int)linktoScoreController.totalCubes);
				PlayerPrefs.SetInt("hiScore", linktoScoreController.score);
				PlayerPrefs.Save();
				Invoke("endGame", 0);
				yield break;
			}
			// Respawn resets the same state that Continue resets: forward facing, start position,
			// camera behind, collider on, and a new trail.
			rotate = false;
			controlEnabled = true;
			shipMesh.renderer.enabled = true;
			if (firstPerson)
			{
				shipMesh.renderer.enabled = false;
			}
			thisTransform.position = startPoint;
			playerSpeedParticles.localPosition = new Vector3(0, 0, 50);
			playerSpeedParticles.eulerAngles = new Vector3(0, 0, 0);
			cameraRot = 0;
			cameraPos = -10;
			thisTransform.eulerAngles = new Vector3(0, 0, 0);
			collider.enabled = true;
			shipFacing = 180;
			shotFacing = 0;
			realVel = vel;
			speedVel = fwdVel;
			destroyed = false;
			controlEnabled = true;
			rebornEffect.Play();
			sciaController = PoolManager.Pools["Enemy"].Spawn(scia, ship.TransformPoint(0f, 0.119f, 0.6964722f), ship.rotation);
			linktoSciaProiettili = (SciaAli)sciaController.GetComponent("SciaAli");
			linktoSciaProiettili.ActivateTrail(ship, new Vector3(0f, 0.119f, 0.6964722f));
		}
	}

	/// <summary>
	/// Reads input for the current platform into direction, then applies yInvert. While alive and
	/// in control, it eases the ship and camera toward banked angles. moveGUI runs first so HUD
	/// placement follows any screen-size change.
	/// </summary>
	public virtual void Update()
	{
		moveGUI();
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			int length = Input.touchCount;
			for (int i = 0; i < length; i++)
			{
				Touch theTouch = Input.GetTouch(i);
				// On the touch's first frame it may claim one zone. Each claimed zone records the
				// finger id, and continue stops the same touch from also claiming a later zone.
				if (theTouch.phase == TouchPhase.Began)
				{
					if (!pauseButtonDown)
					{
						pauseButtonDown = IsThumbInsideBounds(theTouch.position, pauseButtonBounds);
						if (pauseButtonDown)
						{
							linktoPauseMenu.enabled = true;
							linktoPauseMenu.InPause();
							Time.timeScale = 0;
							paused = true;
						}
					}
					if (!uturnTouchDown)
					{
						uturnTouchDown = IsThumbInsideBounds(theTouch.position, uturnTouchBounds);
						if (uturnTouchDown)
						{
							RotateShip();
							uturnTouchId = theTouch.fingerId;
							continue;
						}
					}
					if (!fireTouchDown)
					{
						fireTouchDown = IsThumbInsideBounds(theTouch.position, fireTouchBounds);
						if (fireTouchDown)
						{
							// A fresh tap fires one pair immediately. Holding the finger still
							// fires repeatedly through the Stationary branch.
							if (!paused && !destroyed) StartCoroutine(ShotMissileSingle());
							fireTouchId = theTouch.fingerId;
							continue;
						}
					}
					if (!leftStickDown)
					{
						leftStickDown = IsThumbInsideBounds(theTouch.position, leftStickBounds);
						if (leftStickDown)
						{
							if (mobileControl == 1) RotateShip();
							leftStickTouchId = theTouch.fingerId;
							leftStickCenter = theTouch.position;
							continue;
						}
					}
					if (!rightStickDown)
					{
						rightStickDown = IsThumbInsideBounds(theTouch.position, rightStickBounds);
						if (rightStickDown)
						{
							rightStickTouchId = theTouch.fingerId;
							rightStickCenter = theTouch.position;
							startTimeRight = Time.time;
							couldBeSwipe = true;
						}
					}
				}
				else if (theTouch.phase == TouchPhase.Moved)
				{
					if (leftStickDown && leftStickTouchId == theTouch.fingerId)
					{
						lDiff = theTouch.position - leftStickCenter;
						// Because lDiff is in pixels, any drag longer than one pixel becomes a
						// unit vector. For example, a drag of (30, 40) becomes (0.6, 0.8), so only
						// direction matters.
						if (lDiff.sqrMagnitude > 1) lDiff.Normalize();
					}
				}
				else if (theTouch.phase == TouchPhase.Stationary)
				{
					if (fireTouchDown && fireTouchId == theTouch.fingerId)
					{
						if (!paused && !destroyed) StartCoroutine(ShotMissile());
					}
					if (rightStickDown && rightStickTouchId == theTouch.fingerId)
					{
						touchTimeRight = Time.time - startTimeRight;
					}
				}
				else if (theTouch.phase == TouchPhase.Ended || theTouch.phase == TouchPhase.Canceled)
				{
					if (leftStickDown && leftStickTouchId == theTouch.fingerId)
					{
						lDiff = new Vector2(0,0);
						leftStickDown = false;
						leftStickTouchId = -1;
					}
					if (fireTouchDown && fireTouchId == theTouch.fingerId)
					{
						fireTouchDown = false;
						fireTouchId = -1;
					}
					if (uturnTouchDown && uturnTouchId == theTouch.fingerId)
					{
						uturnTouchDown = false;
						uturnTouchId = -1;
					}
					// When the right-half finger lifts, a quick flick counts as a swipe.
					// Horizontal is tested first: with minSwipeDistX 50, moving right 80 pixels
					// within maxSwipeTime calls NextSong, and moving left calls PrevSong. Only an
					// upward vertical flick acts, calling ChangeView.
					if (rightStickDown && rightStickTouchId == theTouch.fingerId)
					{
						rDiff = new Vector2(0,0);
						rightStickDown = false;
						rightStickTouchId = -1;
						touchTimeRight = Time.time - startTimeRight;
						swipeX = Mathf.Abs(theTouch.position.x - rightStickCenter.x);
						swipeY = Mathf.Abs(theTouch.position.y - rightStickCenter.y);
						if (swipeX > minSwipeDistX && couldBeSwipe && touchTimeRight < maxSwipeTime)
						{
							swipeDirection = Mathf.Sign(theTouch.position.x - rightStickCenter.x);
							if (swipeDirection >= 1) linkToMusicManager.NextSong();
							else if (swipeDirection < 1) linkToMusicManager.PrevSong();
						}
						else if (swipeY > minSwipeDistY && couldBeSwipe && touchTimeRight < maxSwipeTime)
						{
							swipeDirection = Mathf.Sign(theTouch.position.y - rightStickCenter.y);
							if (swipeDirection >= 1) ChangeView();
						}
					}
				}
			}
			if (controlEnabled && !paused && !destroyed)
			{
				if (mobileControl == 0) direction = lDiff;
				else if (mobileControl == 1)
				{
					// Tilt is filtered, rotated into the calibrated frame, and scaled by 6.
					// Readings under about 0.316 in length (sqrMagnitude 0.1) are treated as zero,
					// and larger results are clamped to 1. For example, x 0.1 and y 0 give 0.6.
					Vector3 fixedAccelerometer = calibrationRotation * LowPassFilterAccelerometer();
					direction.x = fixedAccelerometer.x * 6;
					direction.y = -fixedAccelerometer.y * 6;
					if (direction.sqrMagnitude < 0.1f) direction = new Vector3(0,0,0);
					if (direction.sqrMagnitude > 1) direction.Normalize();
				}
			}
			else direction = new Vector3(0,0,0);
		}
		// On desktop, holding Fire starts ShotMissile every frame and its flag throttles the rate.
		// A fresh press also fires a single pair.
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			if (Input.GetButtonDown("Next")) linkToMusicManager.NextSong();
			else if (Input.GetButtonDown("Prev")) linkToMusicManager.PrevSong();
			if (controlEnabled)
			{
				direction.y = Input.GetAxis("Vertical");
				direction.x = Input.GetAxis("Horizontal");
				if (Input.GetButton("Fire") && !paused && !destroyed) StartCoroutine(ShotMissile());
				if (Input.GetButtonDown("Fire") && !paused && !destroyed) StartCoroutine(ShotMissileSingle());
				if (Input.GetButtonDown("UTurn") && !paused && !destroyed) RotateShip();
				if (Input.GetButtonDown("ChangeView") && !paused) ChangeView();
				if (Input.GetButtonDown("RageQuit") && !paused) Application.Quit();
				if (Input.GetButtonDown("Pause") && !paused)
				{
					linktoPauseMenu.enabled = true;
					linktoPauseMenu.InPause();
					Time.timeScale = 0;
					paused = true;
				}
			}
		}
		if (yInvert)
		{
			direction.y = -direction.y;
		}
		if (!levelEnded)
		{
			if (controlEnabled)
			{
				if (!destroyed)
				{
					// Each frame moves a fraction of the way toward targets: full right input aims
					// for 50° ship roll, 15° pitch, 30° camera roll and -5° camera pitch.
					// LerpAngle handles the wrap at 360.
					float z = Mathf.LerpAngle(ship.eulerAngles.z, direction.x * 50, Time.deltaTime * 3);
					float x = Mathf.LerpAngle(ship.eulerAngles.x, direction.y * 15, Time.deltaTime * 3);
					float camZ = Mathf.LerpAngle(gameCamera.eulerAngles.z, direction.x * 30, Time.deltaTime * 5);
					float camX = Mathf.LerpAngle(gameCamera.eulerAngles.x, direction.y * -5, Time.deltaTime * 5);
					if (firstPerson)
					{
						cameraPos = 0;
						cameraPosY = 0.35f;
					}
					else if (!firstPerson)
					{
						if (!rotate) cameraPos = -10; else if (rotate) cameraPos = 10;
						cameraPosY = 2.35f;
					}
					gameCamera.localEulerAngles = new Vector3(camX, cameraRot, camZ);
					gameCamera.localPosition = new Vector3(0, cameraPosY, cameraPos);
					ship.localEulerAngles = new Vector3(x, shipFacing, z);
					CheckForAliScie();
				}
			}
		}
	}
	/// <summary>
	/// Moves by velocity times the physics step. For example, speedVel 100 with a 0.02 s step gives
	/// 2 units of z per step. After the level ends the ship instead climbs 250 units per second,
	/// and while destroyed it stays still.
	/// </summary>
	public virtual void FixedUpdate()
	{
		Vector3 motion = new Vector3();
		if (!levelEnded && !destroyed)
		{
			motion = new Vector3(direction.x * realVel * Time.deltaTime, direction.y * vel * Time.deltaTime, speedVel * Time.deltaTime);
		}
		else if (levelEnded)
		{
			motion = new Vector3(0, 250 * Time.deltaTime, 0);
		}
		rigidbody.MovePosition(rigidbody.position + motion);
	}

	/// <summary>
	/// The loop only checks that the collision has at least one contact, and starts Kill once.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
		{
			StartCoroutine(Kill());
			break;
		}
	}
	
	/// <summary>
	/// Picks the turn that flips the current facing. Nothing happens while canRotate is false.
	/// </summary>
	public virtual void RotateShip()
	{
		if (rotate && canRotate)
		{
			turnSound.Play();
			StartCoroutine(DirOne());
		}
		else if (!rotate && canRotate)
		{
			turnSound.Play();
			StartCoroutine(DirTwo());
		}
	}
	
	public virtual IEnumerator CanRotateAgain()
	{
		yield return new WaitForSeconds(0.2f);
		canRotate = true;
	}
	
	/// <summary>
	/// Turns back to face forward. Control and speed are off during the 0.2 s animation. If the
	/// ship was destroyed meanwhile, the forward values are not restored and canRotate stays as it
	/// was.
	/// </summary>
	public virtual IEnumerator DirOne()
	{
		if (firstPerson)
		{
			shipMesh.renderer.enabled = true;
		}
		speedVel = 0;
		controlEnabled = false;
		direction.x = 0;
		direction.y = 0;
		// The ship mesh is shown during the turn in first person and hidden again at the end.
		animation.Play("invertShip2");
		yield return new WaitForSeconds(0.2f);
		if (!destroyed)
		{
			playerEngineParticles.Play();
			controlEnabled = true;
			cameraRot = 0;
			cameraPos = -10;
			playerSpeedParticles.localPosition = new Vector3(0, 0, 50);
			playerSpeedParticles.eulerAngles = new Vector3(0, 0, 0);
			shipFacing = 180;
			shotFacing = 0;
			speedVel = fwdVel;
			realVel = vel;
			rotate = false;
			canRotate = false;
			StartCoroutine(CanRotateAgain());
		}
		if (firstPerson)
		{
			shipMesh.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Mirror of DirOne that turns to face backwards. It negates forward and horizontal speeds so
	/// screen-relative steering still matches, and moves the camera and speed particles to the
	/// other side.
	/// </summary>
	public virtual IEnumerator DirTwo()
	{
		if (firstPerson)
		{
			shipMesh.renderer.enabled = true;
		}
		speedVel = 0;
		controlEnabled = false;
		direction.x = 0;
		direction.y = 0;
		animation.Play("invertShip");
		yield return new WaitForSeconds(0.2f);
		if (!destroyed)
		{
			playerEngineParticles.Play();
			controlEnabled = true;
			playerSpeedParticles.localPosition = new Vector3(0, 0, -50);
			playerSpeedParticles.eulerAngles = new Vector3(0, 180, 0);
			cameraRot = 180;
			cameraPos = 10;
			shipFacing = 0;
			shotFacing = 180;
			speedVel = -fwdVel;
			realVel = -vel;
			rotate = true;
			canRotate = false;
			StartCoroutine(CanRotateAgain());
		}
		if (firstPerson)
		{
			gameCamera.camera.fieldOfView = 95;
			shipMesh.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Saves credits, plays the end effects, and after one second sets levelEnded. That makes
	/// FixedUpdate lift the ship straight up. The screen fades out 3.4 s later.
	/// </summary>
	public virtual IEnumerator EndLevel()
	{
		PlayerPrefs.SetInt("Credits",credits);
		if (capitalShipExplosion != null) capitalShipExplosion.Play();
		if (!firstPerson)
		{
			shipMesh.renderer.enabled = true;
		}
		collider.enabled = false;
		endLevelEffect.Play();
		yield return new WaitForSeconds(1);
		shipMesh.renderer.enabled = true;
		levelEnded = true;
		controlEnabled = false;
		playerSpeedParticles.localPosition = new Vector3(0, 50, 0);
		playerSpeedParticles.eulerAngles = new Vector3(270, 0, 0);
		if (rotate) animation.Play("Vertical2");
		else if (!rotate) animation.Play("Vertical1");
		yield return new WaitForSeconds(3.4f);
		fadeCamera.SendMessage("FadeOut");
	}
	
	/// <summary>
	/// Spawns two shots at ship-local x ±0.6, z -2, yawed to shotFacing. Then it blocks further
	/// calls for autoShotTiming; at 0.075 s that allows about 13 pairs per second.
	/// </summary>
	public virtual IEnumerator ShotMissile()
	{
		if (canFire)
		{
			shootSound.Play();
			Quaternion spawnRotation = Quaternion.Euler(new Vector3(0f, shotFacing, 0f));
			PoolManager.Pools["Player"].Spawn(shot, ship.TransformPoint(-0.6f, 0, -2), spawnRotation);
			PoolManager.Pools["Player"].Spawn(shot, ship.TransformPoint(0.6f, 0, -2), spawnRotation);
			canFire = false;
			yield return new WaitForSeconds(autoShotTiming);
			canFire = true;
		}
	}
	
	/// <summary>
	/// Toggles first and third person. Update repositions the camera to match on its next frame.
	/// </summary>
	public virtual void ChangeView()
	{
		if (firstPerson)
		{
			gameCamera.camera.fieldOfView = 80;
			firstPerson = false;
			shipMesh.renderer.enabled = true;
		}
		else if (!firstPerson)
		{
			gameCamera.camera.fieldOfView = 83;
			firstPerson = true;
			shipMesh.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Same pair of shots as ShotMissile, but gated by singleFire for 0.05 s so a tap gives one
	/// pair.
	/// </summary>
	public virtual IEnumerator ShotMissileSingle()
	{
		if (singleFire)
		{
			shootSound.Play();
			Quaternion spawnRotation = Quaternion.Euler(new Vector3(0f, shotFacing, 0f));
			PoolManager.Pools["Player"].Spawn(shot, ship.TransformPoint(-0.6f, 0, -2), spawnRotation);
			PoolManager.Pools["Player"].Spawn(shot, ship.TransformPoint(0.6f, 0, -2), spawnRotation);
			singleFire = false;
			yield return new WaitForSeconds(0.05f);
			singleFire = true;
		}
	}
	
	/// <summary>
	/// Uses hysteresis on the ship roll. eulerAngles.z runs from 0 to 360, so 310 to 330 is a 30°
	/// to 50° bank to the other side. Trails appear at a 30° to 50° bank and go away only once
	/// within 30° of level.
	/// </summary>
	public virtual void CheckForAliScie()
	{
		if (!sciaAliActive)
		{
			if (ship.eulerAngles.z >= 30 && ship.eulerAngles.z < 50 || ship.eulerAngles.z <= 330 && ship.eulerAngles.z > 310)
			{
				ActivateWingEffect();
			}
		}
		else if (sciaAliActive)
		{
			if (ship.eulerAngles.z < 30 && ship.eulerAngles.z >= 0 || ship.eulerAngles.z > 330 && ship.eulerAngles.z < 360)
			{
				DeactivateWingEffect();
			}
		}
	}
	
	/// <summary>
	/// Spawns one trail per wingtip at ±1.8 along the ship's x, each attached to the ship at that
	/// offset.
	/// </summary>
	public virtual void ActivateWingEffect()
	{
		sciaAliController1 = PoolManager.Pools["Player"].Spawn(sciaAliMov, thisTransform.TransformPoint(1.8f, 0.1f, 0.2574457f), thisTransform.rotation);
		linktoSciaAli1 = (SciaAli)sciaAliController1.GetComponent("SciaAli");
		linktoSciaAli1.ActivateTrail(ship, new Vector3(1.8f, 0.1f, 0.2574457f));
		sciaAliController2 = PoolManager.Pools["Player"].Spawn(sciaAliMov, thisTransform.TransformPoint(-1.8f, 0.1f, 0.2574457f), thisTransform.rotation);
		linktoSciaAli2 = (SciaAli)sciaAliController2.GetComponent("SciaAli");
		linktoSciaAli2.ActivateTrail(ship, new Vector3(-1.8f, 0.1f, 0.2574457f));
		sciaAliActive = true;
	}
	
	/// <summary>
	/// CancelTrail runs as a coroutine on each trail. The flag is cleared at once so
	/// CheckForAliScie can spawn new trails on the next bank.
	/// </summary>
	public virtual void DeactivateWingEffect()
	{
		StartCoroutine(linktoSciaAli1.CancelTrail());
		StartCoroutine(linktoSciaAli2.CancelTrail());
		sciaAliActive = false;
	}
	
	public virtual void CheckRun()
	{
		run = PlayerPrefs.GetInt("Run");
		switch (run)
		{
			case 0:
				fwdVel = 100;
				break;
			case 1:
				fwdVel = 140;
				break;
			case 2:
				fwdVel = 170;
				break;
			case 3:
				fwdVel = 200;
				break;
			case 4:
				fwdVel = 220;
				break;
			case 5:
				fwdVel = 250;
				break;
		}
	}
	
	/// <summary>
	/// Stops control and restores timeScale, so the waits below run even if the game was paused.
	/// With credits left, it shows the continue screen; otherwise it runs GameEnd. Either way,
	/// SlowToStop is started half a second later.
	/// </summary>
	public virtual IEnumerator endGame()
	{
		Time.timeScale = 1;
		controlEnabled = false;
		direction.x = 0;
		direction.y = 0;
		destroyed = true;
		collider.enabled = false;
		fadeCamera.SendMessage("FadeOutNoDisable");
		if (credits > 0)
		{
			yield return new WaitForSeconds(1);
			endGameJoystick.SetActive(true);
			endGameObj.SetActive(true);
			displacementEffect.SetActive(true);
			creditsMesh.text = "Credits: " + credits;
		}
		else StartCoroutine(GameEnd());
		yield return new WaitForSeconds(0.5f);
		Invoke("SlowToStop", 0);
	}
	/// <summary>
	/// t rises about one unit per second. Each frame speedVel moves a fraction t of the way to 0,
	/// so the slowdown speeds up over time. On the last pass t reaches 1, Lerp returns exactly 0,
	/// and the loop ends.
	/// </summary>
	public virtual IEnumerator SlowToStop()
	{
		float t = 0;
		float rate = 1;
		while (t < 1)
		{
			t += Time.deltaTime * rate;
			speedVel = Mathf.Lerp(speedVel, 0, t);
			if (t >= 1)
			{
				break;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Shows game over for two seconds, then loads "Start" when singleLevel is 1, or "ScoreScene"
	/// otherwise.
	/// </summary>
	public virtual IEnumerator GameEnd()
	{
		endGameObj.SetActive(false);
		gameOverObj.SetActive(true);
		displacementEffect.SetActive(true);
		yield return new WaitForSeconds(2);
		if (singleLevel == 1) Application.LoadLevel("Start");
		else Application.LoadLevel("ScoreScene");
	}
	
	/// <summary>
	/// Spends a credit and restarts in timer mode with the score at 0 and the timer at
	/// continueTimer. Pending endGame or SlowToStop invokes are cancelled first so they cannot stop
	/// the resumed run.
	/// </summary>
	public virtual void Continue()
	{
		PlayerPrefs.SetInt("continued", 1);
		PlayerPrefs.Save();
		CancelInvoke("SlowToStop");
		CancelInvoke("endGame");
		// Paying a credit resets the score to 0 and restarts the timer at the run's continue time.
		credits--;
		linktoScoreController.ResetMultiplier();
		linktoScoreController.score = 0;
		linktoScoreController.newScore();
		linktoScoreController.timer = continueTimer;
		linktoScoreController.newTimer(1);
		linktoScoreController.StartTimer();
		endGameObj.SetActive(false);
		displacementEffect.SetActive(false);
		fadeCamera.SendMessage("FadeIn");
		rotate = false;
		controlEnabled = true;
		shipMesh.renderer.enabled = true;
		if (firstPerson)
		{
			shipMesh.renderer.enabled = false;
		}
		thisTransform.position = startPoint;
		playerSpeedParticles.localPosition = new Vector3(0, 0, 50);
		playerSpeedParticles.eulerAngles = new Vector3(0, 0, 0);
		cameraRot = 0;
		cameraPos = -10;
		thisTransform.eulerAngles = new Vector3(0, 0, 0);
		collider.enabled = true;
		shipFacing = 180;
		shotFacing = 0;
		realVel = vel;
		speedVel = fwdVel;
		destroyed = false;
		rebornEffect.Play();
		sciaController = PoolManager.Pools["Enemy"].Spawn(scia, ship.TransformPoint(0f, 0.119f, 0.6964722f), ship.rotation);
		linktoSciaProiettili = (SciaAli)sciaController.GetComponent("SciaAli");
		linktoSciaProiettili.ActivateTrail(ship, new Vector3(0f, 0.119f, 0.6964722f));
	}
	/// <summary>
	/// Rect.Contains counts the lower edges as inside and the upper edges as outside.
	/// </summary>
	public virtual bool IsThumbInsideBounds(Vector2 touchPosition, Rect analogBounds)
	{
		return analogBounds.Contains(touchPosition);
	}
	/// <summary>
	/// Places the score and energy HUD by aspect ratio, rounded to two decimals. InvariantCulture
	/// keeps the dot separator in any locale. 1024x768 gives "1.33" (-14, 10), while 1920x1080 is
	/// 1.777… and formats as "1.78", so it uses the default branch (-17, 14).
	/// </summary>
	public virtual void moveGUI()
	{
		cameraAspect = FindCameraAspect();
		cameraString = cameraAspect.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
		switch (cameraString)
		{
			case "1.77":
				Vector3 scorePosition0 = scoreTransform.localPosition;
				scorePosition0.x = -17;
				scoreTransform.localPosition = scorePosition0;
				Vector3 energyPosition0 = energyTransform.localPosition;
				energyPosition0.x = 14;
				energyTransform.localPosition = energyPosition0;
				break;

			case "1.60":
				Vector3 scorePosition1 = scoreTransform.localPosition;
				scorePosition1.x = -16;
				scoreTransform.localPosition = scorePosition1;
				Vector3 energyPosition1 = energyTransform.localPosition;
				energyPosition1.x = 12;
				energyTransform.localPosition = energyPosition1;
				break;

			case "1.33":
				Vector3 scorePosition2 = scoreTransform.localPosition;
				scorePosition2.x = -14;
				scoreTransform.localPosition = scorePosition2;
				Vector3 energyPosition2 = energyTransform.localPosition;
				energyPosition2.x = 10;
				energyTransform.localPosition = energyPosition2;
				break;

			case "1.50":
				Vector3 scorePosition3 = scoreTransform.localPosition;
				scorePosition3.x = -15;
				scoreTransform.localPosition = scorePosition3;
				Vector3 energyPosition3 = energyTransform.localPosition;
				energyPosition3.x = 11;
				energyTransform.localPosition = energyPosition3;
				break;

			case "1.25":
				Vector3 scorePosition4 = scoreTransform.localPosition;
				scorePosition4.x = -13;
				scoreTransform.localPosition = scorePosition4;
				Vector3 energyPosition4 = energyTransform.localPosition;
				energyPosition4.x = 9;
				energyTransform.localPosition = energyPosition4;
				break;

			default:
				Vector3 scorePosition5 = scoreTransform.localPosition;
				scorePosition5.x = -17;
				scoreTransform.localPosition = scorePosition5;
				Vector3 energyPosition5 = energyTransform.localPosition;
				energyPosition5.x = 14;
				energyTransform.localPosition = energyPosition5;
				break;
		}

	}
	/// <summary>
	/// The float cast avoids integer division, which would make 1920/1080 give 1.
	/// </summary>
	public virtual float FindCameraAspect()
	{
		return (float)Screen.width / Screen.height;
	}
	/// <summary>
	/// Captures the current tilt as neutral. Update later multiplies filtered readings by this
	/// rotation.
	/// </summary>
	public virtual void Calibrate()
	{
		Vector3 accelerationSnapshot = Input.acceleration;
		calibrationRotation = Quaternion.FromToRotation(accelerationSnapshot, restPosition);
	}
	/// <summary>
	/// Each call moves the stored value about a third of the way toward the new reading. For
	/// example, 0 toward 0.9 gives 0.3, then 0.5, so jitter is smoothed at the cost of some lag.
	/// </summary>
	public virtual Vector3 LowPassFilterAccelerometer()
	{
		lowPassValue = Vector3.Slerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		return lowPassValue;
	}
}
