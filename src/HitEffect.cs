/*
 * Plays a one-shot hit flash on either the body sprite or the shield sprite, then destroys the
 * whole effect object.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 受击特效：打在身上或打在护盾上
/// </summary>
public class HitEffect : MonoBehaviour {
    public SpriteRenderer hit_sp;
    public SpriteRenderer shield_sp;

    public void AniBegin(bool isShield)
    {
        this.hit_sp.gameObject.SetActive (!isShield);
        this.shield_sp.gameObject.SetActive (isShield);
        SpriteRenderer theSp = isShield ? this.shield_sp : this.hit_sp;
        // Resets scale and alpha, then over 0.3 seconds grows to 1.2 and fades to zero; the fade's
        // completion destroys the object, so call this once per instance.
        Tools.ObjSetScale (theSp.gameObject, 0.6f);
        Tools.SpriteSetAlpha (theSp, 1f);

        theSp.transform.DOScale (1.2f, 0.3f).SetEase (Ease.OutSine);
        theSp.DOFade (0f, 0.3f).SetEase (Ease.InSine).OnComplete (() => {
            Destroy (this.gameObject);
        });
    }
}
