/*
 * Drives a full-screen black image used when switching scenes. Awake registers it in Game.fadeImg
 * and starts it transparent and click-through; FadeIn darkens it and blocks clicks, and FadeOut
 * clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 切换场景时的黑幕
/// </summary>
public class Fade : MonoBehaviour {

    private Image fade_img;

    void Awake()
    {
        Game.fadeImg = this;
        fade_img = GetComponent<Image>();
        Tools.ImgSetAlpha(fade_img, 0f);
        fade_img.raycastTarget = false;
    }

    /// <summary>
    /// 黑幕渐显，挡住点击
    /// </summary>
    public void FadeIn(float time)
    {
        fade_img.raycastTarget = true;
        fade_img.DOFade(1f, time);
    }

    /// <summary>
    /// 黑幕渐隐
    /// </summary>
    public void FadeOut(float time)
    {
        // Clicks stay blocked until the fade has fully finished.
        fade_img.DOFade(0f, time).OnComplete(() => {
            fade_img.raycastTarget = false;
        });
    }
}
