/*
 * League selection dialog. Open builds the tutorial version from its prefab while the tutorial is
 * not finished; otherwise it returns the variable-league subclass window. Init disables the
 * buttons and loads the language atlas, and only after that load does it start the open animation.
 * When that animation ends, the buttons are enabled, and while a tutorial is running only the
 * beginner button is left active. The button handlers raise their callback and then dispose the
 * window; Dispose plays the close animation if there is one and destroys the object directly
 * otherwise.
 */
using UnityEngine;

/// <summary>
/// リーグ選択ダイアログ.
/// </summary>
public class UIColosseumTypeWnd : MCView, System.IDisposable
{
	public event System.Action DidBeginner;
	public System.Action DidClose;
	public System.Action<ColosseumDefine.ELeague> DidTap;
	
	[SerializeField] private AtlasLoader _AtlasLoader;

	/// 生成
	public static UIColosseumTypeWnd Open()
	{
		if(! (TutorialMng.Inst.IsEnd) )
		{
			GameObject obj = (GameObject)MonoBehaviour.Instantiate(MCSceneAssets.Load("DeckOrganize/Tutorial/UI_TutorialLeagureWind"));
			UIColosseumTypeWnd wnd = obj.GetComponent<UIColosseumTypeWnd>();
			wnd.Init();
			
			return wnd;
		}
		else
		{
			return UIVariablLeagueWnd.OpenVariable();
		}
	}

	/// 破棄
	public void Dispose()
	{
		Dialog_DispAction dispAction = this.gameObject.GetComponent<Dialog_DispAction>();
		if (null != dispAction)
		{
			dispAction.Close();
		}
		else
		{
			Destroy();
		}
	}

	public virtual void Init()
	{
		InitInternalButton();
		
		if(! (TutorialMng.Inst.IsEnd) )
		{
			// チュートリアル矢印
			GameObject indicator = Instantiate(MCSceneAssets.Load("DeckOrganize/Tutorial/Icon_Triangle_Beginner")) as GameObject;
			ParentChild.MakeParentChild(gameObject.transform.FindChild ("Anchor/Panel").gameObject, indicator);
		}

		// ボタン一旦無効化
		foreach (UIButtonMessage btn in Buttons.Values)
		{
			btn.SetEnable( false );
		}
		
		//オープンモーションを取る
		Dialog_DispAction com = this.gameObject.AddComponent<Dialog_DispAction>();
		com.Init(this.transform.FindChild("Anchor/Panel/Obj").gameObject);

		// The numeric value of the starting language is appended to the atlas name, and the window
		// opens whether or not the load succeeds.
		_AtlasLoader.Load(_AtlasLoader.AtlasFileName + (int)Localization.instance.StartingLanguage, (bool success) => {
			InitWindow(com);
		});
	}

	void InitWindow(Dialog_DispAction com)
	{
		com.DidOpen = OnWindowOpen;
		com.DidClose = () => {
			Destroy();
		};
		com.Open();
	}

	public virtual void SingleLeagueSettings()
	{
		//なにもしない
	}

	//チュートリアルの状態を確認してボタンの状態を更新
	bool SetTutorialState()
	{
		if(TutorialMng.Inst.IsExec())
		{
			// Rebuilds the button table, then leaves only Btn_Beginner enabled.
			InitInternalButton();
			
			foreach (var item in Buttons.Values)
				item.SetEnable( false );
			
			Buttons["Btn_Beginner"].SetEnable( true );
			
			return true;
		}
		return false;
	}

	protected void Destroy()
	{
		// Callbacks are cleared before destruction so none is kept past the window.
		this.DidBeginner	= null;
		this.DidClose		= null;
		this.DidTap			= null;
		GameObject.Destroy(this.gameObject);
	}

	void onClose()
	{
		// DidClose runs before Dispose starts the close animation.
		if (this.DidClose != null)
		{
			this.DidClose();
		}
		this.Dispose();
	}
	protected void onBeginner()
	{
		// With no DidBeginner listener the tap does nothing, and the window stays open; the same
		// holds for DidTap in the handlers below.
		if (this.DidBeginner != null)
		{
			this.DidBeginner();
			this.Dispose();
		}
	}
	protected void onAdvanced()
	{
		if (this.DidTap != null)
		{
			// Sends a fixed league value for this button instead of one read from data.
			this.DidTap(ColosseumDefine.ELeague.eAdvanced1);
			this.Dispose();
		}
	}
	protected void onSenior()
	{
		if (this.DidTap != null)
		{
			this.DidTap(ColosseumDefine.ELeague.eSenior1);
			this.Dispose();
		}
	}

	void OnWindowOpen()
	{
		// ボタン有効化
		foreach (var item in Buttons.Values)
			item.SetEnable( true );
		
		SetTutorialState();
	}
}
