/*
 * Shows a buff icon chosen by id. The icon starts at double scale and fully transparent; after a
 * delay it fades in, fades out, and then destroys its GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class BuffAni : MonoBehaviour {
    public SpriteRenderer buff_sp;

    private int buffId;

    public void AniStart(int id, float delayTime)
    {
        this.buffId = id;
        // The sprite path is built from the id; for example, id 3 loads buff/buff_3 from
        // Resources.
        this.buff_sp.sprite = Resources.Load ("buff/buff_" + this.buffId, typeof(Sprite)) as Sprite;
        Tools.ObjSetScale (this.buff_sp.gameObject, 2);
        Tools.SpriteSetAlpha (this.buff_sp, 0);

        this.InvokeRepeating ("AniPlay", delayTime, 0);
    }

    private void AniPlay()
    {
        Sequence seq = DOTween.Sequence ();
        Tweener showTw = this.buff_sp.DOFade (0.8f, 0.3f).SetEase (Ease.OutSine);
        Tweener hideTw = this.buff_sp.DOFade (0f, 0.15f).SetEase (Ease.OutSine);
        Tweener scaleTw = this.buff_sp.transform.DOScale (6f, 0.3f).SetEase (Ease.OutSine);

        seq.Append (showTw);
        seq.Append (hideTw);
        // This runs once the 0.3 s fade-in and the 0.15 s fade-out have finished, about 0.45 s
        // after AniPlay starts.
        seq.AppendCallback (() => {
            Destroy(this.gameObject);
        });
    }
}
