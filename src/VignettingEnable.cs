/*
 * Turns on the Vignetting component of this GameObject at startup.
 */
using UnityEngine;

[System.Serializable]
public class VignettingEnable : MonoBehaviour {
	public virtual void  Start (){
		((Vignetting)this.gameObject.GetComponent(typeof(Vignetting))).enabled = true;
	}
}
