using UnityEngine;
using System.Collections;

/// <summary>
/// Caption of the story and outro scenes. IntroStory and Outro switch its renderer off at start and
/// then send FadeIn and FadeOut.
/// </summary>
public class TextFade : MonoBehaviour 
{
	public Color opaque;
	public Color transp;
	public float fadeTime;

	public IEnumerator FadeIn()
	{
		renderer.enabled = true;
		yield return StartCoroutine(Fade(transp, opaque));
	}

	public IEnumerator FadeOut()
	{
		yield return StartCoroutine(Fade(opaque, transp));
		renderer.enabled = false;
	}

	public IEnumerator Fade(Color from, Color to)
	{
		float i = 0.0f;
		float rate = 1.0f / fadeTime;
		while (i < 1.0f)
		{
			i += Time.deltaTime * rate;
			renderer.material.color = Color.Lerp(from, to, i);
			if(i >= 1.0f){
				break;
			}
			yield return null;
		}
	}
}
