/*
 * Drives the end-turn button through message events. action_begin locks it, action_end locks it
 * and shows the enemy image, and can_end_action unlocks it. Energy-change events start or stop a
 * looping hint sound for as long as the hero still has energy and a card it can play. Listeners
 * are added in Start and removed in OnDestroy with the same handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class CellActionEnd : MonoBehaviour {
	public Button end_bt;
	public Image enemy_img;
	public Image light_img;
	public Image round_img;
	public Button light_bt;

	void Start () {
		Game.msgMgr.AddListener(MsgEvent.action_begin, new CallFun(ActionBegin));
		Game.msgMgr.AddListener(MsgEvent.action_end, new CallFun(ActionEnd));
		Game.msgMgr.AddListener(MsgEvent.can_end_action, new CallFun(CanEndAction));
		Game.msgMgr.AddListener (MsgEvent.energy_change, new CallFun (TipActionEnd));
		Game.msgMgr.AddListener (MsgEvent.card_energy_change, new CallFun (TipActionEnd));
	}

	void OnDestroy() {
		Game.msgMgr.RemoveListener(MsgEvent.action_begin, new CallFun(ActionBegin));
		Game.msgMgr.RemoveListener(MsgEvent.action_end, new CallFun(ActionEnd));
		Game.msgMgr.RemoveListener(MsgEvent.can_end_action, new CallFun(CanEndAction));
		Game.msgMgr.RemoveListener (MsgEvent.energy_change, new CallFun (TipActionEnd));
		Game.msgMgr.RemoveListener (MsgEvent.card_energy_change, new CallFun (TipActionEnd));
	}

	/// <summary>
	/// The click only sends action_end. Locking the button and showing the enemy image are left to
	/// this component's own ActionEnd listener.
	/// </summary>
	public void OnButtonClick() {
		Game.musicMgr.PlaySound ("ui_click");
		Game.msgMgr.SendMsg (MsgEvent.action_end);
	}

	void ActionBegin(System.EventArgs theArgs) {
		end_bt.interactable = false;
		enemy_img.gameObject.SetActive (false);
		light_img.gameObject.SetActive (false);
		light_bt.gameObject.SetActive (false);
	}

	void ActionEnd(System.EventArgs theArgs) {
		end_bt.interactable = false;
		enemy_img.gameObject.SetActive (true);
		light_img.gameObject.SetActive (false);
		light_bt.gameObject.SetActive (false);
		// round_img is hidden here and in CanEndAction but never shown in this class.
		round_img.gameObject.SetActive (false);
	}

	void CanEndAction(System.EventArgs theArgs) {
		end_bt.interactable = true;
		enemy_img.gameObject.SetActive (false);
		round_img.gameObject.SetActive (false);
	}

	void TipActionEnd(System.EventArgs theArgs) {
		int _pow = Game.player.heroUnit.unitModel.nowEnergy;
		// Exists returns false for an empty hand, so the hint stops when there are no cards.
		// CheckUseCard is called with false for every card until one passes.
		bool _isCanPlayCard = Game.player.heroUnit.unitModel.handCardList.Exists (_card => Game.player.heroUnit.CheckUseCard (_card, false));
		// The loop plays only when both conditions hold. Zero energy, or only unplayable cards,
		// stops it.
		if (_pow > 0 && _isCanPlayCard) {
			Game.musicMgr.PlayLoop ("click_pow", end_bt.GetComponent<RectTransform>());
			end_bt.transform.localScale = Vector3.one;
		} else {
			Game.musicMgr.StopLoop ("click_pow");
			// Both branches reset the scale to 1, so the button never keeps a changed size.
			end_bt.transform.localScale = Vector3.one;
		}
	}
}
