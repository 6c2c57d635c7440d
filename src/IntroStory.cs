/*
 * Plays the opening story as a timed slideshow and then loads the "Start" level. Start sizes the
 * orthographic camera for the screen's aspect ratio, spawns the music object if none is present,
 * hides scenes 2 to 5 and every text, then launches IntroSequence. IntroSequence runs the slide
 * coroutines one after another, waiting for each to finish and pausing between them. Each slide
 * fades the "_TintColor" of scene quads, enables the next scene before its fade and disables the
 * previous one afterwards. Text and motion are triggered by sending "FadeIn", "FadeOut" and
 * "MoveObj" messages to the referenced objects.
 */
using UnityEngine;
using System.Collections;

public class IntroStory : MonoBehaviour 
{
	/// <summary>
	/// Scene quads shown in order. Each needs a renderer whose material has a "_TintColor"
	/// property, and scene1, scene2, scene4 and scene5 also receive "MoveObj".
	/// </summary>
	public Transform scene1;
	public Transform scene2;
	public Transform scene3;
	public Transform scene4;
	public Transform scene5;
	
	/// <summary>
	/// storyFront fades out at the start, storyBack fades in at the very end, and storyWhite is the
	/// white flash between the third and fourth scenes.
	/// </summary>
	public Transform storyFront;
	public Transform storyBack;
	public Transform storyWhite;

	/// <summary>
	/// These objects must answer "FadeIn" and "FadeOut". SendMessage with its default options logs
	/// an error when no component on the object has the method.
	/// </summary>
	public Transform text1;
	public Transform text1a;
	public Transform text2;
	public Transform text3;
	public Transform text4;
	public Transform text5;
	
	public Color opaque;
	public Color transp;
	
	public Color opaqueWhite;
	public Color transpWhite;

	/// <summary>
	/// Orthographic size endpoints used only by ZoomIn and ZoomOut.
	/// </summary>
	public float cameraSizeOne;
	public float cameraSizeTwo;
	
	/// <summary>
	/// Rewritten by changeFOV on every Start, so values set in the inspector do not last.
	/// </summary>
	public float cameraAspect;
	public string cameraString;

	public GameObject Music;
	
	public void Start()
	{
		changeFOV();
		
		// Instantiate names its copy "<prefab name>(Clone)", so this check skips spawning while an
		// earlier copy still exists.
		if(!GameObject.Find("Music(Clone)")){
			Instantiate(Music);
		}
		
		// Scenes 2 to 5 start transparent and disabled, so only scene1 shows at first.
		scene2.renderer.material.SetColor("_TintColor", transp);
		scene3.renderer.material.SetColor("_TintColor", transp);
		scene4.renderer.material.SetColor("_TintColor", transp);
		scene5.renderer.material.SetColor("_TintColor", transp);
		
		scene2.renderer.enabled=false;
		scene3.renderer.enabled=false;
		scene4.renderer.enabled=false;
		scene5.renderer.enabled=false;
		
		text1.renderer.enabled=false;
		text1a.renderer.enabled=false;
		text2.renderer.enabled=false;
		text3.renderer.enabled=false;
		text4.renderer.enabled=false;
		text5.renderer.enabled=false;
		
		StartCoroutine(IntroSequence());

	}
	
	/// <summary>
	/// Each yield on StartCoroutine waits for that slide to finish, so pauses add to fade times:
	/// 2+1+5+1+6+1+3+2.5+6+1+7+1, about 36.5 s before "Start" loads.
	/// </summary>
	public IEnumerator IntroSequence()
	{
		yield return StartCoroutine(SlideIntro());
		yield return new WaitForSeconds(1);
		SlideIntroA();
		yield return new WaitForSeconds(5);
		yield return StartCoroutine(SlideOne());
		yield return new WaitForSeconds(6);
		yield return StartCoroutine(SlideTwo());
		yield return new WaitForSeconds(3);
		yield return StartCoroutine(SlideWhite());
		yield return new WaitForSeconds(6);
		yield return StartCoroutine(SlideFour());
		yield return new WaitForSeconds(7);
		yield return StartCoroutine(SlideFive());
		Application.LoadLevel("Start");
	}

	/// <summary>
	/// After a 1 s delay, changes the orthographic size linearly from cameraSizeOne to
	/// cameraSizeTwo over about 5 s (rate 0.2). It then holds for 2 s, so a caller yielding on it
	/// waits about 8 s.
	/// </summary>
	public IEnumerator ZoomIn()
	{
		yield return new WaitForSeconds(1);
		float i = 0.0f;
		float rate = 0.2f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			camera.orthographicSize = Mathf.Lerp(cameraSizeOne, cameraSizeTwo, i);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
		yield return new WaitForSeconds(2);
	}
	
	/// <summary>
	/// Same as ZoomIn in reverse, with rate 1/6, so the change takes about 6 s and the whole
	/// coroutine about 9 s.
	/// </summary>
	public IEnumerator ZoomOut()
	{
		yield return new WaitForSeconds(1);
		float i = 0.0f;
		float rate = 0.16666667f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			camera.orthographicSize = Mathf.Lerp(cameraSizeTwo, cameraSizeOne, i);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
		yield return new WaitForSeconds(2);
	}
	
	#region Slide1
	public IEnumerator SlideIntro()
	{
		text1.SendMessage("FadeIn");
		scene1.SendMessage("MoveObj");
		float i = 0.0f;
		Color colorOne = opaque;
		float rate = 0.5f;
		while (i < 1.0f)
        {
			// i grows by elapsed time times rate, so the fade lasts about 1/rate seconds, here 2
			// s. Breaking before the yield ends the coroutine on the frame that reaches 1.
			i += Time.deltaTime * rate;
			// colorOne feeds back into its own Lerp, which front-loads the fade. For example, with
			// steps at i = 0.25 and then 0.5, only 0.75 × 0.5 = 0.375 of the distance remains, not
			// 0.5. Lerp clamps t, so the last pass lands exactly on transp.
			colorOne = Color.Lerp(colorOne, transp, i);
			storyFront.renderer.material.SetColor("_TintColor", colorOne);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
	}
	
	public void SlideIntroA()
	{
		text1a.SendMessage("FadeIn");
	}
	#endregion Slide1
	
	#region Slide2
	/// <summary>
	/// Cross-fades scene1 out and scene2 in over about 1 s while scene2 starts moving. text2 fades
	/// in only after the cross-fade, and scene1 is disabled once it is fully transparent.
	/// </summary>
	public IEnumerator SlideOne()
	{
		text1.SendMessage("FadeOut");
		text1a.SendMessage("FadeOut");
		
		scene2.renderer.enabled = true;
		float i = 0.0f;
		Color colorOne = opaque;
		Color colorTwo = transp;
		scene2.SendMessage("MoveObj");
		float rate = 1.0f;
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
		
		text2.SendMessage("FadeIn");
		scene1.renderer.enabled = false;
	}
	#endregion Slide2
	
	#region Slide3
	/// <summary>
	/// Unlike SlideOne, text3 fades in at the start, together with the 1 s cross-fade from scene2
	/// to scene3.
	/// </summary>
	public IEnumerator SlideTwo()
	{
		text2.SendMessage("FadeOut");
		text3.SendMessage("FadeIn");
		scene3.renderer.enabled = true;
		float i = 0.0f;
		Color colorOne = opaque;
		Color colorTwo = transp;
		float rate = 1.0f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, transp, i);
			colorTwo = Color.Lerp(colorTwo, opaque, i);
			scene2.renderer.material.SetColor("_TintColor", colorOne);
			scene3.renderer.material.SetColor("_TintColor", colorTwo);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
		scene2.renderer.enabled=false;
	}
	#endregion Slide3
	
	#region SlideWhite
	/// <summary>
	/// Fades storyWhite in over about 1.5 s (rate 2/3). Then, while it covers the screen, scene3 is
	/// replaced by scene4, and the white fades out over 1 s while scene4 fades in.
	/// </summary>
	public IEnumerator SlideWhite()
	{
		text3.SendMessage("FadeOut");
		float i = 0.0f;
		Color colorOne = transpWhite;
		float rate = 0.66666667f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, opaqueWhite, i);
			storyWhite.renderer.material.SetColor("_TintColor", colorOne);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
		// The white overlay is opaque here, so scene3 vanishing and scene4 appearing are hidden.
		scene3.renderer.enabled = false;
		scene4.renderer.enabled = true;
		scene3.renderer.material.SetColor("_TintColor", transp);
		scene4.SendMessage("MoveObj");
		Color colorTwo = transp;
		i = 0.0f;
		rate = 1.0f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			// colorOne continues from the opaque white reached by the first loop.
			colorOne = Color.Lerp(colorOne, transpWhite, i);
			colorTwo = Color.Lerp(colorTwo, opaque, i);
			storyWhite.renderer.material.SetColor("_TintColor", colorOne);
			scene4.renderer.material.SetColor("_TintColor", colorTwo);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
		text4.SendMessage("FadeIn");
		scene3.renderer.enabled=false;
	}
	
	/// <summary>
	/// Fades storyWhite from opaqueWhite to transpWhite over about 1 s, with no scene change.
	/// </summary>
	public IEnumerator SlideWhiteOut()
	{
		float i = 0.0f;
		Color colorOne = opaqueWhite;
		float rate = 1.0f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, transpWhite, i);
			storyWhite.renderer.material.SetColor("_TintColor", colorOne);
		    if(i >= 1.0f){
			   break;
			}
			yield return null;
		}
	}

	#endregion SlideWhite
	
	#region Slide3
	/// <summary>
	/// Moves scene4's tint toward opaque over about 1 s. scene4 must already be enabled for the
	/// change to show.
	/// </summary>
	public IEnumerator SlideThree()
	{
		float i = 0.0f;
		Color colorOne = opaque;
		Color colorTwo = transp;
		float rate = 1.0f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, transp, i);
			colorTwo = Color.Lerp(colorTwo, opaque, i);
			scene4.renderer.material.SetColor("_TintColor", colorTwo);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
	}
	#endregion Slide3
	
	#region Slide4
	/// <summary>
	/// Cross-fades scene4 to scene5 over about 1 s while scene5 moves. text5 appears after the
	/// cross-fade.
	/// </summary>
	public IEnumerator SlideFour()
	{
		text4.SendMessage("FadeOut");
		scene5.renderer.enabled = true;
		float i = 0.0f;
		Color colorOne = opaque;
		Color colorTwo = transp;
		scene5.SendMessage("MoveObj");
		float rate = 1.0f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, transp, i);
			colorTwo = Color.Lerp(colorTwo, opaque, i);
			scene4.renderer.material.SetColor("_TintColor", colorOne);
			scene5.renderer.material.SetColor("_TintColor", colorTwo);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
		text5.SendMessage("FadeIn");
		scene4.renderer.enabled=false;
	}
	
	/// <summary>
	/// scene5 fades out while storyBack fades in. scene5 stays enabled because IntroSequence loads
	/// the next level right after.
	/// </summary>
	public IEnumerator SlideFive()
	{
		text5.SendMessage("FadeOut");
		float i = 0.0f;
		Color colorOne = opaque;
		Color colorTwo = transp;
		float rate = 1.0f;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, transp, i);
			colorTwo = Color.Lerp(colorTwo, opaque, i);
			scene5.renderer.material.SetColor("_TintColor", colorOne);
			storyBack.renderer.material.SetColor("_TintColor", colorTwo);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
	}
	#endregion Slide4
	
	#region ChangeFOV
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
		// The aspect is formatted with two decimals in the invariant culture, so the cases match
		// in any locale. For example, 1920/1080 = 1.7777… gives "1.78", and 2048/1536 gives
		// "1.33".
		switch(cameraString){
			case "1.78":
			case "1.77":
				camera.orthographicSize = 43.3f;
			break;
			case "1.60":
				camera.orthographicSize = 47.900623f;
			break;
			case "1.33":
				camera.orthographicSize = 57.620000f;
			break;
			case "1.50":
				camera.orthographicSize = 51.0940000f;
			break;
			case "1.25":
				camera.orthographicSize = 61.31280000f;
			break;
			// Any other ratio, including a portrait screen below 1, keeps the orthographic size
			// set in the scene.
			default:
			break;
		}
	}
	
	public float FindCameraAspect()
	{
		// Multiplying by 1.0f first forces float division. Integer division would turn 1024/768
		// into 1.
		return 1.0f * Screen.width / Screen.height;
	}
	#endregion
}
