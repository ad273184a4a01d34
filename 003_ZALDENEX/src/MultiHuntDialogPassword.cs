/*
 * A password-entry dialog that checks a five-character password, stores it in the room info and
 * reports the outcome through a bool callback. Open loads and instantiates the prefab, and Init
 * wires the display action and the input field. Update runs each frame to restore or clear the
 * "-----" placeholder, pass typed text through the model's letter check and switch the OK button
 * on or off. Both buttons end in Dispose, which starts the close; the DidClose handler set in Init
 * then destroys the object.
 */
using UnityEngine;

/// <summary>
/// ダイアログ Password
/// </summary>
public class MultiHuntDialogPassword : IDialog_System
{
	#region Fields

	[SerializeField]
	Dialog_DispAction m_DialogDispAction;
	[SerializeField]
	GameObject m_ObjRootScale;
	[SerializeField]
	UIButtonMessage m_OKButtonMessage;
	[SerializeField]
	UISprite m_OKButtonBackSprite;
	[SerializeField]
	UISprite m_OKButtonTextSprite;
	[SerializeField]
	UIButtonMessage m_CancelButtonCancele;
	[SerializeField]
	UILabel m_LabelPassword;
	[SerializeField]
	UIInput m_InputPass;
	[SerializeField]
	UILabel m_LabelInputPassword;

	// 結果コールバック
	private System.Action<bool> m_DidResult;
	#endregion

	/// <summary>
	/// ダイアログ表示
	/// </summary>
	/// <param name="DidResult">Did result.</param>
	public static MultiHuntDialogPassword Open(System.Action<bool> DidResult)
	{
		// Forces the loading view off before the dialog is created.
		View_NowLoading.SharedInstance.ForceVisibleOff();

		var prefab = MCSceneAssets.Load("MultiHunt/Dialog/Dialog_Password") as GameObject;
		var obj = GameObject.Instantiate(prefab) as GameObject;
		var dialog = obj.GetComponent<MultiHuntDialogPassword>();
		dialog.Init(DidResult);
		return dialog;
	}

	/// <summary>
	/// Init the specified DidResult.
	/// </summary>
	/// <param name="DidResult">Did result.</param>
	public void Init(System.Action<bool> DidResult)
	{

		// Runs the base dialog's parameterless setup before this dialog's own wiring.
		Init();
		m_LabelInputPassword.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_112"));

		//-----------
		// コールバック
		this.m_DidResult = DidResult;

		m_DialogDispAction.Init(this.m_ObjRootScale);
		m_DialogDispAction.DidOpen = () =>
		{
			UIButtonExtension.SetEnable(m_OKButtonMessage, true);
			UIButtonExtension.SetEnable(m_CancelButtonCancele, true);
		};
		m_DialogDispAction.DidClose = () =>
		{
			Destroy();
		};
		// OK starts disabled and DidOpen re-enables it, but from then on Update sets OK's state
		// each frame from the input text.
		UIButtonExtension.SetEnable(m_OKButtonMessage, false);
		UIButtonExtension.SetEnable(m_CancelButtonCancele, true);
		m_DialogDispAction.Open();

		// The placeholder stands for an empty field: didSelect clears it and Update puts it back.
		m_InputPass.text = "-----";

		m_InputPass.didSelect = new UIInput.DidSelect(didSelect);

	}

	/// <summary>
	/// ダイアログ終了
	/// </summary>
	public override void Dispose()
	{
		// Makes Dispose run once, so repeated presses do not start a second close.
		if (isClose) return;
		isClose = true;

		m_DialogDispAction.Close();
	}

	#region 破棄.
	private void Destroy()
	{
		// Drops the callback so it cannot be invoked once the object is gone.
		m_DidResult = null;

		GameObject.Destroy(this.gameObject);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	#endregion
	private void didSelect()
	{
		// Clears the field only while it shows the placeholder, so text the user already typed
		// survives a reselect.
		if (m_InputPass.text == "-----")
		{
			m_InputPass.text = string.Empty;
			m_LabelPassword.text = string.Empty;
		}
	}

	private void Update()
	{
		// Puts the placeholder back once the keyboard is closed and nothing was typed.
		if (!m_InputPass.isOpenKeyboard() && m_InputPass.text == string.Empty)
		{
			m_InputPass.text = "-----";
		}

		if (m_InputPass.text != string.Empty &&
			m_InputPass.text != "-----")
		{
			// The model returns replacement text or null; only a non-null result overwrites the
			// input.
			var retInputText = SceneMultiHuntPreareModel.CheckPasswordLetter(m_InputPass.text);
			if (retInputText != null) m_InputPass.text = retInputText;
		}

		// The placeholder counts as empty here; any real text enables OK, even "12", which onOk
		// then rejects for its length.
		if (m_InputPass.text.Length != 0 && m_InputPass.text != "-----")
		{
			UIButtonExtension.SetEnable(m_OKButtonMessage, true);
		}
		else
		{
			UIButtonExtension.SetEnable(m_OKButtonMessage, false);
		}

		// Keeps the OK text sprite in the same tint as its background after the enable state
		// changes.
		m_OKButtonTextSprite.color = m_OKButtonBackSprite.color;
	}

	/// <summary>
	/// OKボタン
	/// </summary>
	private void onOk()
	{
		if (isClose) return;
		IsEnableButton = false;

		if (m_DidResult != null)
		{
			// Any length other than 5 shows a message and reports false; for example "123" reports
			// false, and the dialog still closes below.
			if (m_LabelPassword.text.Length != 5)
			{
				var dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_MESSAGE_000"), true, true, true);
				dialog.DidOk += () =>
				{
					dialog.Dispose();
				};
				m_DidResult(false);
			}
			else
			{
				var passValue = SceneMultiHuntPreareModel.textToValueForPassword(m_LabelPassword.text);
				// Stores the converted value as five zero-padded digits, so 42 becomes "00042".
				GameMng.Inst.MultiPlayInfo.RoomInfo.SetPassword(passValue.ToString("D5"), true);
				m_DidResult(true);
			}
		}
		Dispose();
	}

	public void onClose()
	{
		if (isClose) return;
		IsEnableButton = false;

		Dispose();
		// Cancel clears the stored password with a false flag before reporting false.
		GameMng.Inst.MultiPlayInfo.RoomInfo.SetPassword(string.Empty, false);
		m_DidResult(false);
	}

}
