using UnityEngine;
using System.Collections;

/// <summary>
/// Score banner (ScoreController's chainObj, centerObj and customObj) that pops in and out. The
/// scale it was placed with is the full size; the latest message wins over a running one.
/// </summary>
public class TextScale : MonoBehaviour 
{
	public float scaleTime = 0.25f;
	public Vector3 placedScale;

	public void Awake()
	{
		placedScale = transform.localScale;
	}

	public void Scale()
	{
		transform.localScale = Vector3.zero;
		StopCoroutine("ScaleTo");
		StartCoroutine("ScaleTo", placedScale);
	}

	public void ScaleOut()
	{
		StopCoroutine("ScaleTo");
		StartCoroutine("ScaleTo", Vector3.zero);
	}

	public void ResetScale()
	{
		StopCoroutine("ScaleTo");
		transform.localScale = placedScale;
	}

	public IEnumerator ScaleTo(Vector3 endScale)
	{
		Vector3 startScale = transform.localScale;
		float i = 0.0f;
		float rate = 1.0f / scaleTime;
		while (i < 1.0f)
		{
			i += Time.deltaTime * rate;
			transform.localScale = Vector3.Lerp(startScale, endScale, i);
			if(i >= 1.0f){
				break;
			}
			yield return null;
		}
	}
}
