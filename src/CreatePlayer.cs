using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;

/// <summary>
/// Test panel whose buttons each start one Scoreoid request as a coroutine, so OnGUI never blocks
/// while a request is in flight.
/// </summary>
[System.Serializable]
public class CreatePlayer : MonoBehaviour
{
    public string playerName;
    public string playerPassword;	
    public string playerEmail;
    
    public string scoreString;
    public string levelString;
    public string cubeString;
    
    public HighScoreTable linkToHighScoreTable;
    
    public virtual void OnGUI()
    {
        // creating the player sends the player details to scoreoid
        playerName = GUI.TextField(new Rect(Screen.width/2-400, Screen.height-250, 200, 40), playerName, 10);
        playerPassword = GUI.TextField(new Rect(Screen.width/2-200, Screen.height-250, 200, 40), playerPassword, 100);
        playerEmail = GUI.TextField(new Rect(Screen.width/2, Screen.height-250, 200, 40), playerEmail, 100);

        if(GUI.Button(new Rect(Screen.width/2+200, Screen.height-250, 200, 40), "Create Player"))
        {
            StartCoroutine(ScoreoidCreatePlayer());
        }
		
		// login to the player
        playerName = GUI.TextField(new Rect(Screen.width/2-400, Screen.height-200, 200, 40), playerName, 10);
        playerPassword = GUI.TextField(new Rect(Screen.width/2-200, Screen.height-200, 200, 40), playerPassword, 100);
		
		// allows us to see the password hashed with md5
        if(GUI.Button(new Rect(Screen.width/2+200, Screen.height-200, 200, 40), "Login"))
        {
            StartCoroutine(Login());
        }//end login
	
		
		// create a score - this passes the username, the level and the player score
        playerName = GUI.TextField(new Rect(Screen.width/2-400, Screen.height-150, 200, 40), playerName, 10);
        // Level is capped at 2 characters here and in the leaderboard box, so only levels 0 to 99
        // can be typed.
        levelString = GUI.TextField(new Rect(Screen.width/2-200, Screen.height-150, 200, 40), levelString, 2);
        scoreString = GUI.TextField(new Rect(Screen.width/2, Screen.height-150, 150, 40), scoreString, 100);
		
        if(GUI.Button(new Rect(Screen.width/2+200, Screen.height-150, 200, 40), "Create Score"))
        {
            StartCoroutine(CreateScore());
        }
		
		// username and the number of cubes the player has killed
        playerName = GUI.TextField(new Rect(Screen.width/2-400, Screen.height-100, 200, 40), playerName, 10);
        cubeString = GUI.TextField(new Rect(Screen.width/2-200, Screen.height-100, 200, 40), cubeString, 10);
		
		// This button uses the updatePlayer field function to send the number of cubes the player has killed to scoreoid to be stored against that username
        if(GUI.Button(new Rect(Screen.width/2+200, Screen.height-100, 200, 40), "CubeKill Update"))
        {
            StartCoroutine(CubeKillUpdate());
        }
		
		
		// small text box to hand back the level to see the leaderboard
        levelString = GUI.TextField(new Rect(Screen.width/2-400, Screen.height-50, 200, 40), levelString, 2);
		
		// gets the leaderboard for a specific level
        if(GUI.Button(new Rect(Screen.width/2-200, Screen.height-50, 200, 40), "Get leaderboard"))
        {
			// An empty level box falls back to level 0 before the leaderboard is requested.
			if (string.IsNullOrEmpty(levelString))
				levelString = "0";
			linkToHighScoreTable.GetAllScores(levelString);
        }
		
		// uses the playername to get a list of all the scores the player has tried for including levels
        if(GUI.Button(new Rect(Screen.width/2, Screen.height-50, 200, 40), "Get player scores"))
        {
			
			// GetPlayerScores returns an enumerator that has to be run as a coroutine here, unlike
			// GetAllScores and GetLastWeekScores, which are called directly.
			StartCoroutine(linkToHighScoreTable.GetPlayerScores(playerName));
        }
		
		if(GUI.Button(new Rect(Screen.width/2+200, Screen.height-50, 200, 40), "Get cube killed"))
        {
  			StartCoroutine(linkToHighScoreTable.GetCubeKilled(playerName));
        }
		
		// provides a list of scores created in the last week for a level
        if(GUI.Button(new Rect(Screen.width/2+400, Screen.height-50, 200, 40), "Get only last week"))
        {
			// Same fallback to level 0 as the leaderboard button.
			if (string.IsNullOrEmpty(levelString))
				levelString = "0";
 				linkToHighScoreTable.GetLastWeekScores(levelString);
        }
		
		
	}
	
	public virtual IEnumerator ScoreoidCreatePlayer()
    {
        string url = "https://www.scoreoid.com/api/createPlayer";
                
				             
        // Create a form object for sending the player data to the server
        WWWForm form = new WWWForm();
        
        // Every request carries the same api_key, game_id and response=xml fields, and the hash in
        // Login is built from these same key and id strings.
        form.AddField( "api_key", "YOUR_API_KEY");
		form.AddField( "game_id", "YOUR_GAME_ID");
		form.AddField( "response", "xml");
        form.AddField( "username", playerName);
		form.AddField( "password", playerPassword);
		form.AddField( "email", playerEmail);

		// Create a download object
		WWW www = new WWW(url, form);
		// Wait until the donwload is done
		yield return www;

		// error?
		if(www.error == null)
		    Debug.Log("request completed!: " + www.data);  // Show results as text
		else
		    Debug.Log("WWW Error: "+ www.error);  // Show results as text                
    }
	
    public virtual IEnumerator Login()
    {
        string url = "https://www.scoreoid.com/api/getPlayer";
					             
        // Create a form object for sending the login data to the server
        WWWForm form = new WWWForm();
        
        form.AddField( "api_key", "YOUR_API_KEY");
		form.AddField( "game_id", "YOUR_GAME_ID");
		form.AddField( "response", "xml");
        form.AddField( "username", playerName);
		form.AddField( "password", playerPassword);

		// Create a download object
		WWW www = new WWW(url, form);
		// Wait until the donwload is done
		yield return www;

		// error?
		if(www.error == null)
		{
			// use the md5 function to deal with a hashed version of a string passed as a password.
			// note that the api_key and game_id is combined before the password as this is what scoreoid expects.
			string hashedvalue = GetMD5HashString(string.Concat("YOUR_API_KEY","YOUR_GAME_ID",playerPassword));
            Debug.Log(hashedvalue);
			Debug.Log("request completed!: " + www.data);  // Show results as text
		}
		else
		    Debug.Log("WWW Error: "+ www.error);  // Show results as text                
    }
	
	public virtual IEnumerator CreateScore()
    {
        string url = "https://www.scoreoid.com/api/createScore";
        // Need to convert the score to an int for Scoreoid
        int numberScore;
 		// A failed parse leaves numberScore at 0, so empty or non-numeric text sends a score of 0
 		// rather than being rejected.
 		int.TryParse(scoreString, out numberScore);		

        // Need to convert the level to an int for Scoreoid
        int numberLevel;
 		// As with the score, non-numeric level text is sent as difficulty 0.
 		int.TryParse(levelString, out numberLevel);	
 		
        
        // Create a form object for sending high score data to the server
        WWWForm form = new WWWForm();
			
        form.AddField( "api_key", "YOUR_API_KEY");
		form.AddField( "game_id", "YOUR_GAME_ID");
		form.AddField( "response", "xml");
        form.AddField( "username", playerName);// usename is the current player
        form.AddField( "score", numberScore);// score scored
        form.AddField( "difficulty", numberLevel);// difficulty for the level - score stored against this difficulty

		// Create a download object
		WWW www = new WWW(url, form);
		// Wait until the donwload is done
		yield return www;

		// error?
		if(www.error == null)
		    Debug.Log("request completed!: " + www.data);  // Show results as text
		else
		    Debug.Log("WWW Error: "+ www.error);  // Show results as text                
    }

    public virtual IEnumerator CubeKillUpdate()
    {
        string url = "https://www.scoreoid.com/api/updatePlayerField";
        // Need to convert the cube count to an int for Scoreoid
        int numberCube;
 		// Non-numeric or over-long text sends a kill count of 0.
 		int.TryParse(cubeString, out numberCube);		

  		// Create a form object for sending the kill count to the server
        WWWForm form = new WWWForm();
				        
        form.AddField( "api_key", "YOUR_API_KEY");
		form.AddField( "game_id", "YOUR_GAME_ID");
		form.AddField( "response", "xml");
        form.AddField( "username", playerName);// usename is the current player
        // Only the "kills" field is updated, and the value sent replaces that field rather than
        // adding to it.
        form.AddField( "field", "kills");// player field to update
        form.AddField( "value", numberCube);// number of cubes killed

		// Create a download object
		WWW www = new WWW(url, form);
		// Wait until the donwload is done
		yield return www;

		// error?
		if(www.error == null)
		    Debug.Log("request completed!: " + www.data);  // Show results as text
		else
		    Debug.Log("WWW Error: "+ www.error);  // Show results as text                
    }	
	
	// md5 hash function to deal with the api password returned from scoreoid
	// Makes a readable hash - lowercase and no - signs
    public virtual string GetMD5HashString(string unhashed)
    {
        Debug.Log("Generating MD5 hash value");
        // ASCII encoding turns any non-ASCII character into '?', so two passwords differing only
        // in such characters hash the same.
        byte[] toBeHashed = Encoding.ASCII.GetBytes(unhashed);
        MD5 hasher = MD5.Create();
        byte[] hashedValue = hasher.ComputeHash(toBeHashed);
        StringBuilder sb = new StringBuilder();
       
       for (int i = 0; i < hashedValue.Length; i++)
           sb.Append(hashedValue[i].ToString("x2")); // two lowercase hex digits per byte, no hyphens
            
       return sb.ToString();

    }		
}
