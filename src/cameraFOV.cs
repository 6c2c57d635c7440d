/*
 * Picks an orthographic camera size from the screen aspect ratio, so that half-height times aspect
 * stays near 77 units. For example, 57.62 × 1.33 ≈ 76.6 and 43.3 × 1.78 ≈ 77.1.
 */
using UnityEngine;

[System.Serializable]
public class cameraFOV : MonoBehaviour {
//-----------------------------------------------------------------------------
//Variables
//-----------------------------------------------------------------------------
	public float cameraAspect;
	public string cameraString;
 
//-----------------------------------------------------------------------------
//Start
//-----------------------------------------------------------------------------
	public void Start () {
		// The size is set only here, so a later change in window shape has no effect unless
		// changeFOV is called again.
		changeFOV();
	}
 
//-----------------------------------------------------------------------------
//Changes FOV
//-----------------------------------------------------------------------------
	public void changeFOV () {
		cameraAspect = FindCameraAspect();
		// Using the invariant culture keeps a "." separator in every locale, so the case strings
		// still match. For example, 1920×1080 gives 1.7778, which becomes "1.78".
		cameraString = cameraAspect.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
		
  		switch(cameraString){  
    		case "1.78":
    		case "1.77":  
   			camera.orthographicSize = 43.3f; 
    		break;  
   
    		case "1.60":  
			camera.orthographicSize = 47.900623f; 
    		break;  
     
    		case "1.33":  
 			camera.orthographicSize = 57.62f;  	
    		break;    
    		case "1.50":  
 			camera.orthographicSize = 51.094f;  
    		break;
    		case "1.25":  
 			camera.orthographicSize = 61.3128f;  
    		break;
    		// Any other ratio leaves orthographicSize at the value set on the camera.
    		default:    
    		break;  
		} 
	}

//-----------------------------------------------------------------------------
//Returns the Screen ratio; for 16:9 it's 1.77777778 
//-----------------------------------------------------------------------------
	public float FindCameraAspect () {
		// Multiplying by 1.0f makes this float division. Integer division would return 1 for 16:9.
		return (Screen.width*1.0f) / (Screen.height*1.0f);
	}

}
