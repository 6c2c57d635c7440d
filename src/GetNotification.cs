using UnityEngine;
using System.Collections;


/// <summary>
/// Fetches the game's notification once at start-up and logs both the raw reply and the extracted
/// content text.
/// </summary>
[System.Serializable]
public class GetNotification : MonoBehaviour
{
	
	// Use this for initialization
	public virtual IEnumerator Start()
    {
        string url = "https://www.scoreoid.com/api/getNotification";
		
        // Create a form object for requesting the game's notifications from the server
        WWWForm form = new WWWForm();
        form.AddField( "api_key", "YOUR_API_KEY");
		form.AddField( "game_id", "YOUR_GAME_ID");
		form.AddField( "response", "xml");

		// Create a download object
		WWW www = new WWW(url, form);
		// Wait until the donwload is done
		yield return www;

		// error?
		if(www.error == null)
		    Debug.Log("request completed!: " + www.data);  // Show results as text
		else
		    Debug.Log("WWW Error: "+ www.error);  // Show results as text
		
		XMLParser parser = new XMLParser();
		XMLNode node = parser.Parse(www.text);
		
		// The path takes the first content text of the first game_notification inside the first
		// notifications element.
		string content = node.GetValue("notifications>0>game_notification>0>content>0>_text");
		Debug.Log(content);
    }

}
