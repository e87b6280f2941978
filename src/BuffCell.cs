/*
 * A buff icon cell: Create builds it from a prefab, SetModel stores a BuffModel and draws its icon
 * and level, and AddAni plays a short pop effect on an overlay image that uses the same sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BuffCell : MonoBehaviour {
	public Image buff_img;
	public Text level_text;
	public Image aniImg;

	public BuffModel buffModel;

	public static BuffCell Create() {
		GameObject _newObject = Instantiate(Resources.Load("ui/cell/buff_cell")) as GameObject;
		_newObject.transform.localScale = Vector3.one;
		BuffCell _newCell = _newObject.GetComponent<BuffCell>();
		return _newCell;
	}

	public void AddAni() {
		aniImg.gameObject.SetActive (true);
		// The overlay starts at three times its size and fully transparent, then over 0.5s it
		// fades in and shrinks to normal size.
		aniImg.transform.localScale = new Vector3 (3f, 3f, 1f);
		aniImg.color = new Color (1f, 1f, 1f, 0f);
		aniImg.DOFade (1, 0.5f);
		aniImg.transform.DOScale (1, 0.5f);
		this.InvokeRepeating ("AddAniEnd", 0.5f, 0f);
	}

	/// <summary>
	/// Hides the pop overlay. AddAni schedules it by its name as a string, so renaming this method
	/// breaks that call without any compile error.
	/// </summary>
	public void AddAniEnd() {
		aniImg.gameObject.SetActive (false);
	}

	public void SetModel(BuffModel model) {
		buffModel = model;
		UpdateInfo ();
	}
	public void UpdateInfo() {
		buff_img.sprite = Resources.Load("buff/buff_" + buffModel.tableData.id, typeof(Sprite)) as Sprite;
		aniImg.sprite = buff_img.sprite;
		// A level of 0 hides the number, but the text is still written below.
		if (buffModel.level == 0) {
			level_text.enabled = false;
		} else {
			level_text.enabled = true;
		}
		level_text.text = buffModel.level + string.Empty;
		// Buffs with isPower > 0 show green for a level of zero or more and red for a negative
		// level (isPower 1 with level -2 shows a red "-2"). Other buffs always show red.
		if (buffModel.tableData.isPower > 0) {
			if (buffModel.level < 0) {
				level_text.color = Color.red;
			} else {
				level_text.color = Color.green;
			}
		} else {
			level_text.color = Color.red;
		}
	}
}
