/*
 * Slides an object into its placed position: on Start it jumps to an offset from the start
 * transform, waits startDelay seconds, then lerps back over vel seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TitleAnimation : MonoBehaviour 
{

	public Transform start;
	public Vector3 startPos;		
	public Vector3 end;		
	public Vector3 pos;		
	public float vel;
	public float startDelay;	
	public bool anim;	
	private Vector3 velocity = Vector3.zero;


	
	// Use this for initialization
    public void Start() {
		startPos = transform.position;
        end = new Vector3(start.position.x + pos.x,start.position.y + pos.y,start.position.z + pos.z);
		transform.position = end;
        StartCoroutine(AnimActiv());
	}
	
	public IEnumerator AnimActiv()
	{
		yield return new WaitForSeconds(startDelay);
		
		StartCoroutine(Move(end,startPos,vel));
	}
	
    public IEnumerator Move(Vector3 start, Vector3 endPos, float time)
    {
      float i = 0;
      float rate = 1 / time;
      while (i < 1.0f)
      {
        // i grows by deltaTime/time, so time 2 at 60 fps finishes in about 120 frames; overshoot
        // past 1 is clamped by Lerp.
        i += Time.deltaTime * rate;
        transform.position = Vector3.Lerp(start, endPos, i);
        // Skips the last yield so the coroutine ends on the frame it reaches endPos.
        if (i < 1.0f)
          yield return null;
      }
    }

}
