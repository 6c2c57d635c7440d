/*
 * Moves the object in a straight line from where it stood at Start to the start transform's
 * position plus pos, over vel seconds, once AnimActiv is called.
 */
using System;

[System.Serializable]
public class ShipAnimationStart : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform start;
    public UnityEngine.Vector3 startPos;
    public UnityEngine.Vector3 end;
    public UnityEngine.Vector3 pos;
    public System.Single vel;
    public System.Single startDelay;
    public System.Boolean anim;
    public UnityEngine.ParticleSystem particleEffect;
    private UnityEngine.Vector3 velocity;
    public ShipAnimationStart()
    {
        this.velocity = UnityEngine.Vector3.zero;
    }

    public virtual void Start()
    {
        this.startPos = this.transform.position;
        // end is computed once, so moving start later does not change the target. AnimActiv needs
        // Start to have run.
        this.end = new UnityEngine.Vector3(this.start.position.x + this.pos.x, this.start.position.y + this.pos.y, this.start.position.z + this.pos.z);
    }

    public virtual void AnimActiv()
    {
        if (this.particleEffect)
            this.particleEffect.Play();
        this.StartCoroutine(this.Move(this.startPos, this.end, this.vel));
    }

    public virtual System.Collections.IEnumerator Move(UnityEngine.Vector3 start, UnityEngine.Vector3 endPos, System.Single time)
    {
        System.Single t = 0f;
        // With vel 2, t gains half of deltaTime each frame and reaches 1 after about 2 seconds;
        // Lerp clamps t above 1 to endPos.
        System.Single rate = 1.0F / time;
        while (t < 1.0F)
        {
            t += UnityEngine.Time.deltaTime * rate;
            this.transform.position = UnityEngine.Vector3.Lerp(start, endPos, t);
            // The last step does not yield, so the coroutine ends in the frame the object reaches
            // endPos.
            if (t < 1.0F)
                yield return null;
        }
    }
}
