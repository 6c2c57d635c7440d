/*
 * Sets the renderer's material colour to baseColor once, when the object starts.
 */
using UnityEngine;

[System.Serializable]
public class TextColor : MonoBehaviour {
	public Color baseColor;
	
	public void Start () {
		renderer.material.color = baseColor;
	}
}
