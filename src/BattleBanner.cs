/*
 * Plays the battle banner animations with DOTween: Show picks a word sprite by the banner type's
 * integer value, then chooses one of three tween setups. Only in round 1 do the battle-begin and
 * hero-round banners get their own motion; every other type, and every banner from round 2 on,
 * gets the same grow-and-fade animation. The round number is read from Game.battleScene at call
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BattleBanner : MonoBehaviour {

	public Image back_img;
	public Image word_img;

	void Start () {
		
	}

	/// <summary>
	/// Every tween runs on its own with no sequence, so the timing comes from the durations and
	/// SetDelay values. Calling Show again while tweens still run starts new tweens on the same
	/// images without ending the old ones.
	/// </summary>
	public void Show(eBannerType type) {
		ReSet ();
		// The path comes from the enum's integer value: a type whose value is 3 loads
		// "ui/normal/word_3".
		word_img.sprite = Resources.Load("ui/normal/word_" + (int)type, typeof(Sprite)) as Sprite;
		word_img.SetNativeSize ();
		if (Game.battleScene.roundCount == 1) {
			if (type == eBannerType.battleBegin) {
				Tools.ObjSetScale (back_img.gameObject, 1f);
				Tools.ImgSetAlpha (back_img, 0f);
				Tools.ObjSetScaleY (back_img.gameObject, 0.2f);
				back_img.transform.DOScaleY (1, 1).SetEase (Ease.OutQuad);
				back_img.DOFade (1, 1f).SetEase (Ease.OutQuad);
				Tools.ObjSetScale (word_img.gameObject, 1f);
				Tools.ImgSetAlpha (word_img, 0f);
				word_img.DOFade (1, 0.9f).SetEase (Ease.OutQuad);
				// The word fades in over 0.9s, then at 1.1s slides 14 units left over 0.4s.
				// Nothing in this branch fades the banner out, so it stays on screen.
				word_img.transform.DOMoveX (-14, 0.4f).SetDelay (1.1f).SetRelative ().SetEase (Ease.InQuad);
			} else if (type == eBannerType.heroRound) {
				Tools.ObjSetScale (word_img.gameObject, 1f);
				Tools.ImgSetAlpha (word_img, 1f);
				// The word starts 26 units right of where it is and slides back 13, ending 13
				// units right of its starting x.
				word_img.transform.position = new Vector3 (word_img.transform.position.x + 26f, word_img.transform.position.y, word_img.transform.position.z);
				word_img.transform.DOMoveX (-13, 0.4f).SetRelative ().SetEase (Ease.OutQuad);
				word_img.DOFade (0, 0.7f).SetDelay (0.8f).SetEase (Ease.OutQuad);
				// The back image's alpha is not reset here, so it fades out from whatever alpha
				// the last banner left it at.
				back_img.DOFade (0, 0.7f).SetDelay (0.8f).SetEase (Ease.OutQuad);
			} else {
				Tools.ObjSetScale (back_img.gameObject, 1f);
				Tools.ImgSetAlpha (back_img, 0f);
				Tools.ObjSetScaleY (back_img.gameObject, 0.2f);
				back_img.transform.DOScaleY (1, 0.6f).SetEase (Ease.OutQuad);
				back_img.DOFade (1, 0.6f).SetEase (Ease.OutQuad);
				// This fade-out waits 1s, so it begins after the 0.6s fade-in has finished.
				back_img.DOFade (0, 0.6f).SetDelay (1f).SetEase (Ease.OutQuad);

				// The word starts at scale 3 and alpha 0.1, then shrinks to scale 1 while it fades
				// in.
				Tools.ObjSetScale (word_img.gameObject, 3f);
				Tools.ImgSetAlpha (word_img, 0.1f);
				word_img.DOFade (1, 0.4f).SetEase (Ease.OutQuad);
				word_img.transform.DOScale (Vector3.one, 0.4f).SetEase (Ease.OutQuad);
				word_img.DOFade (0, 0.6f).SetDelay (1f).SetEase (Ease.OutQuad);
			}
		} else {
			Tools.ObjSetScale (back_img.gameObject, 1f);
			Tools.ImgSetAlpha (back_img, 0f);
			Tools.ObjSetScaleY (back_img.gameObject, 0.2f);
			back_img.transform.DOScaleY (1, 0.6f).SetEase (Ease.OutQuad);
			back_img.DOFade (1, 0.6f).SetEase (Ease.OutQuad);
			back_img.DOFade (0, 0.6f).SetDelay (1f).SetEase (Ease.OutQuad);

			Tools.ObjSetScale (word_img.gameObject, 3f);
			Tools.ImgSetAlpha (word_img, 0.1f);
			word_img.DOFade (1, 0.4f).SetEase (Ease.OutQuad);
			word_img.transform.DOScale (Vector3.one, 0.4f).SetEase (Ease.OutQuad);
			word_img.DOFade (0, 0.6f).SetDelay (1f).SetEase (Ease.OutQuad);
		}
	}

	/// <summary>
	/// This only activates the object. Nothing in this class hides it again.
	/// </summary>
	void ReSet() {
		gameObject.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
