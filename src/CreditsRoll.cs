	/*
	 * Moves the credits object from its start position to an offset end point on request, and the
	 * first time it rises to y 360 grants an achievement and saves an unlock flag. Awake also
	 * turns on Game Center completion banners and gives Antialiasing a default of 2.
	 */
	using UnityEngine;
	using UnityEngine.SocialPlatforms.GameCenter;
	using System.Collections;

	public class CreditsRoll: MonoBehaviour 
{
	public Transform start;
	public Vector3 startPos;
	public Vector3 end;
	public Vector3 pos;
	public float vel;
	public bool anim;
	private Vector3 velocity = Vector3.zero;

	public bool unlocked;

	public GameObject startMenu;
	public void Awake ()
	{
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		if(!PlayerPrefs.HasKey("Antialiasing")) PlayerPrefs.SetInt("Antialiasing",2); 
		startPos = transform.position;
		// The end point is the start transform's position plus the pos offset.
		end = new Vector3 (start.position.x + pos.x, start.position.y + pos.y, start.position.z + pos.z);
	}

	public void Update ()
	{
		// unlocked latches, so the report and the save happen once for each load of this object.
		if (transform.position.y>=360 && !unlocked){
			unlocked = true;
			ReportAchievement("patience");
			PlayerPrefs.SetInt("creditsUnlockable",1);
			PlayerPrefs.Save();
		}
	}

	public void MoveObj() 
	{
				StartCoroutine ( Move (startPos, end, vel));
	}

	/// <summary>
	/// time is a duration: i rises by deltaTime/time each frame, giving a straight-line move that
	/// ends exactly at endPos.
	/// </summary>
	public IEnumerator Move( Vector3 start, Vector3 endPos, float time)
	{
			float i = 0.0f;
			float rate = 1.0f/time;

	while (i < 1.0f) {
		i += Time.deltaTime * rate;
				transform.position = Vector3.Lerp(start, endPos, i);
				if (i < 1.0f) yield return null;
			}

}

public void ReportAchievement(string val){
    if (Application.platform == RuntimePlatform.IPhonePlayer)
    val += "iOS";
    Social.ReportProgress (val, 100.0, (bool result) => {
    });
}
}
