/*
 * Runs the device-transfer screen. The player enters a name and a code; the code is checked,
 * encrypted with Blowfish and sent in a player transfer request. After the success dialog,
 * StartMainLogin stores the returned account id locally, runs auto-login and sends the
 * transfer-finish request, which raises DidInhariting. Any failure after the success dialog sets a
 * fatal app error. While m_isBtnCtrl is true, Update keeps the start button enabled only when both
 * inputs hold text.
 */
using System;
using UnityEngine;
using System.Collections;
using ZALDENEX;
using BlowFishCS;
using System.Text;
using ZALDENEX.Net;
using System.Collections.Generic;

public class TUIChangeDeciveDisp : MCView, IDisposable
{
	private UIButton m_BtnReturn;
	private AJUIMessageCounter m_Name;
	private AJUIMessageCounter m_Pass;
	/// <summary>
	/// Filled from the transfer response and saved as the login account id in StartMainLogin, so it
	/// has a value only after a successful transfer.
	/// </summary>
	private string m_OriginalAccountID;
	/// <summary>
	/// Mirrors the last SetBtnEnable call; while it is false, Update leaves the start button alone.
	/// </summary>
	private bool m_isBtnCtrl;
	private UIInfobar m_Infobar;
	private bool m_ReturnBtnDisable;

	public event Action DidReturn;

	public event Action DidInhariting;

	/// <summary>
	/// Returns an empty string when the input component was not found, instead of throwing.
	/// </summary>
	public string Name
	{
		get
		{
			if ((UnityEngine.Object)this.m_Name == (UnityEngine.Object)null)
			{
				return string.Empty;
			}
			return this.m_Name.Text;
		}
	}

	public string Pass
	{
		get
		{
			if ((UnityEngine.Object)this.m_Pass == (UnityEngine.Object)null)
			{
				return string.Empty;
			}
			return this.m_Pass.Text;
		}
	}

	public static TUIChangeDeciveDisp Open(GameObject infobarPrefabs)
	{
		GameObject pari = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Title/TUI_CHangeDevice")) as GameObject;
		TUIChangeDeciveDisp change = pari.AddComponent<TUIChangeDeciveDisp>();
		change.Init(infobarPrefabs);
		return change;
	}

	/// <summary>
	/// Clears both events first so that no handler runs for the destroyed screen.
	/// </summary>
	public virtual void Dispose()
	{
		this.DidReturn = null;
		this.DidInhariting = null;
		if ((UnityEngine.Object)this.m_BtnReturn != (UnityEngine.Object)null)
		{
			this.m_BtnReturn.enabled = true;
		}
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public void Init(GameObject infobarPrefabs)
	{
		UIInfobar backInfo = UIInfobar.Attach(infobarPrefabs, this.transform.FindChild("Anchor/Panel").gameObject);
		backInfo.Init(false);
		backInfo.SetDisp(true, true);
		backInfo.SetInformation("RECENT_FIX_MESSAGE_036", true);
		// The info bar's back button calls onReturn by its message name.
		backInfo.SetBntFunction(this.gameObject, "onReturn");
		this.m_Infobar = backInfo;
		this.m_BtnReturn = backInfo.transform.GetComponentInChildren<UIButton>();
		this.m_BtnReturn.isEnabled = true;
		CharaLoadApply charaComp = this.transform.GetComponentInChildren<CharaLoadApply>();
		charaComp.APLLY_LOCK = false;
		InitInternalLabel(false);
		this.Labels["Label_Name"].text = string.Empty;
		this.Labels["Label_Code"].text = string.Empty;
		// The counter whose parent is named Input01_Name becomes the name field. Every other
		// counter becomes the pass field, and the last one found wins.
		AJUIMessageCounter[] inputComps = this.transform.GetComponentsInChildren<AJUIMessageCounter>();
		foreach (AJUIMessageCounter comp in inputComps)
		{
			if (comp.transform.parent.gameObject.name == "Input01_Name")
			{
				this.m_Name = comp;
			}
			else
			{
				this.m_Pass = comp;
			}
		}
		SetBtnEnable(true);
	}

	public void SetBtnEnable(bool isEnable)
	{
		if ((UnityEngine.Object)m_BtnReturn != (UnityEngine.Object)null)
		{
			this.m_BtnReturn.isEnabled = isEnable;
		}
		// Covers every child button and input, including the start button that Update toggles
		// afterwards.
		UIButton[] btns = this.transform.GetComponentsInChildren<UIButton>();
		foreach (UIButton button in btns)
		{
			button.isEnabled = isEnable;
		}
		UIInput[] input = this.transform.GetComponentsInChildren<UIInput>();
		foreach (UIInput comp in input)
		{
			comp.enabled = isEnable;
		}
		this.m_isBtnCtrl = isEnable;
		if (this.m_ReturnBtnDisable)
		{
			this.m_Infobar.DisableReturn();
		}
	}

	private void Update()
	{
		if (!this.m_isBtnCtrl)
		{
			return;
		}
		if ((UnityEngine.Object)this.m_Name == (UnityEngine.Object)null || (UnityEngine.Object)this.m_Pass == (UnityEngine.Object)null)
		{
			return;
		}
		// Example: the name "abc" with an empty code gives false, so Button_ConvStart stays
		// disabled until a code is typed.
		SetEnableCtrl((this.m_Name.Text.Length > 0) && (this.m_Pass.Text.Length > 0));
	}

	private void SetEnableCtrl(bool isEnable)
	{
		UIButton[] btns = this.transform.GetComponentsInChildren<UIButton>();
		foreach (UIButton button in btns)
		{
			if (button.gameObject.name == "Button_ConvStart")
			{
				button.isEnabled = isEnable;
				// Changes only the first button with this name.
				return;
			}
		}
	}

	private void onFixedNameForm()
	{
		UIInput input = this.transform.FindChild("Anchor/Panel/Screen03b_Conv/Input01_Name").gameObject.GetComponent<UIInput>();
		SetText(input, this.m_Name.Text);
	}

	private void onFixedPassForm()
	{
		UIInput input = this.transform.FindChild("Anchor/Panel/Screen03b_Conv/Input02_Code").gameObject.GetComponent<UIInput>();
		SetText(input, this.m_Pass.Text);
	}

	private void SetText(UIInput form, string text)
	{
		form.text = text;
	}

	private void onReturn()
	{
		if (this.DidReturn != null)
		{
			this.DidReturn();
		}
	}

	private void onStart()
	{
		SetBtnEnable(false);
		// Validation reads the display labels, not the input counters.
		string pass = this.Labels["Label_Code"].text;
		if ((pass.Length == 0) || (this.Labels["Label_Name"].text.Length == 0))
		{
			Dialog_SystemOk failedWnd = Dialog_SystemOk.Open("SYSTEMPOP_TITLE_DATA_02", true, true, true);
			failedWnd.DidOk += delegate
			{
				failedWnd.Dispose();
				SetBtnEnable(true);
			};
			return;
		}
		Encoding utf8 = Encoding.GetEncoding("utf-8");
		// A code passes only if it has at least 4 characters and its UTF-8 byte count equals its
		// character count, which holds only when every character is in the one-byte ASCII range.
		// "ab12" passes; a 4-character kana code is 12 bytes and fails.
		if ((pass.Length < 4) || (utf8.GetByteCount(pass) != pass.Length))
		{
			Dialog_SystemOk failedWnd = Dialog_SystemOk.Open("SYSTEMPOP_TITLE_DATA_01", true, true, true);
			failedWnd.DidOk += delegate
			{
				failedWnd.Dispose();
				SetBtnEnable(true);
			};
			return;
		}
		BlowFish bf = new BlowFish("<BLOWFISH_KEY_HEX>");
		string encryptPass = bf.Encrypt_ECB(pass);

		StartPlayerTransfar(this.Labels["Label_Name"].text, encryptPass, delegate(bool bSuccess, ZALDENEX.Net.ServerResultCode resCode)
		{
			if (!bSuccess)
			{
				// FAILURE re-enables the controls without a dialog. Other codes show a message,
				// with a separate key for ERR_PSN_SINGLESIGNIN.
				if (resCode == ServerResultCode.FAILURE)
				{
					SetBtnEnable(true);
				}
				else
				{
					Dialog_SystemOk failedWnd2 = Dialog_SystemOk.Open((resCode == ServerResultCode.ERR_PSN_SINGLESIGNIN) ? "DATA_ERROR_VITA" : "SYSTEMPOP_TITLE_DATA_01", true, true, true);
					failedWnd2.DidOk += delegate
					{
						failedWnd2.Dispose();
						this.SetBtnEnable(true);
					};
				}
				return;
			}
			else
			{
				Dialog_SystemOk successWnd = Dialog_SystemOk.Open("SYSTEMPOP_TITLE_DATA_00", true, true, true);
				successWnd.DidOk += delegate
				{
					successWnd.Dispose();
					// Keeps the loading view shown through the login and finish requests;
					// StartTransferFinish or a failed login releases it.
					View_NowLoading.SharedInstance.IsVisibleLock = true;
					StartCoroutine(StartMainLogin());
				};
				return;
			}
		});
	}

	private void onNewGame()
	{
		if (this.DidReturn != null)
		{
			DidReturn();
		}
	}

	private void StartPlayerTransfar(string accountID, string password, System.Action<bool, ServerResultCode> didLoad)
	{
		// Empty input is reported as ERR_FATAL without sending a request.
		if (accountID == null || accountID.Length == 0 || password == null || password.Length == 0)
		{
			didLoad(false, ServerResultCode.ERR_FATAL);
			return;
		}
		// Hides the shared server error dialog for this request so this screen can show its own;
		// the flag is reset when the response arrives.
		ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;

		ZALDENEX.Net.ReqApiPlayerTransfer apiReq = (ZALDENEX.Net.NetCommand.REQ_API_PLAYER_TRANSFER.ToRequest() as ZALDENEX.Net.ReqApiPlayerTransfer);
		// The name is sent as Base64 of its UTF-8 bytes.
		apiReq.player_name = ZALDENEXNetAPI.StringToUTF8Base64(accountID);
		apiReq.password = password;

		System.Action<ZALDENEX.Net.NetResponse> ok = (ZALDENEX.Net.NetResponse res) =>
		{
			ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
			if (res.IsError)
			{
				// Connection failures become ERR_CONNECT; otherwise the server's result code is
				// passed on.
				didLoad(false, res.IsConnectError ? ServerResultCode.ERR_CONNECT : res.ResultCode);
				return;
			}

			var rocPlayer = res.ResultObjects.Find(i => i.Key == ServerClassCode.RocPlayerTransfer).Value as ZALDENEX.Net.RocPlayerTransfer;
			if (rocPlayer != null)
			{
				this.m_OriginalAccountID = rocPlayer.OriginalAccountId;
				didLoad(true, ServerResultCode.SUCCESS);
			}
			else
			{
				didLoad(false, ServerResultCode.ERR_FATAL);
			}
		};
		apiReq.ConnectToServer(ok);
	}

	private IEnumerator StartMainLogin()
	{
		// Each yield waits one frame, so the dialog closes before the save and the login start.
		yield return null;

		ZALDENEX.LocalData local = ZALDENEXApp.SharedInstance.LocalData;
		local.Login.SetAccountID(this.m_OriginalAccountID);
		local.SavePlayerData();

		yield return null;
		ZALDENEXApp.SharedInstance.StartAutoLogin((bool bSuccess) =>
		{
			if (!bSuccess)
			{
				View_NowLoading.SharedInstance.IsVisibleLock = false;
				ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
				return;
			}
			StartTransferFinish();
		});
		yield break;
	}

	private void StartTransferFinish()
	{
		ZALDENEX.Net.ReqApiPlayerTransferFinish apiReq = (ZALDENEX.Net.NetCommand.REQ_API_PLAYER_TRANSFER_FINISH.ToRequest() as ZALDENEX.Net.ReqApiPlayerTransferFinish);

		System.Action<ZALDENEX.Net.NetResponse> ok = (ZALDENEX.Net.NetResponse res) =>
		{
			if (res.IsError)
			{
				ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
			}
			else if (DidInhariting != null)
			{
				DidInhariting();
			}
			else
			{
				ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
			}
			View_NowLoading.SharedInstance.IsVisibleLock = false;
		};
		apiReq.ConnectToServer(ok);
	}
}
