/*
 * Keeps an Animator switched off from Awake until AniStart's delay has passed, then turns it on.
 * The object destroys itself two seconds after AniStart.
 */
using UnityEngine;
using DG.Tweening;

public class ActAnimation : MonoBehaviour {
    public Animator ani;

    [HideInInspector]
    public float triggerTime;

    [HideInInspector]
    public bool isFinish;

    void Awake () {
        this.ani.enabled = false;
    }

    public void AniStart(float theTime)
    {
        this.triggerTime = theTime;
        this.InvokeRepeating ("AniTrigger", this.triggerTime, 0);

        // This two-second lifetime does not depend on theTime.
        this.InvokeRepeating("clear", 2, 0);
    }

    private void AniTrigger()
    {
        this.ani.enabled = true;
    }

    public void clear()
    {
        Destroy (this.gameObject);
    }
}
