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
		yield return StartCoroutine(Fade(renderer, transp, opaque, fadeTime));
	}

	public IEnumerator FadeOut()
	{
		yield return StartCoroutine(Fade(renderer, opaque, transp, fadeTime));
		renderer.enabled = false;
	}

	/// <summary>
	/// Fades the renderer's material colour over time seconds; CameraFade fades its overlay with it.
	/// </summary>
	public static IEnumerator Fade(Renderer target, Color from, Color to, float time)
	{
		float i = 0.0f;
		float rate = 1.0f / time;
		while (i < 1.0f)
		{
			i += Time.deltaTime * rate;
			target.material.color = Color.Lerp(from, to, i);
			if(i >= 1.0f){
				break;
			}
			yield return null;
		}
	}
}
