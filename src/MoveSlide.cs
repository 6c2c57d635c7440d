/*
 * Slides this object in a straight line on "MoveObj". Awake records its own position as the start,
 * and the start transform's position plus pos as the end. Move interpolates linearly between them.
 */
using UnityEngine;
using System.Collections;

public class MoveSlide : MonoBehaviour 
{
	public Transform start;
	public Vector3 startPos;
	public Vector3 end;
	public Vector3 pos;
	public float vel;
	public bool anim;
	private Vector3 velocity = Vector3.zero;
	
	public void Awake()
	{
		startPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		end = new Vector3(start.position.x + pos.x, start.position.y + pos.y, start.position.z + pos.z);

	}
	
	public void MoveObj()
	{
		StartCoroutine(Move(startPos, end, vel));
	}
	
	public IEnumerator Move(Vector3 start, Vector3 endPos, float time)
    {
		float i = 0.0f;
		// vel is a duration, not a speed. For example, vel 4 gives rate 0.25, so the slide takes
		// about 4 s.
		float rate = 1.0f / time;
		while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			transform.position = Vector3.Lerp(start, endPos, i);
		    if(i >= 1.0f){
			   break;
			}
		    yield return null;
		}
	}
}
