/*
 * Flickers a bump-map distortion by picking a random, randomly mirrored vertical texture scale
 * every frame, while More raises the distortion strength for 0.1 seconds. The object switches
 * itself off on iPhone.
 */
using UnityEngine;
using System.Collections;

public class Displacement : MonoBehaviour {
	public Texture tex;
	public float minScale;
	public float maxScale;
	public float minDistortion;
	public float maxDistortion;
	public bool distorted;

	public void Start () {
		tex = renderer.material.GetTexture("_BumpMap");
		renderer.material.SetFloat("_BumpAmt", minDistortion);
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			gameObject.SetActive(false);
	}

	public void Update () {
		var val = Random.Range(minScale,maxScale);
		// The integer Random.Range excludes 2, so this is 0 or 1, an even chance of flipping the
		// scale.
		var mirror = Random.Range(0,2);
		if(mirror==0)
			val = -val;
		renderer.material.SetTextureScale ("_BumpMap", new Vector2 (1, val));
	}

	public IEnumerator More ()
	{
		renderer.material.SetFloat("_BumpAmt", maxDistortion);
		yield return new WaitForSeconds (0.1f);
		renderer.material.SetFloat("_BumpAmt", minDistortion);
	}
}
