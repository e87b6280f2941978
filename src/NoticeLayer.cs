/*
 * Static notice that reads no model data and hides itself when "sure" is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeLayer : BaseLayer
{


	public override void UpdateData(BaseModel theModel = null)
	{

     
    }

	public override void OnButtonClick (string tag)
	{
		base.OnButtonClick (tag);
		switch (tag) {
		case "sure":
			Hide (true);	
			break;
		}
	}
}
