using UnityEngine;

/// <summary>
/// Holds caption strings set in the inspector; it has no behaviour of its own.
/// </summary>
public class IntroText : MonoBehaviour 
{
	public string introText;
	public string outroText;
	
	// Use this for initialization
	public void Start () {
	}
}
