/*
 * Pooled shield that spins and eases its scale toward endScale each frame. After timer seconds, or
 * at once through ExplodeNow, it spawns an explosion particle sized to its current scale (when one
 * is set) and despawns itself to the Enemy pool. OnSpawned re-arms the timed explosion on each
 * reuse.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StaticShield : MonoBehaviour 
{
	public Transform trans;
	
	public Vector3 scale;
	public Vector3 endScale;
	public float vel; 
	public float timer;
	public ParticleSystem explodeParticle;
	public ParticleSystem cachedParticle;
	
	public  void  Start (){
		trans = (Transform)GetComponent(typeof(Transform));
		scale = new Vector3(0.5f,0.5f,0.5f);
	}
	
	public void OnSpawned (){
		scale = new Vector3(0.5f,0.5f,0.5f);
		StartCoroutine( Explode());
	}
	
	public  void  Update (){
		trans.Rotate(Time.deltaTime*40,Time.deltaTime*40,0);
		// Each frame closes a fraction deltaTime*vel of the remaining gap; vel 2 at 60 fps moves
		// about 3% closer.
		trans.localScale = Vector3.Lerp(trans.localScale,endScale,Time.deltaTime * vel);
	}
	
	public IEnumerator Explode (){
		yield return new WaitForSeconds(timer);
		if(this.explodeParticle)
		{
			cachedParticle = PoolManager.Pools["Enemy"].Spawn(this.explodeParticle,trans.position,trans.rotation);
			this.cachedParticle.transform.localScale = trans.localScale;
		}
		// Reset before despawning so a reused instance starts small.
		trans.localScale = new Vector3(0.5f,0.5f,0.5f);
		PoolManager.Pools["Enemy"].Despawn(this.transform);
	}
	
	public void ExplodeNow (){
		StopCoroutine("Explode");
		if(this.explodeParticle)
		{
			cachedParticle = PoolManager.Pools["Enemy"].Spawn(this.explodeParticle,trans.position,trans.rotation);
			this.cachedParticle.transform.localScale = trans.localScale;
		}
		trans.localScale = new Vector3(0.5f,0.5f,0.5f);			
		PoolManager.Pools["Enemy"].Despawn(this.transform);			
	}
}
