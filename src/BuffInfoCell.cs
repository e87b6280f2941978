/*
 * Builds a tooltip panel that explains either a buff or a card type. Each of the two factories
 * instantiates the same prefab, stores its model and fills the panel: a card's text comes from
 * Tools.GetContent, offset by the card type, and a buff's text comes from its table row. Both fill
 * methods also store the board's rect size in board_width and board_height.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffInfoCell : MonoBehaviour {

	public Image board_img;
	public Image icon_img;
	public Text name_text;
	public Text des_text;
	public Text type_text;
	public BuffModel buffModel;
	public CardModel cardModel;
	[HideInInspector]
	public float board_width;
	[HideInInspector]
	public float board_height;
	[HideInInspector]
	public BattleUnit ownUnit;

	public static BuffInfoCell CreateByBuff(BuffModel theBuff) {
		GameObject _newObject = Instantiate(Resources.Load("ui/cell/buffInfo_cell")) as GameObject;
		_newObject.transform.localScale = Vector3.one;
		BuffInfoCell _newCell = _newObject.GetComponent<BuffInfoCell>();
		_newCell.buffModel = theBuff;
		_newCell.UpdateInfoByBuff ();
		return _newCell;
	}

	public static BuffInfoCell CreateByCard(CardModel theCard) {
		GameObject _newObject = Instantiate(Resources.Load("ui/cell/buffInfo_cell")) as GameObject;
		_newObject.transform.localScale = Vector3.one;
		BuffInfoCell _newCell = _newObject.GetComponent<BuffInfoCell>();
		_newCell.cardModel = theCard;
		_newCell.UpdateInfoByCard ();
		return _newCell;
	}

	void Start () {
	
	}

	/// <summary>
	/// For a card of type 11, the name comes from content id 31 and the description from 51. If
	/// param 1 is above 1 the description comes from 61, and if equip 415 is owned it comes from
	/// 71, which overrides 61.
	/// </summary>
	public void UpdateInfoByCard() {
		icon_img.sprite = Resources.Load("ui/normal/YiTu_" + cardModel.tableData.type, typeof(Sprite)) as Sprite;
		// The size is read from the rect at fill time and stored, so it shows the layout as it was
		// at that moment.
		board_width = board_img.rectTransform.rect.width;
		board_height = board_img.rectTransform.rect.height;
		name_text.text = Tools.GetContent (cardModel.tableData.type + 20);
		type_text.gameObject.SetActive (false);

		string _des = Tools.GetContent (cardModel.tableData.type + 40);
		if (cardModel.tableData.type == 11 && cardModel.getNewParam (1) > 1) {
			_des = Tools.GetContent (cardModel.tableData.type + 50);
		}
		if (cardModel.tableData.type == 11 || cardModel.tableData.type == 17 || cardModel.tableData.type == 18) {
			// GetEquip returning null means the equip is not owned, and the normal description is
			// kept.
			EquipModel _equip = Game.player.equipControl.GetEquip (415);
			if (_equip != null) {
				_des = Tools.GetContent (cardModel.tableData.type + 60);
			}
		}
		// Replace swaps every "{0}" for param 0 and every "{1}" for param 1 as plain strings. A
		// text without these markers is left unchanged.
		string _str = "{0}";
		int _index = _des.IndexOf (_str);
		if (_index >= 0) {
			string _paramStr = cardModel.getNewParam (0) + string.Empty;
			_des = _des.Replace (_str, _paramStr);
		}
		_str = "{1}";
		_index = _des.IndexOf (_str);
		if (_index >= 0) {
			string _paramStr = cardModel.getNewParam (1) + string.Empty;
			_des = _des.Replace (_str, _paramStr);
		}
		des_text.text = _des;
	}

	public void UpdateInfoByBuff() {
		icon_img.sprite = Resources.Load("buff/buff_" + buffModel.tableData.id, typeof(Sprite)) as Sprite;
		board_width = board_img.rectTransform.rect.width;
		board_height = board_img.rectTransform.rect.height;
		// A nonzero level is added to the name in parentheses, for example "Name(3)". A level of 0
		// shows only the name.
		if (buffModel.level != 0) {
			name_text.text = buffModel.tableData.name + "(" + buffModel.level + ")";
		} else {
			name_text.text = buffModel.tableData.name;
		}
		type_text.gameObject.SetActive (true);

		// Same rule as the buff icon: isPower > 0 with a level of zero or more gets content 16 in
		// green. Every other case gets content 15 in red.
		if (buffModel.tableData.isPower > 0) {
			if (buffModel.level < 0) {
				type_text.text = Tools.GetContent (15);
				type_text.color = Color.red;
			} else {
				type_text.text = Tools.GetContent (16);
				type_text.color = Color.green;
			}
		} else {
			type_text.text = Tools.GetContent (15);
			type_text.color = Color.red;
		}

		string _des = buffModel.tableData.effect;
		// A negative level switches the text to effectAdd.
		if (buffModel.level < 0) {
			_des = buffModel.tableData.effectAdd;
		}
		string _str = "{0}";
		// The marker check always reads effect, even when _des holds effectAdd. So a marker in
		// effectAdd is filled only if effect has the same marker.
		int _index = buffModel.tableData.effect.IndexOf (_str);
		if (_index >= 0) {
			// The shown value is the param times the size of the level: param 5 at level -3 shows
			// "15".
			string _paramStr = buffModel.getParam (0) * Mathf.Abs(buffModel.level) + string.Empty;
			_des = _des.Replace (_str, _paramStr);
		}
		_str = "{1}";
		_index = buffModel.tableData.effect.IndexOf (_str);
		if (_index >= 0) {
			string _paramStr = buffModel.getParam (1) * Mathf.Abs(buffModel.level) + string.Empty;
			_des = _des.Replace (_str, _paramStr);
		}

		des_text.text = _des;
	}
}
