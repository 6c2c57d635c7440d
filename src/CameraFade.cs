using UnityEngine;
using System.Collections;

/// <summary>
/// Screen overlay (the level's fadeCamera, the menu's whitePlane) that fades the view in from
/// fadeColor or out to it. The clear end is fadeColor with no alpha. After a FadeIn only the
/// overlay's renderer is switched off: the object stays on, because an inactive object receives no
/// message and the Player sends FadeOut or FadeOutNoDisable to it later.
/// </summary>
public class CameraFade : MonoBehaviour 
{
	public Color fadeColor;
	public float fadeTime;

	public IEnumerator FadeIn()
	{
		gameObject.SetActive(true);
		renderer.enabled = true;
		yield return StartCoroutine(TextFade.Fade(renderer, fadeColor, Clear(), fadeTime));
		renderer.enabled = false;
	}

	/// <summary>
	/// A scene change follows it, so the overlay is switched off at the end.
	/// </summary>
	public IEnumerator FadeOut()
	{
		renderer.enabled = true;
		yield return StartCoroutine(TextFade.Fade(renderer, Clear(), fadeColor, fadeTime));
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Leaves the overlay on, so that a later FadeIn (Player.Continue) still reaches it.
	/// </summary>
	public IEnumerator FadeOutNoDisable()
	{
		renderer.enabled = true;
		yield return StartCoroutine(TextFade.Fade(renderer, Clear(), fadeColor, fadeTime));
	}

	public Color Clear()
	{
		return new Color(fadeColor.r, fadeColor.g, fadeColor.b, 0);
	}
}
