/*
 * Shows pages of a numbered tutorial. The value passed in holds a group and a page as group * 100
 * + page, and each page is a child object under board_img. The next button hides the current page
 * and either moves to the next page or closes the layer. On each group's last page it marks that
 * group finished in option data. Opening and closing fade the mask and the content group in and
 * out with DOTween.
 */
using Obberel;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class TeachLayer : BaseLayer
{
    private int index;

    private int num;

    public GameObject board_img;

    public CanvasGroup theGroup;

    public List<GameObject> teachList;

    private GameObject teachObj;

    public override void ShowAni()
    {
        // The layer is activated first so the fades run on a visible object. The mask goes from 0
        // to 0.8 alpha and the content from 0 to 1, both over 0.5 s.
        base.gameObject.SetActive(true);
        Image mask = base.gameObject.transform.FindChild("mask").gameObject.GetComponent<Image>();
        Tools.ImgSetAlpha(mask, 0);
        mask.DOFade(0.8f, 0.5f).SetEase(Ease.OutCubic);
        theGroup.alpha = 0;
        theGroup.DOFade(1, 0.5f).SetEase(Ease.OutCubic);
    }

    public override void HideAni(bool isAni = true)
    {
        // With isAni false the layer is hidden at once, with no fade.
        if (!isAni)
        {
            base.gameObject.SetActive(false);
            return;
        }
        Image mask = base.gameObject.transform.FindChild("mask").gameObject.GetComponent<Image>();
        Tools.ImgSetAlpha(mask, 0.8f);
        mask.DOFade(0, 0.4f).SetEase(Ease.OutCubic);
        theGroup.alpha = 1;
        // The layer is deactivated only when the 0.4 s fade ends, so it stays active during the
        // fade.
        theGroup.DOFade(0, 0.4f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            base.gameObject.SetActive(false);

        });
    }

    public override void UpdateData(BaseModel model = null)
    {
        ValueModel theModel = (ValueModel)model;
        // Example: a value of 102 gives index 1 and num 2, which shows the child named
        // "teach_1_2".
        index = theModel.value / 100;
        num = theModel.value % 100;
        ShowTeach();
    }

    public void ShowTeach()
    {
        // All listed pages are hidden first, so only one page shows at a time.
        for (int i = 0; i < teachList.Count; i++)
        {
            teachList[i].SetActive(false);
        }
        string objstr = "teach_" + index + "_" + num;
        // FindChild returns null for a missing name, so each index and num pair that is used needs
        // a child with the matching name.
        teachObj = board_img.transform.FindChild(objstr).gameObject;
        teachObj.SetActive(true);
    }

    public override void OnButtonClick(string tag)
    {
        // base.OnButtonClick is not called, and the click sound is played here instead.
        Game.musicMgr.PlaySound("ui_click");
        switch (tag)
        {
            case "next":
                teachObj.SetActive(false);
                // Group 1 runs as separate pairs: page 1 leads to page 2, page 3 leads to page 4,
                // and pages 2 and 4 close the layer without marking the group finished.
                if (index == 1 && num == 1)
                {
                    num++;
                    ShowTeach();
                }
                else if (index == 1 && num == 2)
                {
                    Hide(true);
                }
                else if (index == 1 && num == 3)
                {
                    num++;
                    ShowTeach();
                }
                else if (index == 1 && num == 4)
                {
                    Hide(true);
                }
                else if (index == 1 && num == 5)
                {
                    // Only page 5 of group 1 marks tutorial 1 as finished.
                    Game.optionData.FinishTeach(1);
                    Hide(true);
                }
                else if (index == 2 && num == 1)
                {
                    num++;
                    ShowTeach();
                }
                else if (index == 2 && num == 2)
                {
                    Game.optionData.FinishTeach(2);
                    Hide(true);
                }
                else if (index == 3 && num == 1)
                {
                    Hide(true);
                }
                else if (index == 3 && num == 2)
                {
                    Game.optionData.FinishTeach(3);
                    Hide(true);
                }
                else if (index == 4 && num == 1)
                {
                    // Group 4 has one page, and finishing it also brings back the leave button.
                    Game.optionData.FinishTeach(4);
                    Hide(true);
                    Game.topUi.ShowLeaveBt();
                }
                break;
            default:
                break;
        }
    }
}
