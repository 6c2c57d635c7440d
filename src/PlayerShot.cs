/*
 * Holds several Unity components that share state across scenes through PlayerPrefs keys.
 * PlayerShot is a pooled player bullet: it flies forward and returns to the "Player" pool after a
 * timer or on its first collision. The two trail components copy a target's transform and later
 * despawn from a pool. RestartScript is the end-of-game screen; it advances the run counter and
 * writes that run's timer settings ("timerUp", "maxTimer", "timer", "yellowTimer", "redTimer").
 * ScoreController reads those settings in Start, runs scoring, chains, the multiplier and the
 * lives or timer HUD, and writes score, multiplier and cube counts back in loadNewLevel before
 * loading the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// OnSpawned starts a lifetime countdown and launches the shot. Either the countdown running out or
/// the first collision ends in Explode, which hands the transform back to the "Player" pool.
/// </summary>
[Serializable]
   public class PlayerShot : MonoBehaviour {
/// <summary>
/// Seconds that KillMe waits before the shot removes itself.
/// </summary>
public float shotTimer;
/// <summary>
/// Prefab spawned from the "Explosion" pool on each collision.
/// </summary>
public ParticleSystem impact;
public Rigidbody thisRigidbody;

public void Awake (){
		// Caches the Rigidbody once, so the spawn, despawn and collision paths reuse it.
		this.thisRigidbody = this.rigidbody;
		}

public void OnSpawned (){
		// Started by name, so it could be stopped by name with StopCoroutine("KillMe").
		this.StartCoroutine("KillMe");
		// The speed is fixed at 400 units per second along the shot's forward axis at the moment
		// it spawns. Later rotation does not steer it.
		this.thisRigidbody.velocity = this.transform.forward * 400.0f;
		}

public void OnDespawned (){
		// Zeroes the velocity so a reused instance does not carry leftover motion into its next
		// spawn.
		this.thisRigidbody.velocity = new Vector3(0,0,0);
		}

public void OnCollisionEnter (){
		// The point (0, -2, 0) is in the shot's local space, and TransformPoint converts it to
		// world space. On an unrotated, unscaled shot the explosion appears 2 units below it. The
		// explosion itself always uses identity rotation.
		PoolManager.Pools["Explosion"].Spawn( impact, this.transform.TransformPoint ( 0.0f,-2.0f,0.0f ), Quaternion.identity );
		this.Explode();
		}

public IEnumerator KillMe (){
		yield return new WaitForSeconds( this.shotTimer );
		this.Explode();
		}

/// <summary>
/// Explode only forwards to DeSpawn, which returns the shot to the "Player" pool.
/// </summary>
public void Explode (){
		this.DeSpawn();
		}

public void DeSpawn (){
		PoolManager.Pools["Player"].Despawn ( this.transform );
		}

}
/// <summary>
/// When its scene starts, zeroes both unlock counters and saves at once, so later reads of either
/// key return 0.
/// </summary>
[Serializable]
   public class ResetState : MonoBehaviour {

public void Start (){
		PlayerPrefs.SetInt("lvlUnlocked", 0);
		PlayerPrefs.SetInt("runUnlocked", 0);
		PlayerPrefs.Save();
		}

}
/// <summary>
/// Reports achievements, moves the run counter on by one and picks that run's timer settings. It
/// persists them for the next level, then reloads "Def0" once any key is held.
/// </summary>
[Serializable]
   public class RestartScript : MonoBehaviour {
public int run;
public int runUnlocked;
public int timeLeft;
public int timerUp;
public int maxTimer;
public int continueTimer;
public int yellowTimer;
public int redTimer;
/// <summary>
/// Holds the stored "continued" value; 0 leads to the "finishNoContinue" report.
/// </summary>
public int cont;

public void Start (){
		// Enabled before any report, so the completion banners below can show.
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		this.ReportAchievement("finishTheGame");
		this.cont = PlayerPrefs.GetInt("continued");
		if(this.cont == 0){
			this.ReportAchievement("finishNoContinue");
			}

		this.timeLeft = PlayerPrefs.GetInt("timer");
		this.runUnlocked = PlayerPrefs.GetInt("runUnlocked");
		this.run = PlayerPrefs.GetInt("Run");
		// The run counter rises by one on each visit and is capped at 3. A stored 3 becomes 4, is
		// clamped back to 3 and reports "infiniteloop" again.
		this.run = this.run + 1;
		if(this.run > 3){
			this.run = 3;
			this.ReportAchievement("infiniteloop");
			}

		// runUnlocked only ever grows: with 2 stored and run 1, the key stays at 2.
		if(this.run > this.runUnlocked){
			PlayerPrefs.SetInt("runUnlocked", this.run);
			}

		// Each run value has its own timer settings. A run outside 1 to 3 matches no case and
		// leaves the fields at their current values.
		switch( this.run ){
			case 1:
				this.ReportAchievement("insane");
				this.timerUp = 15;
				this.maxTimer = 120;
				this.continueTimer = 45;
				this.yellowTimer = 30;
				this.redTimer = 15;
				// Raises the carried-over time to at least the continue value. For example, in run
				// 1 a saved 20 becomes 45, while a saved 70 stays 70.
				if(this.timeLeft < this.continueTimer){
					this.timeLeft = this.continueTimer;
					}

				break;
			case 2:
				this.ReportAchievement("soundspeed");
				this.timerUp = 10;
				this.maxTimer = 60;
				this.continueTimer = 30;
				this.yellowTimer = 25;
				this.redTimer = 15;
				if(this.timeLeft < this.continueTimer){
					this.timeLeft = this.continueTimer;
					}

				break;
			case 3:
				this.ReportAchievement("futuridium");
				this.timerUp = 10;
				this.maxTimer = 60;
				this.continueTimer = 20;
				this.yellowTimer = 25;
				this.redTimer = 15;
				if(this.timeLeft < this.continueTimer){
					this.timeLeft = this.continueTimer;
					}

				break;
			}

		// ScoreController.Start reads these keys in the next level; it reads "timer" only in timed
		// mode.
		PlayerPrefs.SetInt("timerUp", this.timerUp);
		PlayerPrefs.SetInt("maxTimer", this.maxTimer);
		PlayerPrefs.SetInt("timer", this.timeLeft);
		PlayerPrefs.SetInt("Run", this.run);
		PlayerPrefs.SetInt("continueTimer", this.continueTimer);
		PlayerPrefs.SetInt("yellowTimer", this.yellowTimer);
		PlayerPrefs.SetInt("redTimer", this.redTimer);
		PlayerPrefs.Save();
		}

public void Update (){
		// Input.anyKey is true while any key or mouse button is held, so the reload starts as soon
		// as one is pressed.
		if(Input.anyKey){
			Application.LoadLevel("Def0");
			}

		}

/// <summary>
/// On the iPhone player the ID gets an "iOS" suffix, so "insane" becomes "insaneiOS". Progress 100
/// marks the achievement complete, and the callback ignores its result.
/// </summary>
public void ReportAchievement ( string val ){
		if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer){
			val = val + "iOS";
			}

		UnityEngine.Social.ReportProgress(val, 100.0f, delegate (  bool  result ) {
			});
		}

}
/// <summary>
/// Spins the object about its own Z axis by velocity degrees per second. right reverses the
/// direction.
/// </summary>
[Serializable]
   public class Rotate : MonoBehaviour {
public float velocity;
public bool right;

public void Start (){
		if(this.right){
			// The sign flips only once, in Start, so changing right later has no effect.
			this.velocity = -this.velocity;
			}

		}

public void Update (){
		this.transform.Rotate ( UnityEngine.Vector3.forward * Time.deltaTime * this.velocity );
		}

}
/// <summary>
/// Same as Rotate, but spins about the object's own Y axis.
/// </summary>
[Serializable]
   public class Rotate1 : MonoBehaviour {
public float velocity;
public bool right;

public void Start (){
		if(this.right){
			this.velocity = -this.velocity;
			}

		}

public void Update (){
		this.transform.Rotate ( UnityEngine.Vector3.up * Time.deltaTime * this.velocity );
		}

}
/// <summary>
/// A trail that sits at an offset in the target's local space and copies the target's rotation.
/// CancelTrail detaches it, waits timeOut seconds and returns it to the "Player" pool.
/// </summary>
[Serializable]
   public class SciaAli : MonoBehaviour {
public Transform thisTransform;
public Transform target;
public bool follow;
public float timeOut;
public Vector3 positionRelative;

public void Awake (){
		this.thisTransform = (Transform)this.GetComponent(typeof(Transform));
		}

public void Update (){
		if(this.follow){
			// TransformPoint carries the offset through the target's position, rotation and scale.
			// An offset of (1,0,0) on a target turned 90 degrees about Y lands one unit along the
			// target's world -Z.
			this.thisTransform.position = this.target.TransformPoint ( this.positionRelative );
			this.thisTransform.rotation = this.target.rotation;
			}

		}

public void ActivateTrail ( Transform trs, Vector3 pos ){
		this.target = trs;
		this.positionRelative = pos;
		// Snaps into place at once rather than waiting for the next Update to move it there.
		this.thisTransform.position = this.target.TransformPoint ( pos );
		this.thisTransform.rotation = this.target.rotation;
		this.follow = true;
		}

/// <summary>
/// Must be run with StartCoroutine. follow is cleared first so Update stops reading target once it
/// is null during the wait.
/// </summary>
public IEnumerator CancelTrail (){
		this.follow = false;
		this.target = null;
		this.positionRelative = new Vector3(0.0f,0.0f,0.0f);
		yield return new WaitForSeconds( this.timeOut );
		PoolManager.Pools["Player"].Despawn ( this.transform );
		}

}
[Serializable]
   public class SciaProiettili : MonoBehaviour {
public Transform thisTransform;
public Transform target;
public bool follow;
public float timeOut;

public void Awake (){
		this.thisTransform = (Transform)this.GetComponent(typeof(Transform));
		}

public void Update (){
		if(this.follow){
			this.thisTransform.position = this.target.position;
			this.thisTransform.rotation = this.target.rotation;
			}

		}

/// <summary>
/// Follows the target's exact position with no offset. CancelTrail returns it to the "Enemy" pool
/// instead.
/// </summary>
public void ActivateTrail ( Transform trs ){
		this.target = trs;
		this.thisTransform.position = this.target.position;
		this.thisTransform.rotation = this.target.rotation;
		this.follow = true;
		}

public IEnumerator CancelTrail (){
		this.follow = false;
		this.target = null;
		// While waiting, the trail stays where it was left, because follow is false.
		yield return new WaitForSeconds( this.timeOut );
		PoolManager.Pools["Enemy"].Despawn ( this.transform );
		}

}
/// <summary>
/// Scoring state for one level. Start loads it from PlayerPrefs, and it is saved again in
/// loadNewLevel or when the timer runs out.
/// </summary>
[Serializable]
   public class ScoreController : MonoBehaviour {
public int score;
public int cubeCount;
public float multiplier;
public long totalCubes;
public int blueCubes;
/// <summary>
/// Raw points gathered while chain is above 0. resetChain pays them out multiplied by chain and
/// multiplier.
/// </summary>
public float subScore;
/// <summary>
/// -1 means no chain. Each Chain call adds steps, and effects only start above 1.
/// </summary>
public float chain;
public float chainCountDown;
public float longestChain;
/// <summary>
/// Score thresholds for extra lives. lifeTier is the index of the next threshold still to pay.
/// </summary>
public int[] lifeUpTier;
public int lifeTier;
public int timer;
/// <summary>
/// Nonzero selects timed mode. lifeUp only runs when it is 0, and TimeUp only when it is exactly 1.
/// </summary>
public int isTimer;
public int timerStepsDown;
public int timerStepsUp;
public int maxTimer;
/// <summary>
/// Divisor that turns seconds left into the energy bar's length.
/// </summary>
public float timerMultiplier;
public LineRenderer energyLine;
public AudioSource energyLowAudio;
public bool energyLowPlay;
public Color energyColorBlue;
public Color energyColorYellow;
public Color energyColorRed;
public int yellowTimer;
public int redTimer;
public TextMesh scoreText;
public TextMesh multiText;
public TextMesh chainText;
public TextMesh chainScoreText;
public TextMesh lifeText;
public TextMesh customText;
public TextMesh centerText;
public Transform chainObj;
public Transform multiObj;
public Transform customObj;
public Transform centerObj;
public AudioSource chainEndSound;
public AudioSource chainUpSound;
/// <summary>
/// 0 selects the third-person camera with a field of view of 80, and 1 the first-person camera with
/// a field of view of 87.
/// </summary>
public int viewPoint;
public Player linkToPlayer;
public Renderer sciaObjMat;
public IntroText linktoIntroText;

/// <summary>
/// A coroutine so it can wait half a second before the intro text. GameObject.Find returns null
/// when no object is named "IntroText", and the GetComponent call on it would then throw.
/// </summary>
public IEnumerator Start (){
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		this.linktoIntroText = GameObject.Find("IntroText").GetComponent("IntroText") as IntroText;
		// Three Chain(1) calls take chain from -1 to 0, then 1, then 2, so the third consecutive
		// hit is the first to show "Chain X2".
		this.chain = -1;
		this.scoreText.text = "0";
		this.multiText.text = "1X";
		this.chainText.text = string.Empty;
		this.chainScoreText.text = string.Empty;
		this.customText.text = string.Empty;
		this.viewPoint = PlayerPrefs.GetInt("viewPoint");
		this.isTimer = PlayerPrefs.GetInt("isTimer");
		this.timerStepsUp = PlayerPrefs.GetInt("timerUp");
		this.timerStepsDown = PlayerPrefs.GetInt("timerDown");
		this.maxTimer = PlayerPrefs.GetInt("maxTimer");
		// The running score comes back from "hiScore", which loadNewLevel and Countdown write with
		// the current score.
		this.score = PlayerPrefs.GetInt("hiScore");
		this.multiplier = PlayerPrefs.GetFloat("multi");
		this.cubeCount = PlayerPrefs.GetInt("cubeCount");
		this.lifeTier = PlayerPrefs.GetInt("lifeTier");
		this.totalCubes = PlayerPrefs.GetInt("totalCubes");
		this.yellowTimer = PlayerPrefs.GetInt("yellowTimer");
		this.redTimer = PlayerPrefs.GetInt("redTimer");
		// Any viewPoint other than 0 or 1 leaves the camera as it is.
		if(this.viewPoint == 0){
			this.linkToPlayer.gameCamera.camera.fieldOfView = 80.0f;
			this.linkToPlayer.firstPerson = false;
			}
		else {
			if(this.viewPoint == 1){
				this.linkToPlayer.gameCamera.camera.fieldOfView = 87.0f;
				this.linkToPlayer.firstPerson = true;
				this.linkToPlayer.shipMesh.renderer.enabled = false;
				}

			}

		// Timed mode hides the lives text, draws the bar and ticks once per second, starting after
		// one second.
		if(this.isTimer != 0){
			this.timer = PlayerPrefs.GetInt("timer");
			this.lifeText.active = false;
			this.newTimer( 0 );
			this.InvokeRepeating("Countdown", 1.0f, 1.0f );
			}

		// Each divisor makes a full bar 6 units long: 180/30, 120/20 and 60/10 are all 6. Other
		// maxTimer values keep the divisor set in the inspector.
		switch( this.maxTimer ){
			case 180:
				this.timerMultiplier = 30.0f;
				break;
			case 120:
				this.timerMultiplier = 20.0f;
				break;
			case 60:
				this.timerMultiplier = 10.0f;
				break;
			}

		Debug.Log(this.score);
		this.newMultiplier();
		this.newScore();
		// Redraws the bar with the chosen divisor. Passing 1 skips the low-energy sound.
		this.newTimer( 1 );
		yield return new WaitForSeconds( 0.5f );
		this.StartCoroutine ("introText");
		}

/// <summary>
/// Ticks once per second. When the timer reaches 0 or less it stops, saves the cube total and the
/// score, and starts Player.endGame.
/// </summary>
public void Countdown (){
		--this.timer;
		this.newTimer( 0 );
		if(this.timer <= 0){
			this.CancelInvoke("Countdown");
			PlayerPrefs.SetInt("totalCubes", (int)this.totalCubes);
			PlayerPrefs.SetInt("hiScore", this.score);
			PlayerPrefs.Save();
			this.StartCoroutine ( this.linkToPlayer.endGame() );
			}

		}

public void StopTimer (){
		this.CancelInvoke("Countdown");
		}

public void StartTimer (){
		this.InvokeRepeating("Countdown", 1.0f, 1.0f );
		}

/// <summary>
/// Chain subScore gets the raw points, while score gets the points times the multiplier, truncated.
/// For example, 25 points at 3X adds 75.
/// </summary>
public void Score ( float points ){
		if(this.chain > 0){
			this.subScore = this.subScore + points;
			}

		points *= this.multiplier;
		this.score = (int)( this.score + points );
		this.lifeUp();
		this.newScore();
		}

/// <summary>
/// Each call cancels the pending payout and schedules a new one three seconds later. A chain
/// therefore ends three seconds after its last step.
/// </summary>
public void Chain ( float steps ){
		this.CancelInvoke("resetChain");
		this.chain = this.chain + steps;
		this.Invoke("resetChain", 3);
		if(this.chain > 1){
			this.chainObj.SendMessage ( "Scale" );
			this.chainUpSound.Play();
			this.newChain();
			this.checkChain();
			if(this.chain > this.longestChain){
				this.longestChain = this.chain;
				}

			}

		}

public void newScore (){
		// The "#,0" format adds group separators, for example 12345 becomes "12,345", and shows 0.
		this.scoreText.text = this.score.ToString("#,0");
		}

public void newMultiplier (){
		// multiplier is a float, and whole values print without decimals, so 3 shows as "3X".
		this.multiText.text = this.multiplier + "X";
		}

public void newChain (){
		this.chainText.text = "Chain X" + this.chain;
		}

public IEnumerator ResetChainText (){
		this.chainText.text = "Chain X" + this.chain;
		yield return new WaitForSeconds( 1.0f );
		this.chainText.text = string.Empty;
		}

/// <summary>
/// "#,#" shows 1500 as "1,500". Only positive payouts are shown, and the text clears after 1
/// second.
/// </summary>
public IEnumerator newChainScore ( float chainScore ){
		if(chainScore > 0){
			this.chainScoreText.text = chainScore.ToString("#,#");
			yield return new WaitForSeconds( 0.75f );
			this.chainObj.SendMessage ( "ScaleOut" );
			yield return new WaitForSeconds( 0.25f );
			this.chainScoreText.text = string.Empty;
			}

		}

/// <summary>
/// Pays out the chain now instead of after the three-second window.
/// </summary>
public void resetChainOnDead (){
		this.CancelInvoke("resetChain");
		this.resetChain();
		}

/// <summary>
/// Payout is subScore × chain × multiplier: 100 × 5 × 2 adds 1000. A chain of 1 or less pays
/// nothing, and its subScore is dropped when the state resets below.
/// </summary>
public void resetChain (){
		if(this.chain > 1){
			this.chainEndSound.Play();
			float cscore = this.subScore * this.chain * this.multiplier;
			this.score = (int)( this.score + cscore );
			this.lifeUp();
			this.StartCoroutine ("ResetChainText");
			this.StartCoroutine ( "newChainScore", cscore );
			this.newScore();
			this.chainObj.SendMessage ( "Scale" );
			}

		this.customText.text = string.Empty;
		this.customObj.SendMessage ( "ResetScale" );
		this.subScore = 0;
		this.chain = -1;
		}

public void ResetMultiplier (){
		this.multiplier = 1;
		this.cubeCount = 0;
		this.multiText.text = "1X";
		}

public void newLife ( float lives ){
		this.lifeText.text = lives.ToString();
		}

/// <summary>
/// The bar's end is at timer / timerMultiplier, so 90 seconds with divisor 20 gives 4.5. Red is
/// checked before yellow, so red wins wherever the two ranges overlap.
/// </summary>
public void newTimer ( int val ){
		energyLine.SetPosition(1, new Vector3(this.timer / timerMultiplier, 0.0f, 0.0f));
		if(this.timer <= this.redTimer) {
			this.energyLine.SetColors( this.energyColorRed, this.energyColorRed );
			}

		else {
			if(this.timer <= this.yellowTimer) {
				this.energyLine.SetColors( this.energyColorYellow, this.energyColorYellow );
				}

			else {
				this.energyLine.SetColors( this.energyColorBlue, this.energyColorBlue );
				}

			}

		// When val is not 1, 6 to 14 seconds left plays the warning on every second call and 5 or
		// less on every call. Driven by Countdown, that is every two seconds, then every second.
		if(val != 1){
			if(this.timer < 15 && this.timer > 5) {
				if(this.energyLowPlay) {
					this.energyLowAudio.Play();
					this.energyLowPlay = false;
					}

				else {
					this.energyLowPlay = true;
					}

				}

			else {
				if(this.timer <= 5) {
					this.energyLowAudio.Play();
					}

				}

			}

		}

/// <summary>
/// Pays each tier once and in order. With tiers {1000, 5000}, lifeTier 0 and a score of 6000, step
/// 0 adds a life and sets lifeTier to 1, then step 1 adds another.
/// </summary>
public void lifeUp (){
		if(this.isTimer == 0){
			for( int i = 0; i < this.lifeUpTier.Length; i++ ){
				if(this.score >= this.lifeUpTier[i]){
					if(this.lifeTier == i){
						++this.lifeTier;
						this.linkToPlayer.lifeNumber = this.linkToPlayer.lifeNumber + 1;
						this.newLife( this.linkToPlayer.lifeNumber );
						}

					}

				}

			}

		}

/// <summary>
/// The sum is truncated to int, so 50 + 2.7 gives 52, and the result is capped at maxTimer.
/// </summary>
public void TimeUp ( float val ){
		if(this.isTimer == 1){
			this.timer = (int)( this.timer + val );
			if(this.timer > this.maxTimer){
				this.timer = this.maxTimer;
				}

			this.newTimer( 1 );
			}

		}

/// <summary>
/// cubeCount restarts at 0 only on an upgrade, so each step needs a new run of cubes. From 1X, 10
/// cubes give 2X; reaching 10 again is skipped because the multiplier is already 2, and 30 give 3X.
/// After that it takes 40, then 50, and so on up to 9X, after which cubeCount just keeps growing.
/// </summary>
public void CubeUp (){
		++this.totalCubes;
		++this.cubeCount;
		this.CheckCubeAchievement();
		if(this.cubeCount == 10){
			if(this.multiplier < 2){
				this.multiplier = 2;
				this.newMultiplier();
				this.multiUp();
				this.cubeCount = 0;
				}

			}

		if(this.cubeCount == 30){
			if(this.multiplier < 3){
				this.multiplier = 3;
				this.newMultiplier();
				this.multiUp();
				this.cubeCount = 0;
				}

			}

		if(this.cubeCount == 40){
			if(this.multiplier < 4){
				this.multiplier = 4;
				this.newMultiplier();
				this.multiUp();
				this.cubeCount = 0;
				}

			}

		if(this.cubeCount == 50){
			if(this.multiplier < 5){
				this.multiplier = 5;
				this.newMultiplier();
				this.multiUp();
				this.cubeCount = 0;
				}

			}

		if(this.cubeCount == 60){
			if(this.multiplier < 6){
				this.multiplier = 6;
				this.newMultiplier();
				this.multiUp();
				this.cubeCount = 0;
				}

			}

		if(this.cubeCount == 70){
			if(this.multiplier < 7){
				this.multiplier = 7;
				this.newMultiplier();
				this.multiUp();
				this.cubeCount = 0;
				}

			}

		if(this.cubeCount == 80){
			if(this.multiplier < 8){
				this.multiplier = 8;
				this.newMultiplier();
				this.multiUp();
				this.cubeCount = 0;
				}

			}

		if(this.cubeCount == 90){
			if(this.multiplier < 9){
				this.multiplier = 9;
				this.newMultiplier();
				this.multiUp();
				this.cubeCount = 0;
				}

			}

		}

public void multiUp (){
		}

/// <summary>
/// chainUp, introText, CoreRevealed and Perfect all write centerText, so one that starts while
/// another is showing replaces its text.
/// </summary>
public IEnumerator chainUp (){
		this.centerText.text = "x" + this.chain;
		this.centerObj.SendMessage ( "Scale" );
		yield return new WaitForSeconds( 2 );
		this.centerObj.SendMessage ( "ScaleOut" );
		yield return new WaitForSeconds( 0.25f );
		this.centerText.text = string.Empty;
		}

public IEnumerator introText (){
		this.centerText.text = this.linktoIntroText.introText;
		this.centerObj.SendMessage ( "Scale" );
		yield return new WaitForSeconds( 2 );
		this.centerObj.SendMessage ( "ScaleOut" );
		yield return new WaitForSeconds( 0.25f );
		this.centerText.text = string.Empty;
		}

/// <summary>
/// Shows the chain banner at each multiple of 10 from 10 to 200. chain is truncated first, so 30.0
/// matches, while 35 and 210 do not.
/// </summary>
public void checkChain (){
		switch( (int)this.chain ){
			case 10:
				this.StartCoroutine ("chainUp");
				break;
			case 20:
				this.StartCoroutine ("chainUp");
				break;
			case 30:
				this.StartCoroutine ("chainUp");
				break;
			case 40:
				this.StartCoroutine ("chainUp");
				break;
			case 50:
				this.StartCoroutine ("chainUp");
				break;
			case 60:
				this.StartCoroutine ("chainUp");
				break;
			case 70:
				this.StartCoroutine ("chainUp");
				break;
			case 80:
				this.StartCoroutine ("chainUp");
				break;
			case 90:
				this.StartCoroutine ("chainUp");
				break;
			case 100:
				this.StartCoroutine ("chainUp");
				break;
			case 110:
				this.StartCoroutine ("chainUp");
				break;
			case 120:
				this.StartCoroutine ("chainUp");
				break;
			case 130:
				this.StartCoroutine ("chainUp");
				break;
			case 140:
				this.StartCoroutine ("chainUp");
				break;
			case 150:
				this.StartCoroutine ("chainUp");
				break;
			case 160:
				this.StartCoroutine ("chainUp");
				break;
			case 170:
				this.StartCoroutine ("chainUp");
				break;
			case 180:
				this.StartCoroutine ("chainUp");
				break;
			case 190:
				this.StartCoroutine ("chainUp");
				break;
			case 200:
				this.StartCoroutine ("chainUp");
				break;
			}

		}

public IEnumerator CoreRevealed (){
		this.centerText.text = "core revealed";
		this.centerObj.SendMessage ( "Scale" );
		yield return new WaitForSeconds( 2 );
		this.centerObj.SendMessage ( "ScaleOut" );
		yield return new WaitForSeconds( 0.25f );
		this.centerText.text = string.Empty;
		}

/// <summary>
/// Picks the "perfect chain" text when longestChain + 1 equals blueCubes; otherwise shows plain
/// "core destroyed".
/// </summary>
public IEnumerator Perfect (){
		if(this.longestChain + 1 == this.blueCubes){
			this.centerText.text = "core destroyed\nperfect chain!";
			this.centerObj.SendMessage ( "Scale" );
			yield return new WaitForSeconds( 2 );
			this.centerObj.SendMessage ( "ScaleOut" );
			yield return new WaitForSeconds( 0.25f );
			this.centerText.text = string.Empty;
			}

		else {
			this.centerText.text = "core destroyed";
			this.centerObj.SendMessage ( "Scale" );
			yield return new WaitForSeconds( 2 );
			this.centerObj.SendMessage ( "ScaleOut" );
			yield return new WaitForSeconds( 0.25f );
			this.centerText.text = string.Empty;
			}

		}

/// <summary>
/// Stops the timer and the chain window, then pays out any open chain so its points are in the
/// saved score. It starts Player.EndLevel, adds the level bonus time capped at maxTimer, saves, and
/// loads the next scene after a delay.
/// </summary>
public void loadNewLevel ( string lvl ){
		Debug.Log("NewLevelCalled");
		this.CancelInvoke("Countdown");
		this.CancelInvoke("resetChain");
		this.resetChain();
		this.StartCoroutine ( this.linkToPlayer.EndLevel() );
		if(this.isTimer != 0){
			this.timer += this.timerStepsUp;
			if(this.timer > this.maxTimer){
				this.timer = this.maxTimer;
				}

			this.newTimer( 0 );
			}

		// Saves the current view mode so the next level's Start restores the same camera.
		if(this.linkToPlayer.firstPerson){
			PlayerPrefs.SetInt("viewPoint", 1);
			}

		else {
			if(!this.linkToPlayer.firstPerson){
				PlayerPrefs.SetInt("viewPoint", 0);
				}

			}

		PlayerPrefs.SetInt("timer", this.timer);
		PlayerPrefs.SetInt("Lives", this.linkToPlayer.lifeNumber);
		PlayerPrefs.SetInt("hiScore", this.score);
		PlayerPrefs.SetFloat("multi", this.multiplier);
		PlayerPrefs.SetInt("cubeCount", this.cubeCount);
		PlayerPrefs.SetInt("lifeTier", this.lifeTier);
		PlayerPrefs.SetInt("totalCubes", (int)this.totalCubes);
		PlayerPrefs.Save();
		Debug.Log("NewLevelLoading");
		this.StartCoroutine ( "LoadNow", lvl );
		}

/// <summary>
/// Waits 1 second, shows the core message, then waits 3.9 seconds more, so the scene loads about
/// 4.9 seconds after the call.
/// </summary>
public IEnumerator LoadNow ( string lvl ){
		yield return new WaitForSeconds( 1 );
		this.StartCoroutine ("Perfect");
		yield return new WaitForSeconds( 3.9f );
		this.CheckLevelAchievement(lvl);
		Application.LoadLevel(lvl);
		}

/// <summary>
/// Maps scene names "Def1" to "Def12" to level achievements and "Restart" to "finishLevel13". Any
/// other name reports nothing.
/// </summary>
public void CheckLevelAchievement ( string val ){
		switch( val ){
			case "Def1":
				this.ReportAchievement("finishLevel1");
				break;
			case "Def2":
				this.ReportAchievement("finishLevel2");
				break;
			case "Def3":
				this.ReportAchievement("finishLevel3");
				break;
			case "Def4":
				this.ReportAchievement("finishLevel4");
				break;
			case "Def5":
				this.ReportAchievement("finishLevel5");
				break;
			case "Def6":
				this.ReportAchievement("finishLevel6");
				break;
			case "Def7":
				this.ReportAchievement("finishLevel7");
				break;
			case "Def8":
				this.ReportAchievement("finishLevel8");
				break;
			case "Def9":
				this.ReportAchievement("finishLevel9");
				break;
			case "Def10":
				this.ReportAchievement("finishLevel10");
				break;
			case "Def11":
				this.ReportAchievement("finishLevel11");
				break;
			case "Def12":
				this.ReportAchievement("finishLevel12");
				break;
			case "Restart":
				this.ReportAchievement("finishLevel13");
				break;
			}

		}

/// <summary>
/// Exact matches on the running total, which CubeUp raises by one at a time, so the total lands on
/// each threshold exactly once on its way up.
/// </summary>
public void CheckCubeAchievement (){
		switch( this.totalCubes ){
			case 50:
				this.ReportAchievement("50cubes");
				break;
			case 100:
				this.ReportAchievement("100cubes");
				break;
			case 1500:
				this.ReportAchievement("1500cubes");
				break;
			case 5000:
				this.ReportAchievement("5000cubes");
				break;
			case 10000:
				this.ReportAchievement("10000cubes");
				break;
			case 15000:
				this.ReportAchievement("15000cubes");
				break;
			case 20000:
				this.ReportAchievement("20000cubes");
				break;
			case 25000:
				this.ReportAchievement("25000cubes");
				break;
			case 50000:
				this.ReportAchievement("50000cubes");
				break;
			case 100000:
				this.ReportAchievement("100000cubes");
				break;
			case 250000:
				this.ReportAchievement("250000cubes");
				break;
			case 500000:
				this.ReportAchievement("500000cubes");
				break;
			case 1000000:
				this.ReportAchievement("1000000cubes");
				break;
			}

		}

/// <summary>
/// Same reporting as RestartScript: an "iOS" suffix on iPhone, progress 100, and the result
/// ignored.
/// </summary>
public void ReportAchievement ( string val ){
		if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer){
			val = val + "iOS";
			}

		UnityEngine.Social.ReportProgress(val, 100.0f, delegate (  bool  result ) {
			});
		}

}
