/*
 * Opens the rare-card popup. Init starts the HSUIRareCard load in the order it needs (Init,
 * SetCard, SetScrollAnim), attaches a horizontal scrollbar and moves input to layer 100 with its
 * own cursor. onClose raises DidClose once. Dispose closes the scrollbar, destroys the popup, sets
 * the layer back to 0 and pops the cursor.
 */
using System;
using UnityEngine;

public class UIRareList : MCView, IDisposable
{
	public static UIRareList Open(HuntStageInfo info)
	{
		GameObject go = Instantiate(MCSceneAssets.Load("HuntSelect/UI_RareCards")) as GameObject;
		UIRareList obj = go.GetComponent<UIRareList>();
		obj.Init(info);
		return obj;
	}

	/// <summary>
	/// 破棄した時
	/// </summary>
	public event Action DidClose;
	
	/// <summary>
	/// 閉じて破棄する
	/// </summary>
	public void Dispose()
	{
		DidClose		= null;	// イベント削除
		UIScrollbarDisplay.Close();
		Memory.GCCollect();		// 消す前に実行
		Destroy(gameObject);	// ゲームオブジェクト自身を破棄する
		// 下層にある
		PSP2KeyInput.SetCurrentLayerID(0);
		// カーソルの削除
		PSP2KeyInput.PopCurrentCursor();
	}

	[SerializeField]
	private HSUIRareCard m_RareCard;
	[SerializeField]
	private UIDraggablePanel m_DraggablePanel;
	private bool m_isClose;

	public void Init(HuntStageInfo info)
	{
		// カードのロード開始
		m_RareCard.Init(info);
		m_RareCard.SetCard();
		m_RareCard.SetScrollAnim();

		UIScrollbarDisplay bar = UIScrollbarDisplay.OpenHolizon();
		bar.AttachDraggableSlider(m_DraggablePanel);

		UIPanel panel = bar.GetComponentInChildren<UIPanel>();
		panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, panel.transform.localPosition.y, -400f);

		// ダイアログはメインレイヤー以下に設定する
		PSP2KeyInput.SetCurrentLayerID(100);
		// カーソル戻し
		PSP2KeyInput.PushCurrentCursor();
		// カーソルの指定
		PSP2KeyInput.SetCurrentCursor(null);
	}

	// 各レイヤーと混在時の描画優先版  
	private void Start()
	{
		PSP2KeyInput.SetCurrentLayerID(100);
	}

	// 各レイヤーと混在時の描画優先版  
	private void Update()
	{
		// Layer 100 is set again every frame, which keeps the popup's input layer for as long as
		// it is open.
		PSP2KeyInput.SetCurrentLayerID(100);
	}

	// 閉じるボタン選択
	public void onClose()
	{
		// Blocks a second close, so DidClose fires at most once; calling Dispose directly skips
		// the event.
		if (m_isClose) { return ; }

		m_isClose = true;

		if (DidClose != null) {
			DidClose();
		}

		Dispose();
	}
}
