/*
 * A card view: Create builds it from a prefab with no selection shown, UpdateInfo draws the card
 * for a table id, and IsShowDes turns the keyword info boards on or off. A click sends the card's
 * index, which the owner sets, in a click_card message. The effect text uses rich-text color and
 * size tags, so the Text component must have rich text on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class CellCard : MonoBehaviour {
	public CanvasGroup group;
	public Image type_img;
	public Text cost_text;
	public Image costBack_img;
	public Text name_text;
	public Image icon_img;
	public Image choose_img;
	public Text effect_text;
	public Button click_bt;
	public Image[] infoBoardArray;
	public Text[] infoTextArray;
	private bool isShowInfo;
	[HideInInspector]
	public int index;
	public TCard tableData;

	public static CellCard Create() {
		GameObject _newObject = Instantiate(Resources.Load("ui/cell/Cell_Card")) as GameObject;
		_newObject.transform.localScale = Vector3.one;
		CellCard _newCell = _newObject.GetComponent<CellCard>();
		_newCell.SetSelect (false);
		return _newCell;
	}

	public void SetSelect(bool isSelect) {
		choose_img.gameObject.SetActive (isSelect);
	}

	public void SetClick(bool isClick) {
		click_bt.gameObject.SetActive (isClick);
	}

	public void UpdateInfo(int id) {
		tableData = TableData.TCardData [id];
		CardModel _model = CardModel.Create (id);
		int _cardType = _model.tableData.type;
		int _quality = _model.tableData.quality;
		// Frame sprite index = type × 10 + quality: type 2 with quality 3 loads "cr_23".
		int _typeIndex = _cardType * 10 + _quality; 
		type_img.sprite = Resources.Load ("ui/normal/cr_" + _typeIndex, typeof(Sprite)) as Sprite;
		// Locked cards (isLock > 0) hide both the cost text and its background.
		if (tableData.isLock > 0) {
			costBack_img.gameObject.SetActive (false);
			cost_text.gameObject.SetActive (false);
		} else {
			costBack_img.gameObject.SetActive (true);
			cost_text.gameObject.SetActive (true);
			cost_text.text = tableData.energy + string.Empty;
		}
		name_text.text = tableData.name + string.Empty;
		// The last digit of the id picks the name color: 1 is white, 2 is green. Any other digit
		// keeps the current color.
		if (tableData.id % 10 == 1) {
			name_text.color = Color.white;
		} else if (tableData.id % 10 == 2) {
			name_text.color = Color.green;
		}
		// Integer division drops the last digit, so ids 1051 and 1052 both load "card_1050".
		icon_img.sprite = Resources.Load ("card/card_" + (_model.tableData.id/10*10), typeof(Sprite)) as Sprite;

		string _str = _model.tableData.effect;
		string _iconStr = "{0}";
		int _index = _str.IndexOf (_iconStr);
		if (_index >= 0) {
			// The value is padded with no-break spaces and shown at size 22 so it stands out in
			// the effect text.
			string _paramStr = "<color=#FFFFFEFF><size=22>\u00A0" + _model.getNewParam(0) + "\u00A0</size></color>";
			_str = _str.Replace (_iconStr, _paramStr);
		}
		// Every keyword name from the TWord table found in the text gets an orange color tag.
		foreach (KeyValuePair<int, TWord> itemPair in TableData.TWordData) {
			string _iconStr2 = itemPair.Value.name;
			string _paramStr2 = "<color=#FFAE00FF>" + _iconStr2 + "</color>";
			_str = _str.Replace (_iconStr2, _paramStr2);
		}

		effect_text.text = _str;
	}

	public void IsShowDes(bool isShow) {
		// isShowInfo guards both branches, so calling with the same value again does nothing.
		if (isShow && !isShowInfo) {
			isShowInfo = true;
			string[] _list = tableData.describeList.Split (';');
			for (int i = 0; i < _list.Length; i++) {
				// Each ';' entry is read as a float and cut to an int, so "3.0" gives 3. An empty
				// entry makes float.Parse throw. The list must not be longer than infoBoardArray.
				int _id = (int)float.Parse (_list [i]);
				// Ids of zero or less leave their board slot as it was.
				if (_id > 0) {
					TWord _tTable = TableData.TWordData [_id];
					infoBoardArray [i].gameObject.SetActive (true);
					infoTextArray [i].text = _tTable.name + _tTable.effect;
					Tools.ImgSetAlpha (infoBoardArray [i], 0f);
					// The board and the text both fade in over 0.2s after a 0.2s delay.
					infoBoardArray [i].DOFade (1, 0.2f).SetDelay (0.2f);
					Tools.TextSetAlpha (infoTextArray [i], 0f);
					infoTextArray [i].DOFade (1, 0.2f).SetDelay (0.2f);
				}
			}
		} else if (!isShow && isShowInfo) {
			isShowInfo = false;
			// Hiding turns off every board, not only the ones that were shown.
			for (int i = 0; i < infoBoardArray.Length; i++) {
				infoBoardArray [i].gameObject.SetActive (false);
			}
		}
	}

	public void Click() {
		Game.musicMgr.PlaySound ("ui_click");
		Game.msgMgr.SendMsg (MsgEvent.click_card, ValueArgs.Create(index));
	}
}
