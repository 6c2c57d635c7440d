/*
 * Sets pooled sounds to a tenth of the effects volume and returns each spawned object to its pool
 * after its clip's length.
 */
using System;

[System.Serializable]
public class SoundDespawn : UnityEngine.MonoBehaviour
{
    public System.String poolName;

    public virtual void Start()
    {
        this.audio.volume = PauseMenu.AudioEffectsVolume * 0.1f;
    }

    public virtual System.Collections.IEnumerator OnSpawned()
    {
        yield return new UnityEngine.WaitForSeconds(this.audio.clip.length);
        PoolManager.Pools[this.poolName].Despawn(this.transform);
    }
}
