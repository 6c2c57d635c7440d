/*
 * Once at Start, sets this object's x position to a fixed value chosen by the screen aspect ratio.
 * y and z are kept. Ratios outside the five listed cases, including one that formats as "1.77",
 * leave the object where the scene placed it.
 */
using UnityEngine;

public class MoveGUI : MonoBehaviour 
{
	public float cameraAspect;

	public string cameraString;
	
	public void Start()
	{
		moveGUI();
	}
	
	public void moveGUI()
	{
		cameraAspect = FindCameraAspect();
		//get rid of long decimals on cameraAspect
		cameraString = cameraAspect.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
		Vector3 position = transform.position;
		switch(cameraString){
			case "1.78":
				position.x = -30.4f;
				transform.position = position;
			break;
			case "1.60":
				position.x = -27f;
				transform.position = position;
			break;
			case "1.33":
				position.x = -22.5f;
				transform.position = position;
			break;
			case "1.50":
				position.x = -25.3f;
				transform.position = position;
			break;
			case "1.25":
				position.x =  -21f;
				transform.position = position;
				break;
			default:
			break;
		}
		
	}

	public float FindCameraAspect()
	{
		return 1.0f * Screen.width / Screen.height;
	}
}
