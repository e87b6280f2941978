/*
 * One reward entry in a list: SetModel stores a saved award item and picks the icon and label by
 * the item's type. A click sends the item's index in a click_item message.
 */
using UnityEngine;
using UnityEngine.UI;

public class CellAwardItem : MonoBehaviour {

	public Image icon_img;
	public Text word_text;

	public SaveAwardItemModel itemMolde;

	public void SetModel(SaveAwardItemModel theModel) {
		itemMolde = theModel;
		UpdateInfo ();
	}

	public void UpdateInfo() {
		// Award types not listed here leave the icon and text as they were.
		switch (itemMolde.itemType) {
		case eAwardItemType.gem:
			icon_img.sprite = Resources.Load ("ui/normal/jingshi", typeof(Sprite)) as Sprite;
			// For gems, value is the amount, shown before content text 26.
			word_text.text = itemMolde.value + Tools.GetContent (26);
			break;
		case eAwardItemType.chooseCard:
			icon_img.sprite = Resources.Load ("ui/normal/top_kazu", typeof(Sprite)) as Sprite;
			word_text.text = Tools.GetContent (27);
			break;
		case eAwardItemType.equip:
			// For equipment, value is used as the TEquip id. An id missing from the table throws
			// KeyNotFoundException.
			TEquip _tableData = TableData.TEquipData [itemMolde.value];
			icon_img.sprite = Resources.Load ("equip/eq_" + _tableData.id, typeof(Sprite)) as Sprite;
			word_text.text = _tableData.name;
			break;
		case eAwardItemType.chooseEquip:
			icon_img.sprite = Resources.Load ("ui/normal/yiwu", typeof(Sprite)) as Sprite;
			word_text.text = Tools.GetContent(28);
			break;
		}
	}

	public void OnClick() {
		// index is the only data sent, so the listener looks the reward up by that index.
		Game.msgMgr.SendMsg (MsgEvent.click_item, ValueArgs.Create(itemMolde.index));
	}
}
