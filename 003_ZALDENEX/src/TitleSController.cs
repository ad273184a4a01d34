using UnityEngine;
using System;

/// <summary>
/// The title step: shows the title buttons and waits for one. Game start goes to registration
/// for a new device, or on to the login bonus / next scene for a registered player; cache clear
/// drops the downloaded data and reboots; help opens the help page.
/// </summary>
public class TitleSController
{
	private enum ETitle
	{
		eStart,
		eInput,
		eConnect,
		eWebView,
		eFadeOut,
	}

	private SceneTitle m_sceneTitle = null;
	private SceneTitle.EStep m_NextStep = SceneTitle.EStep.eTitle;

	public TitleSController(SceneTitle sceneTitle)
	{
		m_sceneTitle = sceneTitle;
	}

	public void Update()
	{
		if (GraphicsMng.Inst.Fade.End == false)
		{
			return;
		}

		switch ((ETitle)m_sceneTitle.SubStep)
		{
		case ETitle.eStart:
			m_sceneTitle.m_titleView.Valid();
			m_sceneTitle.m_titleView.DispBnt();
			m_sceneTitle.SubStep = (int)ETitle.eInput;
			GraphicsMng.Inst.Fade.In(0.3f);
			break;
		case ETitle.eInput:
			UpdateInput();
			break;
		case ETitle.eFadeOut:
			m_sceneTitle.m_titleView.Invalid();
			m_sceneTitle.SetStep(m_NextStep);
			break;
		}
	}

	void UpdateInput()
	{
		TUITitle view = m_sceneTitle.m_titleView;
		switch (view.PressBtn)
		{
		case TUITitle.EPressBtn.eGameStart:
			view.ResetBtn();
			GameStart();
			break;
		case TUITitle.EPressBtn.eCacheClear:
			view.ResetBtn();
			CacheClear();
			break;
		case TUITitle.EPressBtn.eHelp:
			view.ResetBtn();
			m_sceneTitle.SubStep = (int)ETitle.eWebView;
			UIWebView.Open(WebViewDefine.URL.Title_Help, () =>
			{
				m_sceneTitle.SubStep = (int)ETitle.eInput;
			});
			break;
		}
	}

	void GameStart()
	{
		// A device without a registered player goes to the new game / transfer choice.
		if (!ZALDENEXApp.SharedInstance.LocalData.Login.IsCreatePlayer)
		{
			FadeOutTo(SceneTitle.EStep.eStartmodeSelect);
			return;
		}

		// No login bonus request is made if the tutorial is unfinished or no bonus is due.
		if (!GameMng.Inst.PlayerInfo.IsTutorialEnd || !GameMng.Inst.PlayerInfo.IsLoginBonus)
		{
			m_sceneTitle.CheckAndGoNextScene(RestoreOnFail);
			return;
		}

		m_sceneTitle.SubStep = (int)ETitle.eConnect;
		ZALDENEXNetManager.SharedInstance.NetAPI.Login.RequestLoginBonusGain((success) =>
		{
			if (success && GameMng.Inst.PlayerInfo.Present.GetLoginBonus())
			{
				FadeOutTo(SceneTitle.EStep.eLoginBonus);
			}
			else
			{
				m_sceneTitle.CheckAndGoNextScene(RestoreOnFail);
			}
		});
	}

	/// <summary>
	/// When going on failed, the title buttons come back.
	/// </summary>
	void RestoreOnFail(bool success)
	{
		if (success) return;
		m_sceneTitle.Step = SceneTitle.EStep.eTitle;
		m_sceneTitle.SubStep = (int)ETitle.eStart;
	}

	void FadeOutTo(SceneTitle.EStep next)
	{
		m_NextStep = next;
		m_sceneTitle.SubStep = (int)ETitle.eFadeOut;
		GraphicsMng.Inst.Fade.Out(0.3f);
	}

	/// <summary>
	/// After confirmation, deletes the downloaded master data and texts and boots again, so they
	/// are downloaded anew.
	/// </summary>
	void CacheClear()
	{
		TUITitle view = m_sceneTitle.m_titleView;
		view.CacheClearPressed = true;
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_TITLE_CACHE_CLEAR", true, true, true);
		dialog.DidYes += () =>
		{
			dialog.Dispose();
			ZALDENEXApp.SharedInstance.ParamManager.ClearLoaclCacheAll();
			Localization.instance.ClearLocalStorage();
			ZALDENEXApp.SharedInstance.Reboot();
		};
		dialog.DidNo += () =>
		{
			dialog.Dispose();
			view.CacheClearPressed = false;
		};
	}
}
