/*
 * Start and Update have empty bodies, so this component does nothing.
 */
using UnityEngine;

[System.Serializable]
public class creditRollMove : MonoBehaviour {
	public void Start () {
	}
	
	public void Update () {
	}
}
