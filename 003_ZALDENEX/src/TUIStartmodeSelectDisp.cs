/*
 * Shows the start-mode screen with a new-game button and a device-transfer button, each raising
 * its event once.
 */
using System;
using UnityEngine;

public class TUIStartmodeSelectDisp : MCView, IDisposable
{
	public event Action DidNewGame;

	public event Action DidConvStart;

	[SerializeField]
	private UIButton btn_NewGame;
	[SerializeField]
	private UIButton btn_ConvStart;

	public static TUIStartmodeSelectDisp Open(GameObject infobarPrefabs)
	{
		GameObject pari = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Title/TUI_StartmodeSelect")) as GameObject;
		// The prefab already carries this component, so it is fetched rather than added.
		TUIStartmodeSelectDisp disp = pari.GetComponent<TUIStartmodeSelectDisp>();
		disp.Init(infobarPrefabs);
		return disp;
	}

	public virtual void Dispose()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public void Init(GameObject infobarPrefabs)
	{
		UIInfobar backInfo = UIInfobar.Attach(infobarPrefabs, this.transform.FindChild("Anchor/Panel").gameObject);
		backInfo.Init(false);
		// The info bar is set up without its back button active.
		backInfo.SetDisp(true, false);
		backInfo.SetInformation("RECENT_FIX_MESSAGE_037", true);

		SetBtnEnable(true);
	}

	public void SetBtnEnable(bool isEnable)
	{
		this.btn_NewGame.isEnabled = isEnable;
		this.btn_ConvStart.isEnabled = isEnable;
	}

	private void onNewGame()
	{
		if (this.DidNewGame != null)
		{
			this.DidNewGame();
		}
		// The event is cleared after it fires, so a second press raises nothing.
		this.DidNewGame = null;
	}

	private void onConvStart()
	{
		if (this.DidConvStart != null)
		{
			this.DidConvStart();
		}
		// Cleared in the same way, so only the first press is passed on.
		this.DidConvStart = null;
	}
}
