/*
 * Plays the opening slideshow as one coroutine: four scene images cross-fade in turn, the last
 * fades to nothing, the use-pad image fades in, and the Introstory scene loads. Each stage is
 * awaited with yield return StartCoroutine, so stages never overlap, and each finished scene's
 * renderer is switched off. It also writes default Music and AudioEffects values when none are
 * saved.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {

	// Use this for initialization
	public IEnumerator Start () {
		
		// Stays hidden until SlidePad enables it again before fading it in.
		usePad.renderer.enabled = false;
			if(!PlayerPrefs.HasKey("Music")) PlayerPrefs.SetInt("Music",10);
			if(!PlayerPrefs.HasKey("AudioEffects")) PlayerPrefs.SetInt("AudioEffects",10);
			// Every image starts transparent, so only scene1, made opaque after 0.75 seconds,
			// shows at first.
			scene1.renderer.material.SetColor("_TintColor", transp);
			scene2.renderer.material.SetColor("_TintColor", transp);
			scene3.renderer.material.SetColor("_TintColor", transp);
			scene4.renderer.material.SetColor("_TintColor", transp);
			usePad.renderer.material.SetColor("_TintColor", transp);
			yield return new WaitForSeconds (0.75f);
			scene1.renderer.material.SetColor("_TintColor", opaque);
			yield return new WaitForSeconds (3);
			// The whole run takes roughly 0.75 + 3 + three 2-second fades with 0.1-second gaps +
			// 1.5 + 2 + 1, about 14.5 seconds.
			yield return StartCoroutine(SlideOne());
			yield return new WaitForSeconds (0.1f);
			yield return StartCoroutine(SlideTwo());
			yield return new WaitForSeconds (0.1f);
			yield return StartCoroutine(SlideThree());
			yield return new WaitForSeconds (0.1f);
			yield return StartCoroutine(SlideBlack());
			yield return StartCoroutine(SlidePad());
			yield return new WaitForSeconds (1);
			Application.LoadLevel("Introstory");
	}

	public Transform scene1;
	public Transform scene2;
	public Transform scene3;
	public Transform scene4;
	public Transform usePad;
	public Color opaque;
	public Color transp;

	/// <summary>
	/// Fades scene1 from transparent to opaque over about one second.
	/// </summary>
	public IEnumerator SlideIntro ()
	{
		float i = 0.0f;
		Color colorTwo = transp;
		float rate = 1.0f/1.0f;	
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			colorTwo = Color.Lerp(colorTwo, opaque ,i);
			scene1.renderer.material.SetColor("_TintColor", colorTwo);
			if (i < 1.0f) yield return null;
	}		
}

	public IEnumerator SlideOne ()
	{
		float i = 0.0f;
		Color colorOne = opaque;
		Color colorTwo = transp;
		// A rate of 1/2 makes i reach 1 after about 2 seconds; because each colour lerps from its
		// current value by a growing i, most of the fade happens early, and the exact target is
		// reached on the last step.
		float rate = 1.0f/2.0f;	
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, transp ,i);
			colorTwo = Color.Lerp(colorTwo, opaque ,i);
			scene1.renderer.material.SetColor("_TintColor", colorOne);
			scene2.renderer.material.SetColor("_TintColor", colorTwo);
			if (i < 1.0f) yield return null;
	}
		// Hides the faded scene so it can't draw over the next one.
		scene1.renderer.enabled = false;	
}
	public IEnumerator SlideTwo ()
	{
		float i = 0.0f;
		Color colorOne = opaque;
		Color colorTwo = transp;
		float rate = 1.0f/2.0f;	
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, transp ,i);
			colorTwo = Color.Lerp(colorTwo, opaque ,i);
			scene2.renderer.material.SetColor("_TintColor", colorOne);
			scene3.renderer.material.SetColor("_TintColor", colorTwo);
			if (i < 1.0f) yield return null;
	}	
		scene2.renderer.enabled = false;	
		
}
	public IEnumerator SlideThree ()
	{
		float i = 0.0f;
		Color colorOne = opaque;
		Color colorTwo = transp;
		float rate = 1.0f/2.0f;	
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, transp ,i);
			colorTwo = Color.Lerp(colorTwo, opaque ,i);
			scene3.renderer.material.SetColor("_TintColor", colorOne);
			scene4.renderer.material.SetColor("_TintColor", colorTwo);
			if (i < 1.0f) yield return null;
	}
		scene3.renderer.enabled = false;	
}
	public IEnumerator SlideBlack ()
	{
		float i = 0.0f;
		Color colorTwo = opaque;
		float rate = 1.0f/1.5f;	
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			colorTwo = Color.Lerp(colorTwo, transp ,i);
			scene4.renderer.material.SetColor("_TintColor", colorTwo);
			if (i < 1.0f) yield return null;
		}
		scene4.renderer.enabled = false;	
	}
	public IEnumerator SlidePad ()
{	usePad.renderer.enabled = true;
	usePad.renderer.material.SetColor("_TintColor", transp);
		float i = 0.0f;
		Color colorTwo = transp;
		float rate = 1.0f/2.0f;	
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			colorTwo = Color.Lerp(colorTwo, opaque ,i);
			usePad.renderer.material.SetColor("_TintColor", colorTwo);
			if (i < 1.0f) yield return null;
	}	
		
}
	/// <summary>
	/// Cross-fades scene4 into the use-pad image over about two seconds, without enabling the pad's
	/// renderer.
	/// </summary>
	public IEnumerator SlideFour ()
	{
		float i = 0.0f;
		Color colorOne = opaque;
		Color colorTwo = transp;
		float rate = 1.0f/2.0f;	
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			colorOne = Color.Lerp(colorOne, transp ,i);
			colorTwo = Color.Lerp(colorTwo, opaque ,i);
			scene4.renderer.material.SetColor("_TintColor", colorOne);
			usePad.renderer.material.SetColor("_TintColor", colorTwo);
			if (i < 1.0f) yield return null;
	}	
		
}
}
