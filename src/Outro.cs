/*
 * Runs the ending sequence, records completion progress and unlocks the next speed tier, then
 * returns to "Def0" on input. Start first calls ReStart, which reports achievements and rewrites
 * the timer settings in PlayerPrefs for the new run. Then the white overlay fades out, three texts
 * appear and fade, scene1 fades into scene2, text2 flashes, white fades back in and the last texts
 * appear. Only then does canContinue turn true, letting Update leave on any key or touch.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections;

public class Outro : MonoBehaviour 
{
	public Transform scene1;
	public Transform scene2;
	
	public Transform storyWhite;
	
	public Transform text1;
	public Transform text1a;
	public Transform text1b;
	public Transform text2;
	public Transform text3;
	public Transform text4;
	public TextMesh speedText;
	
	public Color opaque;
	public Color transp;
	
	public Color opaqueWhite;
	public Color transpWhite;

	public float cameraAspect;
	public string cameraString;
	
	/// <summary>
	/// Stays false until the whole sequence has played, so input during the slides is ignored.
	/// </summary>
	public bool canContinue = false;
	
	/// <summary>
	/// These mirror PlayerPrefs keys that ReStart reads, adjusts and writes back.
	/// </summary>
	public int run;
	public int runUnlocked;
	public int timeLeft;
	
	public int timerUp;
	public int maxTimer;
	public int continueTimer;
	
	public int yellowTimer;
	public int redTimer;
	
	public int cont;
		
	public IEnumerator Start()
	{
		// Enables Game Center's own banner for completed achievements before ReStart reports any.
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);

		changeFOV();
		text1.renderer.enabled = false;
		text1a.renderer.enabled = false;
		text1b.renderer.enabled = false;
		text2.renderer.enabled = false;
		text3.renderer.enabled = false;
		text4.renderer.enabled = false;
		ReStart();
		scene1.renderer.material.SetColor("_TintColor", opaque);
		scene2.renderer.material.SetColor("_TintColor", transp);
		// storyWhite starts opaque, so the scene first appears out of white through WhiteOut.
		storyWhite.renderer.material.SetColor("_TintColor", opaqueWhite);

		yield return StartCoroutine(WhiteOut());
		
		text1.SendMessage("FadeIn");
		yield return new WaitForSeconds(3.0f);
		text1a.SendMessage("FadeIn");
		yield return new WaitForSeconds(3.0f);
		text1b.SendMessage("FadeIn");
		yield return new WaitForSeconds(5.0f);
		text1.SendMessage("FadeOut");
		text1a.SendMessage("FadeOut");
		text1b.SendMessage("FadeOut");
		yield return StartCoroutine(SlideOne());
		yield return new WaitForSeconds(1.0f);
		text2.SendMessage("FadeIn");
		yield return new WaitForSeconds(2.0f);
		text2.SendMessage("FadeOut");
		yield return StartCoroutine(WhiteIn());
		text3.SendMessage("FadeIn");
		yield return new WaitForSeconds(0.5f);
		text4.SendMessage("FadeIn");
		canContinue = true;
	}
	
	public void Update()
	{
		// && binds tighter than ||, so both the key branch and the touch branch require
		// canContinue.
		if(Input.anyKey && canContinue || Input.touchCount > 0 && canContinue){
			Application.LoadLevel("Def0");	
		}
	}

	public void ReStart()
	{
		ReportAchievement("finishTheGame");
		// GetInt returns 0 for a missing key, so with no "continued" record the no-continue
		// achievement is also reported.
		cont = PlayerPrefs.GetInt("continued");
		if(cont == 0)
			ReportAchievement("finishNoContinue");
		
		timeLeft = PlayerPrefs.GetInt("timer");
		runUnlocked = PlayerPrefs.GetInt("runUnlocked");
		run = PlayerPrefs.GetInt("Run");
		// For example, a stored Run of 0 becomes 1, the insane tier. A stored 3 becomes 4, is
		// capped back to 3 and reports "infiniteloop".
		run += 1;
		if(run > 3){
			run = 3;
			ReportAchievement("infiniteloop");
		}
		// runUnlocked is only ever raised, never lowered.
		if(run > runUnlocked){
			PlayerPrefs.SetInt("runUnlocked", run);
		}
		
		if(run == 1){
			speedText.text = "new speed unlocked: insane";
			ReportAchievement("insane");
			timerUp = 15;
			maxTimer = 120;
			continueTimer = 45;
			yellowTimer = 30;
			redTimer = 15;
			
			// The saved time is raised to at least continueTimer. For example, on run 2 a saved 12
			// becomes 30.
			if(timeLeft < continueTimer){
				timeLeft = continueTimer;
			}
		}
		else if(run == 2){
			speedText.text = "new speed unlocked: soundspeed";
			ReportAchievement("soundspeed");
			timerUp = 10;
			maxTimer = 60;
			continueTimer = 30;
			yellowTimer = 25;
			redTimer = 15;
			
			if(timeLeft < continueTimer){
				timeLeft = continueTimer;
			}
		}
		else if(run == 3){
			speedText.text = "new speed unlocked: futuridium!";
			ReportAchievement("futuridium");
			timerUp = 10;
			maxTimer = 60;
			continueTimer = 20;
			yellowTimer = 25;
			redTimer = 15;
			
			if(timeLeft < continueTimer){
				timeLeft = continueTimer;
			}
		}
		
		PlayerPrefs.SetInt("timerUp", timerUp);
		PlayerPrefs.SetInt("maxTimer", maxTimer);
		PlayerPrefs.SetInt("timer", timeLeft);
		PlayerPrefs.SetInt("Run", run);
		PlayerPrefs.SetInt("continueTimer", continueTimer);
		PlayerPrefs.SetInt("yellowTimer", yellowTimer);
		PlayerPrefs.SetInt("redTimer", redTimer);
		// Save writes the keys to storage now, not only when the application quits.
		PlayerPrefs.Save();
	}
	
	//Move from one Story slide to the next
	public IEnumerator WhiteIn()
	{
		float i = 0.0f;
		Color colorOne = transpWhite;
		float rate = 0.66666667f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			// Unlike SlideOne, this interpolates from fixed endpoints, so the fade is linear over
			// about 1.5 s.
			colorOne = Color.Lerp(transpWhite, opaqueWhite, i);
			storyWhite.renderer.material.SetColor("_TintColor", colorOne);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
	}
	
	//Move from one Story slide to the next
	public IEnumerator WhiteOut()
	{
		float i = 0.0f;
		Color colorOne = opaqueWhite;
		float rate = 0.66666667f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(opaqueWhite, transpWhite, i);
			storyWhite.renderer.material.SetColor("_TintColor", colorOne);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
	}

	/// <summary>
	/// Fades scene1 out and scene2 in over about 2 s, using the same front-loaded feedback Lerp as
	/// the intro slides, then disables scene1.
	/// </summary>
	public IEnumerator SlideOne()
	{
		float i = 0.0f;
		Color colorOne = opaque;
		Color colorTwo = transp;
		float rate = 0.5f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, transp, i);
			colorTwo = Color.Lerp(colorTwo, opaque, i);
			scene1.renderer.material.SetColor("_TintColor", colorOne);
			scene2.renderer.material.SetColor("_TintColor", colorTwo);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
		scene1.renderer.enabled = false;
	}
	
	#region changeFOV
	public void changeFOV(){
		cameraAspect = FindCameraAspect();
		//Set FOV properly
		//iPhone 5  ==  1.77777777777778   FOV: 43.30
		//Ipad   ==  1.33333333333333   FOV: 57.62
		//iPhone 4   ==  1.6   FOV: 47.90062303
		//Most Androids == 1.5    FOV: 51.09400000
		//Windows 1.25  FOV: 61.31280000
		//get rid of long decimals on cameraAspect
		cameraString = cameraAspect.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
		// Same aspect-to-size table as the intro. Unlisted ratios keep the scene's orthographic
		// size.
		switch(cameraString){
			case "1.78":
			case "1.77":
				camera.orthographicSize = 43.3f;
			break;
			case "1.60":
				camera.orthographicSize = 47.900623f;
			break;
			case "1.33":
				camera.orthographicSize = 57.62f;
			break;
			case "1.50":
				camera.orthographicSize = 51.094f;
			break;
			case "1.25":
				camera.orthographicSize = 61.31280000f;
			break;
			default:
			break;
		}
	}
	
	public float FindCameraAspect()
	{
		return 1.0f * Screen.width / Screen.height;
	}
		#endregion
		
	/// <summary>
	/// Reports 100 percent progress, which completes the achievement. The callback ignores its
	/// result, so a failed report goes unnoticed.
	/// </summary>
	public void ReportAchievement(string val)
	{
		// Platform specific achievements mean that android and iphone will be tracked seperately
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			val = val + "iOS";
		}
		Social.ReportProgress(val, 100.0f, delegate(bool result){ });
	}
}
