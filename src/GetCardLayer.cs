/*
 * Displays the cards in a GetCardListModel as a row of card previews over a dimmed mask, then
 * animates each one away. Show brings the layer to the front and passes the model to UpdateData,
 * which builds one PlayCard per entry and picks the removal or gain animation from the model's
 * type. The last tween of each card destroys that card, hides the layer and restores the top bar's
 * leave button.
 */
using UnityEngine;
using Pathfinding;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class GetCardLayer : BaseLayer
{

	public Image borad_img;
	public Image mask_img;
	public GetCardListModel listModel;
	public override void Show (BaseModel model = null)
	{
		this.gameObject.SetActive (true);
		this.gameObject.transform.SetAsLastSibling ();
		UpdateData (model);
	}

	public override void UpdateData (BaseModel theModel = null)
	{
		listModel = (GetCardListModel)theModel;

		Game.musicMgr.PlaySound ("ui_getCard");

		int len = listModel.cardList.Count;
		for (int i = 0; i < len; i++) {
			CardModel model = CardModel.Create (listModel.cardList [i]);
			PlayCard showCard = PlayCard.Create ();

			showCard.SetState (ePlayCardState.showCard);    
		
			showCard.SetModel (model);
		
			showCard.gameObject.transform.SetParent (borad_img.transform);
			Tools.ObjSetScale (showCard.gameObject, 1.3f);
			// Centres the row with 400-unit spacing: three cards get x -400, 0 and 400; for two
			// cards len/2 is 1 and the even-count offset adds 200, giving -200 and 200. The world
			// position then divides by 100.
			float firstX = (i - len / 2) * 400 + ((len - 1) % 2) * 200; 
			showCard.gameObject.transform.position = new Vector3 (firstX / 100, 0, 0);
			switch (listModel.type) {
			case eGetType.removeCard:
				Ani_remove (showCard);
				break;
			case eGetType.uplvCard:
			case eGetType.getCard:
				Ani_get (showCard);
				break;
			}
		}


		Tools.ImgSetAlpha (mask_img, 0.784f);
		mask_img.DOFade (0, 0.5f).SetDelay (0.7f).SetEase (Ease.InSine);
	}

	void Ani_remove (PlayCard theCard)
	{
		Tools.ObjSetScale (theCard.gameObject, 0.9f);
		Sequence sequence = DOTween.Sequence ();    

		Tweener tween1 = theCard.transform.DOScale (1.4f, 0.25f).SetDelay (0).SetEase (Ease.InSine);

		Tweener tween2 = theCard.transform.DOScale (1.3f, 0.1f).SetEase (Ease.InSine);
		Tweener tween3 = theCard.group.DOFade (0, 0.4f).SetDelay (0.6f).SetEase (Ease.InSine).OnComplete (() => {
			Object.Destroy (theCard.gameObject);
			this.Hide (true);
			Game.topUi.ShowLeaveBt();
		});

		sequence.Append (tween1);
		sequence.Append (tween2);
		sequence.Append (tween3);
	}

	void Ani_get (PlayCard theCard)
	{
		Tools.ObjSetScale (theCard.gameObject, 0.9f);
		Sequence sequence = DOTween.Sequence ();    

		Tweener tween1 = theCard.transform.DOScale (1.4f, 0.2f).SetEase (Ease.InSine);
		Tweener tween2 = theCard.transform.DOScale (1.3f, 0.08f).SetEase (Ease.InSine);


		Tweener tween3 = theCard.transform.DOMove (Game.topUi.cardNum_text.transform.position, 0.4f).SetDelay (0.5f).SetEase (Ease.InSine).OnComplete (() => {
			Object.Destroy (theCard.gameObject);
			this.Hide (true);
			Game.topUi.ShowLeaveBt();
		});

		sequence.Append (tween1);
		sequence.Append (tween2);
		sequence.Append (tween3);

		// Runs alongside the sequence. 0.78 s is 0.2 + 0.08 + 0.5, the two scale steps plus the
		// move's delay, so the shrink lines up with the move toward the card counter.
		theCard.transform.DOScale (0f, 0.4f).SetDelay (0.78f).SetEase (Ease.InSine);
	}
}
