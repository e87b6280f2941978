/*
 * Draws a battle unit's portrait with an HP bar, a shield, buff icons, an enemy's hand card backs,
 * an intent card and a hover popup of buff details. Init must run first. It stores ownUnit and
 * loads the portrait, whose size drives the ChangeUi layout, then UpdateInfo fills in the numbers.
 * UpdateBuff, ShowCard, GetShieldAni and ShowIntent redraw single parts as the unit's model
 * changes. Every frame, Update drains a trailing bar toward the real HP fill, so damage shows as a
 * shrinking strip. Hover triggers build BuffInfoCell objects in Game.battleScene.buffInfoCellList,
 * and PointExit destroys them.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
/// <summary>
/// 头像信息
/// </summary>
public class UnitUiInfo : MonoBehaviour
{
    public Image unit_img;
    public Image hpBack_img;
    public Image hpBarImg;
    public Image hpBarTempImg;
    public Image shieldBack_img;
    public Image hpBarShield_img;
    public Text hp_text;
    public Image shield_img;
    public Text shieldNum_text;
    public Text name_text;
    public Image arrow_img;

    public GameObject cardPos;
    public GameObject buffPos;
    public CellIntent intentCell;

    public CanvasGroup canvasGroup;

    /// <summary>
    /// Portrait width after SetNativeSize in Init; ChangeUi sizes the bars and positions from it
    /// and from unit_height.
    /// </summary>
    [HideInInspector]
    public float unit_width;
    [HideInInspector]
    public float unit_height;
    [HideInInspector]
    public List<BuffCell> buffCellList = new List<BuffCell>();
    [HideInInspector]
    public List<GameObject> cardBackList = new List<GameObject>();

    [HideInInspector] public BattleUnit ownUnit;

    private PlayCard showCard;
    /// <summary>
    /// 当前减少血条速度
    /// </summary>
    private float nowSpeed;
    /// <summary>
    /// 增加速度
    /// </summary>
    private float addSpeed = 0.5f;
    /// <summary>
    /// 最大速度
    /// </summary>
    private float maxSpeed = 0.5f;
    /// <summary>
    /// Every other method reads ownUnit, so this must run before them.
    /// </summary>
    public void Init(BattleUnit unit)
    {
        ownUnit = unit;
        IsAbleTouch(true);
        if (!unit.isHero)
        {
            intentCell.Hide();
        }

        // Integer division rounds the id down to a multiple of ten. For example, ids 1234 and 1239
        // both load unit_1230.
        unit_img.sprite = Resources.Load("unit/new/unit_" + ownUnit.unitModel.id/10*10, typeof(Sprite)) as Sprite;
        unit_img.SetNativeSize();



        if (!ownUnit.isHero)
        {
            // Enemy names are filled in but stay hidden until PointEnter shows them on hover.
            name_text.gameObject.SetActive(false);
            name_text.text = ownUnit.unitModel.tableData.name + "";
        }
        unit_width = unit_img.rectTransform.rect.width;
        unit_height = unit_img.rectTransform.rect.height;
        ChangeUi();
        UpdateInfo();
        // The trailing bar starts equal to the real fill, so Update has nothing to drain when the
        // unit appears.
        hpBarTempImg.fillAmount = hpBarImg.fillAmount;

        // Random.Range with ints excludes the upper bound, so the delay is 0 to 1.99 s. This keeps
        // units' looping scale pulse (0.995 to 1.015) out of step with each other.
        float delayTime = UnityEngine.Random.Range(0, 200) / 100.0f;
        Tools.ObjSetScale(unit_img.gameObject, 0.995f);
        unit_img.transform.DOScale(1.015f, 0.8f).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo).SetDelay(delayTime);
    }


    /// <summary>
    /// 护盾増减动画
    /// </summary>
    /// <param name="lastNum"></param>
    /// <param name="nowNum"></param>
    public void GetShieldAni(int lastNum,int nowNum)
    {
        // No shield before or after the change means nothing is animated.
        if(lastNum==0&&nowNum==0)
        {
            return;
        }
        else if(lastNum==0)
        {
            // When a shield appears, the backing and the bar fade in over 0.4 s. The icon shrinks
            // from 2x to 1x as it fades in.
            float time = 0.4f;

            Tools.ImgSetAlpha(shieldBack_img, 0);
            shieldBack_img.DOFade(1, time);

            Tools.ImgSetAlpha(hpBarShield_img,0);
            hpBarShield_img.DOFade(1, time);

            Tools.ImgSetAlpha(shield_img, 0);
            Tools.ObjSetScale(shield_img.gameObject, 2);
            shield_img.gameObject.transform.DOScale(1, time);
            shield_img.DOFade(1, time);

            Tools.TextSetAlpha(shieldNum_text, 0);
            Tools.ObjSetScale(shieldNum_text.gameObject, 1);
            shieldNum_text.DOFade(1, time);
        }
        else if(nowNum==0)
        {
            // When the shield drops to zero, the same parts fade out over 0.3 s while the icon
            // grows to 2x.
            float time = 0.3f;

            Tools.ImgSetAlpha(shieldBack_img, 1);
            shieldBack_img.DOFade(0, time);

            Tools.ImgSetAlpha(hpBarShield_img, 1);
            hpBarShield_img.DOFade(0, time);

            Tools.ImgSetAlpha(shield_img, 1);
            Tools.ObjSetScale(shield_img.gameObject, 1);
            shield_img.gameObject.transform.DOScale(2, time);
            shield_img.DOFade(0, time);

            Tools.TextSetAlpha(shieldNum_text, 1);
            Tools.ObjSetScale(shieldNum_text.gameObject, 1);
            shieldNum_text.DOFade(0, time);
        }
        else
        {

            // When the shield value only changes, the number pulses to 1.5x over 0.3 s and returns
            // to 1x over 0.2 s.
            Tools.ObjSetScale(shieldNum_text.gameObject, 1);
            Sequence oSeq = DOTween.Sequence();
            Tweener tweener1 = shieldNum_text.gameObject.transform.DOScale(1, 0);
            Tweener tweener2 = shieldNum_text.gameObject.transform.DOScale(1.5f, 0.3f);
            Tweener tweener3 = shieldNum_text.gameObject.transform.DOScale(1, 0.2f);

            oSeq.Append(tweener1);
            oSeq.Append(tweener2);
            oSeq.Append(tweener3);
        }
    }

    /// <summary>
    /// 改变ui
    /// </summary>
    public void ChangeUi()
    {
        // The buff anchor's image size serves as the spacing unit for the layout below.
        float bufficHeight = buffPos.GetComponent<Image>().rectTransform.rect.height;
        float bufficWidth = buffPos.GetComponent<Image>().rectTransform.rect.width;
        // The HP bar sits above the portrait at its height plus 1.1 buff heights. For example, a
        // portrait 200 high and a buff 40 high give y = 244.
        float adjustY = unit_height + bufficHeight * 1.1f;

        hpBack_img.gameObject.transform.localPosition = new Vector3(0, adjustY ,0);

        // The bar is 90% of the portrait width, or 80% for heroes. It is raised to at least 10% of
        // ConfigData.normal_width.
        float hpBarWidth = unit_width * 0.9f;
        if (ownUnit.isHero) {
            hpBarWidth = unit_width * 0.8f;
        }

        if (hpBarWidth < ConfigData.normal_width * 0.1f) {
            hpBarWidth = ConfigData.normal_width * 0.1f;
        }

        hpBack_img.rectTransform.sizeDelta = new Vector2(hpBarWidth, hpBack_img.rectTransform.sizeDelta.y);
        hpBarImg.rectTransform.sizeDelta = new Vector2(hpBarWidth, hpBarImg.rectTransform.sizeDelta.y);
        hpBarTempImg.rectTransform.sizeDelta = new Vector2(hpBarWidth, hpBarTempImg.rectTransform.sizeDelta.y);
        shieldBack_img.rectTransform.sizeDelta = new Vector2(hpBarWidth, shieldBack_img.rectTransform.sizeDelta.y);
        hpBarShield_img.rectTransform.sizeDelta = new Vector2(hpBarWidth, hpBarShield_img.rectTransform.sizeDelta.y);
        // The shield icon sits at the left end of the bar.
        shield_img.transform.localPosition = new Vector3(-hpBarWidth/2, 0, 0);

        // The buff row sits 0.8 buff heights below the bar's y. Its anchor is 0.55 buff widths in
        // from the bar's left edge.
        float buffAdjustY = adjustY - bufficHeight * 0.8f ;
        float buffX = -hpBarWidth / 2 + bufficWidth* 0.55f;
        buffPos.transform.localPosition = new Vector3(buffX, buffAdjustY, 0);

        if(!ownUnit.isHero)
        {
            // For enemies, the card-back row goes 0.75 card heights above the bar, and the arrow a
            // full card height above it. For heroes, the arrow sits at 1.1 times the bar's y.
            float carkHight = cardPos.GetComponent<Image>().rectTransform.rect.height;
            float cardBackAdjustY = adjustY + carkHight * 0.75f;
            cardPos.transform.localPosition = new Vector3(0, cardBackAdjustY, 0);

            float arrowY = adjustY + carkHight;
            arrow_img.transform.localPosition = new Vector3(0, arrowY, 0);
        }
        else {
            float arrowY = adjustY * 1.1f;
            arrow_img.transform.localPosition = new Vector3(0, arrowY, 0);
        }
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    public void UpdateInfo()
    {
        hpBarImg.fillAmount = ownUnit.unitModel.GetHpPer();
        // The shield bar always mirrors the HP fill.
        hpBarShield_img.fillAmount = hpBarImg.fillAmount;
        hp_text.text = ownUnit.unitModel.nowHp + "/" + ownUnit.unitModel.maxHp;
        shieldNum_text.text = ownUnit.unitModel.shield + "";
    }

    /// <summary>
    /// 更新buff
    /// </summary>
    public void UpdateBuff()
    {
        Dictionary<int, BuffModel> dic = ownUnit.buffControl.buffDic;
        for (int i = 0; i < buffCellList.Count; i++)
        {
            // Old cells are destroyed before new ones are built, so no icons repeat across calls.
            GameObject.Destroy(buffCellList[i].gameObject);
        }
        buffCellList.Clear();
        int j = 0;
        foreach (KeyValuePair<int, BuffModel> tempData in dic)
        {
            BuffModel model = tempData.Value;
            BuffCell cell = BuffCell.Create();
            cell.transform.SetParent(buffPos.transform);
            cell.transform.localScale = Vector3.one;
            // Icons are spaced 55 units apart in the dictionary's enumeration order.
            cell.transform.localPosition = new Vector3(j * 55, 0, 0);
            cell.SetModel(model);
            buffCellList.Add(cell);
            // Each buff model keeps a reference to the cell that shows it.
            model.cell = cell;
            j++;
        }
    }

    /// <summary>
    /// 展示牌堆
    /// </summary>
    public void ShowCard()
    {
        for (int i = 0; i < cardBackList.Count; i++)
        {
            GameObject.Destroy(cardBackList[i]);
        }
        cardBackList.Clear();
        // Card backs are 70 apart and centred on cardPos. Three cards give -70, 0 and 70. Four
        // cards give middle 2 and the +35 branch: -105, -35, 35 and 105.
        int remainder = ownUnit.unitModel.handCardList.Count % 2;
        int middle = ownUnit.unitModel.handCardList.Count / 2;
        for (int i = 0; i < ownUnit.unitModel.handCardList.Count; i++)
        {
            GameObject info = (GameObject)GameObject.Instantiate(Resources.Load("ui/normal/cardBack"));
            info.transform.SetParent(cardPos.transform);
            info.transform.localScale = Vector3.one;
            cardBackList.Add(info);
            if (remainder > 0)
            {
                float pX = (i - middle) * 70;
                Vector3 dePos = new Vector3(pX, 0, 0);
                info.transform.localPosition = dePos;
            }
            else
            {
                float pX = (i - middle) * 70 + 35;
                Vector3 dePos = new Vector3(pX, 0, 0);
                info.transform.localPosition = dePos;
            }

            Image card_img = info.GetComponent<Image>();
            int type = ownUnit.unitModel.handCardList[i].tableData.type;
            // The back sprite is chosen by the card's table type.
            card_img.sprite = Resources.Load("ui/normal/card_back_" + type, typeof(Sprite)) as Sprite;
        }
    }

    /// <summary>
    /// 显示意图
    /// </summary>
    /// <param name="theModel"></param>
    public void ShowIntent(CardModel theModel)
    {
        intentCell.Show(theModel);
    }

    public void CleanIntent()
    {
        intentCell.Hide();
    }

    public void CardScaleSmall()
    {
        // The intent cell waits 0.8 s, shrinks to zero over 0.5 s, then CleanIntent hides it.
        intentCell.transform.DOScale(0, 0.5f).SetDelay(0.8f).SetEase(Ease.InCubic).OnComplete(CleanIntent);
    }


    public void IsAbleTouch(bool isAble)
    {
        if(isAble)
        {
            Tools.AddTriggersListener(unit_img.gameObject, EventTriggerType.PointerEnter, PointEnter);
            Tools.AddTriggersListener(unit_img.gameObject, EventTriggerType.PointerExit, PointExit);
        }
        else
        {

            // Disabling destroys the whole EventTrigger component on the portrait, which drops
            // every trigger on it, not just the two added above.
            EventTrigger trigger = this.unit_img.gameObject.GetComponent<EventTrigger>();
            if (trigger != null)
            {
                GameObject.Destroy(trigger);
            }

        }
    }


    public void PointEnter(BaseEventData arg)
    {
        // No popup is built while a card is being checked, or while the unit is dead or asleep.
        if (Game.battleScene.heroCardControl.checkCard != null)
        {
            return;
        }
        if (ownUnit.isDie || ownUnit.isSleep)
        {
            return;
        }

        if (!ownUnit.isHero && !name_text.gameObject.activeSelf)
        {
            name_text.gameObject.SetActive(true);
        }


        // The popup is built only when the shared list is empty, so repeated enter events do not
        // stack cells.
        if (Game.battleScene.buffInfoCellList.Count == 0)
        {

            float pWidth = unit_img.rectTransform.rect.width;

            //buff阶段
            Dictionary<int, BuffModel> dic = ownUnit.buffControl.buffDic;

            int temp = 0;

            int maxIndex = dic.Count;


            // The column holds at most buffInfoRow buff rows. A shown enemy intent card then adds
            // one more row to maxIndex.
            if (maxIndex > ConfigData.buffInfoRow)
                maxIndex = ConfigData.buffInfoRow;

            //意图卡
            if (!ownUnit.isHero && intentCell.isShow)
            {

                maxIndex++;
                BuffInfoCell info = BuffInfoCell.CreateByCard(intentCell.cardModel);
                info.gameObject.transform.SetParent(Game.battleScene.buffInfoRoot.transform);
                info.gameObject.transform.localScale = Vector3.one;
                // The cell is offset 0.6 portrait widths plus half its own width to the right, or
                // mirrored left for enemies. The unit's x times UNIT_RATIO plus half normal_width
                // is then added.
                float pX = (pWidth * 0.6f + info.board_width / 2);
                if (!ownUnit.isHero)
                    pX = -pX;
                pX = pX + unit_img.rectTransform.position.x * ConfigData.UNIT_RATIO + (ConfigData.normal_width / 2);
                // The column is centred vertically with step s = 1.05 cell heights. With maxIndex
                // 3, rows land at s, 0 and -s. With maxIndex 2, the (maxIndex + 1) % 2 term shifts
                // them half a step, to s/2 and -s/2.
                float pY = (maxIndex / 2 - temp) * info.board_height * 1.05f - (info.board_height * 1.05f / 2) * ((maxIndex + 1) % 2);
                info.gameObject.transform.localPosition = new Vector3(pX, pY, 0);
                info.ownUnit = this.ownUnit;
                Game.battleScene.buffInfoCellList.Add(info);
                temp++;
            }


            foreach (KeyValuePair<int, BuffModel> tempData in dic)
            {
                BuffInfoCell info = BuffInfoCell.CreateByBuff(tempData.Value);

                info.gameObject.transform.SetParent(Game.battleScene.buffInfoRoot.transform);
                info.gameObject.transform.localScale = Vector3.one;
                float pX = 0;
                float pY = 0;
                // The first buffInfoRow cells, counting an intent cell, go in the near column.
                // Later cells move out by 1.55 cell widths.
                if (temp < ConfigData.buffInfoRow)
                {
                    pX = (pWidth * 0.6f + info.board_width / 2);
                    if (!ownUnit.isHero)
                        pX = -pX;
                    pX = pX + unit_img.rectTransform.position.x * ConfigData.UNIT_RATIO + (ConfigData.normal_width / 2);
                    pY = (maxIndex / 2 - temp) * info.board_height * 1.05f - (info.board_height * 1.05f / 2) * ((maxIndex + 1) % 2);

                }
                else
                {
                    pX = (pWidth * 0.6f + info.board_width * 1.55f);
                    if (!ownUnit.isHero)
                        pX = -pX;
                    pX=pX + unit_img.rectTransform.position.x * ConfigData.UNIT_RATIO + (ConfigData.normal_width/2);
                    // Second-column rows count down from the first cell's y, using temp modulo the
                    // row count.
                    pY = Game.battleScene.buffInfoCellList[0].gameObject.transform.localPosition.y - temp % ConfigData.buffInfoRow * info.board_height * 1.05f;

                }
                info.gameObject.transform.localPosition = new Vector3(pX, pY, 0);
                info.ownUnit = this.ownUnit;
                Game.battleScene.buffInfoCellList.Add(info);
                temp++;
            }
        }
    }
    public void PointExit(BaseEventData arg)
    {

        for (int i = 0; i < Game.battleScene.buffInfoCellList.Count; i++)
        {
            // Popup cells are destroyed before the list is cleared, so the next PointEnter
            // rebuilds from an empty list.
            GameObject.Destroy(Game.battleScene.buffInfoCellList[i].gameObject);
        }

        if (!ownUnit.isHero&&name_text.gameObject.activeSelf)
        {
            name_text.gameObject.SetActive(false);
        }

        Game.battleScene.buffInfoCellList.Clear();
    }

    /// <summary>
    /// 控制箭头显示
    /// </summary>
    /// <param name="pRet"></param>
    public void ControlArrow(bool pRet)
    {
        arrow_img.gameObject.SetActive(pRet);
    }


    /// <summary>
    /// 特效消失
    /// </summary>
    public void EffectFadeOut()
    {
        // Hover triggers and raycasts are removed, and then the whole group fades to 0 over 1 s.
        // EffectFadeIn reverses each step.
        IsAbleTouch(false);
        unit_img.raycastTarget = false;
      
        canvasGroup.DOFade(0, 1);
    }


    /// <summary>
    /// 特效开始
    /// </summary>
    public void EffectFadeIn()
    {
        IsAbleTouch(true);
        unit_img.raycastTarget = true;
      
        canvasGroup.DOFade(1, 1);
    }

    void Start()
    {
        // The arrow stays hidden until ControlArrow(true) is called.
        ControlArrow(false);
    }

    void Update()
    {
        // The trailing bar drops by nowSpeed per second and is clamped at the real fill. nowSpeed
        // grows by addSpeed each frame up to maxSpeed, and both are 0.5. So after the first frame
        // a drop from 1.0 to 0.5 takes about a second.
        if (hpBarTempImg.fillAmount > hpBarImg.fillAmount)
        {
            hpBarTempImg.fillAmount -= (nowSpeed*Time.deltaTime);
            if (hpBarTempImg.fillAmount <= hpBarImg.fillAmount)
            {
                hpBarTempImg.fillAmount = hpBarImg.fillAmount;
            }
            nowSpeed += addSpeed;
            if(nowSpeed>maxSpeed)
            {
                nowSpeed = maxSpeed;
            }
        }
        else if(hpBarTempImg.fillAmount<hpBarImg.fillAmount)
        {
            // Healing snaps the trailing bar up at once instead of animating.
            hpBarTempImg.fillAmount = hpBarImg.fillAmount;
        }
    }
}
