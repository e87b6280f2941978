/*
 * Shows one card and reacts to it. Create loads the prefab with selection off; SetModel links the
 * card and a CardModel both ways and redraws; UpdateInfo builds the cost, name, icon and effect
 * text from the table row and the lock state. In battle the card can change its cost, upgrade in
 * place and block selection for a while; elsewhere OnClick reports its index by message when the
 * card is in the clickCard state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// 一张卡牌：战斗中的手牌（子物体touch带有tag为card的碰撞框，供拖动出牌），或列表、奖励、图鉴中的卡牌
/// </summary>
public class PlayCard : MonoBehaviour {
	public Image type_img;
	public Text cost_text;
	public Image costBack_img;
	public Text name_text;
	public Image icon_img;
	public Text effect_text;
	public Image choose_img;
	public Image light_img;
	public Image[] infoBoardArray;
	public Text[] infoTextArray;
	[HideInInspector]
	public CanvasGroup group;
	[HideInInspector]
	public CardModel cardModel;
	[HideInInspector]
	public int index;
	//所属单位，手牌才有
	[HideInInspector]
	public BattleUnit ownUnit;
	//不可被选中（已打出、正在移动）
	[HideInInspector]
	public bool unSelect;
	/// <summary>
	/// By default the card is drawn as open and ignores clicks until SetState picks clickCard.
	/// </summary>
	private ePlayCardState state = ePlayCardState.showCard;
	private eCardLockState lockState = eCardLockState.open;
	private bool isShowInfo;

	public static PlayCard Create() {
		GameObject _newObject = Instantiate(Resources.Load("ui/cell/PlayCard")) as GameObject;
		_newObject.transform.localScale = Vector3.one;
		PlayCard _newCard = _newObject.GetComponent<PlayCard>();
		_newCard.SetSelect (false);
		return _newCard;
	}

	public static PlayCard Create(BattleUnit ownUnit) {
		PlayCard _newCard = Create ();
		_newCard.ownUnit = ownUnit;
		return _newCard;
	}

	void Awake () {
		group = GetComponent<CanvasGroup> ();
	}

	public void SetState(ePlayCardState theState) {
		state = theState;
		light_img.gameObject.SetActive (state == ePlayCardState.playCard);
	}

	public void SetLockState(eCardLockState theState) {
		lockState = theState;
	}

	public void SetSelect(bool isSelect) {
		choose_img.gameObject.SetActive (isSelect);
	}

	/// <summary>
	/// 一段时间内不可被选中，time小于0时一直不可选中
	/// </summary>
	public void UnSelect(float time) {
		unSelect = true;
		// Cancels any pending ReSelect so that only the latest call decides when selection
		// returns; a negative time keeps the card blocked until another call.
		CancelInvoke ();
		if (time >= 0) {
			InvokeRepeating ("ReSelect", time, 0);
		}
	}

	void ReSelect() {
		unSelect = false;
	}

	public void SetModel(CardModel theModel) {
		cardModel = theModel;
		// The back-link lets code that holds the model reach this card; hiding descriptions first
		// keeps the old card's notes from showing.
		cardModel.theCard = this;
		IsShowDes (false);
		UpdateInfo ();
	}

	public void UpdataData() {
		UpdateInfo ();
	}

	/// <summary>
	/// 按卡牌当前的数据刷新显示
	/// </summary>
	public void UpdateInfo() {
		TCard _tableData = cardModel.tableData;
		// The frame sprite key is type*10+quality; for example type 2 and quality 3 give "cr_23".
		int _typeIndex = _tableData.type * 10 + _tableData.quality;
		type_img.sprite = Resources.Load ("ui/normal/cr_" + _typeIndex, typeof(Sprite)) as Sprite;
		// The cost is hidden for locked cards and for rows whose isLock is above zero.
		if (_tableData.isLock > 0 || lockState == eCardLockState.locked) {
			costBack_img.gameObject.SetActive (false);
			cost_text.gameObject.SetActive (false);
		} else {
			costBack_img.gameObject.SetActive (true);
			cost_text.gameObject.SetActive (true);
			cost_text.text = cardModel.energyCost + string.Empty;
		}

		//未解锁
		if (lockState == eCardLockState.locked) {
			name_text.text = Tools.GetContent (408);
			name_text.color = Color.white;
			icon_img.sprite = Resources.Load ("ui/normal/card_suo", typeof(Sprite)) as Sprite;
		} else {
			name_text.text = _tableData.name + string.Empty;
			// An id ending in 2 colours the name green; the icon drops the last digit, so ids 1011
			// and 1012 both use "card_1010".
			if (_tableData.id % 10 == 2) {
				name_text.color = Color.green;
			} else {
				name_text.color = Color.white;
			}
			icon_img.sprite = Resources.Load ("card/card_" + (_tableData.id / 10 * 10), typeof(Sprite)) as Sprite;
		}

		//未解锁和未知的卡牌不显示效果
		if (lockState != eCardLockState.open) {
			effect_text.text = "???";
			return;
		}
		string _str = _tableData.effect;
		string _iconStr = "{0}";
		int _index = _str.IndexOf (_iconStr);
		// Every "{0}" is replaced with the first parameter from getNewParam, wrapped in rich-text
		// colour and size tags.
		if (_index >= 0) {
			string _paramStr = "<color=#FFFFFEFF><size=22>\u00A0" + cardModel.getNewParam(0) + "\u00A0</size></color>";
			_str = _str.Replace (_iconStr, _paramStr);
		}
		// Then every keyword name from TWordData is coloured wherever it appears in the text.
		foreach (KeyValuePair<int, TWord> itemPair in TableData.TWordData) {
			string _iconStr2 = itemPair.Value.name;
			string _paramStr2 = "<color=#FFAE00FF>" + _iconStr2 + "</color>";
			_str = _str.Replace (_iconStr2, _paramStr2);
		}
		effect_text.text = _str;
	}

	/// <summary>
	/// 战斗中改变手牌的能量消耗
	/// </summary>
	public void ChangeEnergyCost(int cost) {
		cardModel.energyCost = cost;
		UpdateInfo ();
	}

	/// <summary>
	/// 战斗中升级手牌（只在本场战斗有效）
	/// </summary>
	public void UpLvCard() {
		List<CardModel> _handList = ownUnit.unitModel.handCardList;
		// Swaps in the model with the next id at the same hand position, so 1011 becomes 1012; the
		// table row for the new id must exist.
		CardModel _newModel = CardModel.Create (cardModel.id + 1);
		_handList [_handList.IndexOf (cardModel)] = _newModel;
		SetModel (_newModel);
	}

	public void IsShowDes(bool isShow) {
		// isShowInfo guards both branches, so repeated show or hide calls do nothing.
		if (isShow && !isShowInfo) {
			isShowInfo = true;
			string[] _list = cardModel.tableData.describeList.Split (';');
			for (int i = 0; i < _list.Length; i++) {
				// The i-th describe id fills the i-th board, so describeList must not list more
				// entries than there are boards; ids of 0 or less leave their board as it was.
				int _id = (int)float.Parse (_list [i]);
				if (_id > 0) {
					TWord _tTable = TableData.TWordData [_id];
					infoBoardArray [i].gameObject.SetActive (true);
					infoTextArray [i].gameObject.SetActive (true);
					infoTextArray [i].text = _tTable.name + _tTable.effect;
					Tools.ImgSetAlpha (infoBoardArray [i], 0f);
					// Board and text fade in over 0.2 seconds after a 0.2-second delay.
					infoBoardArray [i].DOFade (1, 0.2f).SetDelay (0.2f);
					Tools.TextSetAlpha (infoTextArray [i], 0f);
					infoTextArray [i].DOFade (1, 0.2f).SetDelay (0.2f);
				}
			}
		} else if (!isShow && isShowInfo) {
			isShowInfo = false;
			// Hiding clears every board, not only the ones that were shown.
			for (int i = 0; i < infoBoardArray.Length; i++) {
				infoBoardArray [i].gameObject.SetActive (false);
				infoTextArray [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// 点击卡牌（列表、奖励、图鉴中可点击的卡牌）
	/// </summary>
	public void OnClick() {
		if (state != ePlayCardState.clickCard) {
			return;
		}
		Game.musicMgr.PlaySound ("ui_click");
		// Listeners of click_card receive this card's index, which the caller must set beforehand.
		Game.msgMgr.SendMsg (MsgEvent.click_card, ValueArgs.Create(index));
	}
}
