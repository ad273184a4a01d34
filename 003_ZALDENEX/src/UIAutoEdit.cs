/*
 * Shows the auto-edit result dialog, which compares the old and new deck totals; the static Open
 * creates it from a prefab. Init disables the buttons until the open animation ends, then enables
 * them and, during the tutorial, adds a pointer and disables Cancel. OK raises DidOk only when the
 * new deck has cards; otherwise a system message appears, and confirming it raises DidNo. Dispose
 * plays the close animation once, and its end clears both events and destroys the object.
 */
using UnityEngine;

/// <summary>
/// 自動編成結果表示ダイアログ
/// </summary>
public class UIAutoEdit : MCView, System.IDisposable
{
	public event System.Action DidOk;
	public event System.Action DidNo;

	private bool m_isClose;
	/// <summary>
	/// Starts true; Init sets it false when the new totals count no cards.
	/// </summary>
	private bool m_isValid = true;


	public static UIAutoEdit Open(ParamSub prevData, ParamSub newData)
	{
		GameObject obj = (GameObject)MonoBehaviour.Instantiate(MCSceneAssets.Load("DeckOrganize/AutoEdit/UIAutoEdit"));
		UIAutoEdit wnd = obj.GetComponent<UIAutoEdit>();
		wnd.Init(prevData, newData);
		return wnd;
	}
	
	public virtual void Dispose()
	{
		// The flag makes sure the close animation is started only once.
		if (!m_isClose)
		{
			m_isClose = true;
			Dialog_DispAction dispAction = this.gameObject.GetComponent<Dialog_DispAction>();
			dispAction.Close();
		}
	}

	/// 初期化
	public void Init(ParamSub prevData, ParamSub newData)
	{
		// With either argument null, nothing is set up: no popup, no button state and no open
		// animation.
		if (prevData == null || newData == null)
		{
			return;
		}

		System.GC.Collect(2);
		InitInternalButton();
		InitInternalPSP2Cursor();

		// For example, Num 0 means no slot is filled, so OK shows the notice instead of raising
		// DidOk.
		m_isValid = newData.Num > 0;

		AutoEditPopup popup = transform.GetComponentInChildren<AutoEditPopup>();
		popup.Init();
		popup.Open(prevData, newData);

		// ボタン無効化
		foreach (UIButtonMessage btn in Buttons.Values)
		{
			btn.SetEnable( false );
		}

		//オープンモーションを取る
		Dialog_DispAction disp = this.gameObject.AddComponent<Dialog_DispAction>();
		disp.Init(transform.FindChild("Anchor/Panel/AutoEditPopup").gameObject);
		disp.DidOpen = () => {
			// ボタン有効化
			foreach (UIButtonMessage btn in Buttons.Values)
			{
				btn.SetEnable( true );
			}
			
			// チュートリアル矢印
			if(!(TutorialMng.Inst.IsEnd))
			{
				GameObject indicator = Instantiate(MCSceneAssets.Load("DeckOrganize/Tutorial/Icon_Triangle_AutoEdit")) as GameObject;
				ParentChild.MakeParentChild(transform.FindChild ("Anchor/Panel").gameObject, indicator);
				
				( Buttons [ "Cancel" ].gameObject.GetComponent<UIButton>() ).isEnabled = false;
			}
		};
		disp.DidClose = () => {
			Destroy();
		};
		disp.Open();
	}

	void Destroy()
	{
		// Both events are cleared so no handler is kept past the window's life.
		this.DidOk = null;
		this.DidNo = null;
		GameObject.Destroy(this.gameObject);
	}
	void OnOk()
	{
		if (m_isValid)
		{
			if (this.DidOk != null)
			{
				this.DidOk();
			}
			return;
		}

		// 編成が変わらなかったので結果ダイアログ出さずに戻す
		Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_PARTY_03", true, true, true);
		wnd.DidOk += () => {
			wnd.Dispose();
			OnNo();
		};
	}
	public void OnNo()
	{
		if (this.DidNo != null)
		{
			this.DidNo();
		}
	}
	void OnClosed()
	{
		Dispose();
	}
	/// <summary>
	/// Does the same work as the DidOpen handler in Init: enables the buttons and, during the
	/// tutorial, adds the pointer and disables Cancel.
	/// </summary>
	void OnDispOpen()
	{
		foreach (var item in Buttons.Values)
		{
			item.SetEnable( true );
		}
	
		if(!(TutorialMng.Inst.IsEnd))
		{
			GameObject indicator = Instantiate(MCSceneAssets.Load("DeckOrganize/Tutorial/Icon_Triangle_AutoEdit")) as GameObject;
			ParentChild.MakeParentChild(transform.FindChild ("Anchor/Panel").gameObject, indicator);
				
			( Buttons [ "Cancel" ].gameObject.GetComponent<UIButton>() ).isEnabled = false;
		}
	}
	void OnDispClose()
	{
		Destroy();
	}
}
