/*
 * Runs the starting room and registers itself as Game.startScene in Awake. Start may open the
 * daily gift layer. Once GetSeeBoss is true, it prepares a set of reward cards, reusing the set
 * stored in the options or rolling and storing a new one, so re-entering shows the same choice.
 * The award button opens the award layer with that set, but only when GetSeeBoss is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartScene : BaseScene
{
	public Text word_text;

	public SaveAwardItemModel chooseModel;

	void Awake()
	{
		Game.startScene = this;
	}

	// Use this for initialization
	void Start()
	{
		BeChangeSceneBegin();
		Game.ShowTopUi(true);

		if (
            Game.optionData.GetDayGiftNum() > 0 &&
            Game.optionData.CheckTeach(1) &&
            !Game.heroData.isGetDayGift)
		{
			Game.layerRoot.OpenLayer(eLayerTag.DayGiftLayer, null);
		}

		Game.topUi.ShowLeaveBt();
		Game.topUi.SetRenderCamera();
		chooseModel = SaveAwardItemModel.Create();
        
        if (Game.optionData.GetSeeBoss())
		{
			word_text.text = Tools.GetContent(405);

			//判断是否是读取
			int[] saveCardArry = Game.optionData.GetStartAwardArray();
			// A first entry of 0 is taken to mean no set is stored yet.
			if (saveCardArry[0] == 0)
			{
				List<int> qualityCardList = new List<int>();
				for (int i = 0; i < ConfigData.awardCardNum; i++)
				{
					// r is 0 to 99; with thresholds of, say, 60 and 90 in row 1 of
					// floorCardQuality, r = 75 gives blue and r = 95 gives yellow.
					int r = UnityEngine.Random.Range(0, 100);
					if (r < ConfigData.floorCardQuality[1, 0])
					{
						qualityCardList.Add((int)eCardQualityType.gray);
					}
					else if (r < ConfigData.floorCardQuality[1, 1])
					{
						qualityCardList.Add((int)eCardQualityType.blue);
					}
					else
					{
						qualityCardList.Add((int)eCardQualityType.yellow);
					}
				}
				Tools.ListRandom<int>(Game.player.AllCardList);

				int getIndex = 0;
				// Each slot starts holding a quality code. A card whose quality equals a code
				// still in the list replaces the first such slot with its id. The scan stops once
				// awardCardNum slots are filled.
				for (int i = 0; i < Game.player.AllCardList.Count; i++)
				{
					int cardId = Game.player.AllCardList[i];
					TCard card = TableData.TCardData[cardId];
					int slot = qualityCardList.IndexOf(card.quality);
					if (slot >= 0)
					{
						qualityCardList[slot] = cardId;
						getIndex++;
						if (getIndex == ConfigData.awardCardNum)
						{
							break;
						}
					}
				}
				//选择的卡保存一下
				List<int> saveArry = new List<int>();
				for (int i = 0; i < ConfigData.awardCardNum; i++)
				{
					SaveCardModel cardModel = SaveCardModel.Create(qualityCardList[i]);
					chooseModel.AddCard(cardModel);
					saveArry.Add(qualityCardList[i]);
				}
				Game.optionData.SetStartAwardArray(saveArry);
			}
			else
			{
				for (int i = 0; i < saveCardArry.Length; i++)
				{
					SaveCardModel cardModel = SaveCardModel.Create(saveCardArry[i]);
					chooseModel.AddCard(cardModel);
				}
			}
		}
		else
		{
			word_text.text = Tools.GetContent(404);
		}
	}


	/// <summary>
	/// 按钮监听
	/// </summary>
	public override void OnButtonClick(string tag)
	{
		base.OnButtonClick(tag);
		if (tag == "award" && Game.optionData.GetSeeBoss())
			Game.layerRoot.OpenLayer(eLayerTag.AwardLayer, chooseModel);
	}

	void Update()
	{
	}
}
