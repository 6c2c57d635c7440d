/*
 * Starts its particle system whenever a collider enters its trigger and stops it whenever one
 * leaves, logging each event.
 */
using UnityEngine;

[System.Serializable]
public class WingEmitter : MonoBehaviour
{
	public void Start ()
	{
	}
	
	public void OnTriggerEnter (Collider other)
	{
		Debug.Log ("Wing Collision");
		this.particleSystem.Play ();
	}
	
	public void OnTriggerExit (Collider other)
	{
		Debug.Log ("Wing Collision off");
		this.particleSystem.Stop ();
	}
}
