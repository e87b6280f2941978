/*
 * Sets up the main menu and routes its buttons. Start makes the shared canvas render through the
 * main camera. It uses UpdateInfo to choose between the new-run and continue buttons, resets the
 * player, starts music and stores the current version in the options only when it differs.
 * OnButtonClick plays a click sound, then changes scene or opens a layer; "continue" rebuilds the
 * player from the save and picks the scene from the saved room type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainScene : BaseScene
{
	public Text version_text;

	public GameObject start_Bt;
	public GameObject continue_Bt;
	public GameObject exit_bt;
	public GameObject notice_bt;

	public Button restart_Bt;

	// Use this for initialization
	void Start()
	{
		BeChangeSceneBegin();
		Game.ShowTopUi(false);
		Game.layerRoot.theCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		Game.layerRoot.theCanvas.worldCamera = Camera.main;
		UpdateInfo();
		Game.ResetPlayer();
		Game.musicMgr.PlayMusic(eMusicType.battle);
		// Saving only on a mismatch avoids rewriting the options on every menu visit.
		if (Game.optionData.gameVerison != ConfigData.version)
		{
			Game.optionData.gameVerison = ConfigData.version;
			Game.optionData.Save();
		}
		version_text.text = Tools.GetContent(414) + ConfigData.version;
	}

	/// <summary>
	/// 更新存档按钮是否能显示
	/// </summary>
	public void UpdateInfo()
	{
		if (HeroData.IsCreate())
		{
			HeroData heroData = HeroData.Load();
			// A save whose gameState is not 0 is handled like having no save once CleanPlayer
			// runs; only gameState 0 shows continue and enables restart.
			if (heroData.gameState != 0)
			{
				Game.CleanPlayer();
				start_Bt.gameObject.SetActive(true);
				continue_Bt.gameObject.SetActive(false);
				restart_Bt.interactable = false;
			}
			else
			{
				start_Bt.gameObject.SetActive(false);
				continue_Bt.gameObject.SetActive(true);
				restart_Bt.interactable = true;
			}
		}
		else
		{
			start_Bt.gameObject.SetActive(true);
			continue_Bt.gameObject.SetActive(false);
			restart_Bt.interactable = false;
		}
	}

	/// <summary>
	/// 按钮
	/// </summary>
	public override void OnButtonClick(string tag)
	{
		base.OnButtonClick(tag);
		Game.musicMgr.PlaySound("ui_click");
		switch (tag)
		{
			case "start":
				ChangeScene(eSceneTag.hero);
				break;
			case "continue":
				// InitPlayer runs before heroData is read here for upLevel and roomType.
				Game.InitPlayer();
                Game.upLevel = Game.heroData.GetUpLevel();
                // Enemy, elite and boss rooms all resume in the battle scene; a room type not
                // listed here leaves the scene unchanged.
                switch ((eRoomType)Game.heroData.roomType)
				{
					case eRoomType.start:
						ChangeScene(eSceneTag.start);
						break;
					case eRoomType.enemy:
					case eRoomType.elite:
					case eRoomType.boss:
						ChangeScene(eSceneTag.battle);
						break;
					case eRoomType.box:
						ChangeScene(eSceneTag.box);
						break;
					case eRoomType.fire:
						ChangeScene(eSceneTag.fire);
						break;
					case eRoomType.shop:
						ChangeScene(eSceneTag.shop);
						break;
					case eRoomType.unknow:
						ChangeScene(eSceneTag.Event);
						break;
				}
				break;
			case "set":
				Game.layerRoot.OpenLayer(eLayerTag.SetLayer, null);
				break;
			case "info":
				// Both this and exit open the same confirmation layer; only the type passed in
				// tells it which action to confirm.
				Game.layerRoot.OpenLayer(eLayerTag.SureLayer, TypeModel.Create((int)eSureLayerType.resetGame));
				break;
			case "card":
				Game.layerRoot.OpenLayer(eLayerTag.CardBookLayer, null);
				break;
			case "equip":
				Game.layerRoot.OpenLayer(eLayerTag.EquipBookLayer, null);
				break;
			case "exit":
				Game.layerRoot.OpenLayer(eLayerTag.SureLayer, TypeModel.Create((int)eSureLayerType.exitGame));
				break;
			case "notice":
				Game.layerRoot.OpenLayer(eLayerTag.NoticeLayer, null);
				break;
		}
	}

	void Update()
	{
	}
}
