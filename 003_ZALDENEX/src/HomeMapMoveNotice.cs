/*
 * Reports whether the scroll area is pressed: Start adds a hidden NGUI button whose press and
 * release messages set isPress, which Home3DMap reads before accepting scroll input.
 */
using UnityEngine;

//-----------------------------------------------
// Home用：スクロールの機能の当たり判定制御.
//-----------------------------------------------
public class HomeMapMoveNotice : MonoBehaviour
{

	public bool isPress{ get; private set; }

	void Start()
	{
		///////////////////////
		// ボタン制御.
		//
		// UIボタンスクリプト.
		UISprite uiSprite = gameObject.AddComponent<UISprite>();
		uiSprite.enabled	= false;

		// スクリプトはここのを見る.
		UIButton btn = gameObject.AddComponent<UIButton>();
		btn.tweenTarget = this.gameObject;		

		// 押し込みを判定する.
		UIButtonMessage msg = gameObject.AddComponent<UIButtonMessage>();
		msg.trigger = UIButtonMessage.Trigger.OnPress;
		msg.target = gameObject;
		msg.functionName = "OnBtn";

		msg = this.gameObject.AddComponent<UIButtonMessage>();
		msg.trigger = UIButtonMessage.Trigger.OnRelease;
		msg.target = gameObject;
		msg.functionName = "OnRelease";

		///////////////////////////

		isPress = true;
		// isPress starts true and the object is switched off, so the flag stays true until a
		// release is reported.
		gameObject.SetActive(false);
	}
	
	void Update()
	{
	}

	public void OnBtn()
	{
		isPress = true;
	}
	public void OnRelease()
	{
		isPress = false;
	}
}
