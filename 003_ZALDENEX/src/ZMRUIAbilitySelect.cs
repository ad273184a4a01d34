/// <summary>
/// Drives the ability choice dialogs of the merge flow and records whether one is still showing.
/// OpenDialog opens the select dialog with the unlocked and owned abilities, stores the chosen
/// ability name on OK and marks a dialog as showing. DispLearnDialog then closes the select dialog,
/// strips parentheses from the stored name and shows it in a learn notice, while DispCancelDialog
/// shows a plain notice. Both clear the flag and call didEnd on OK, so IsClose only turns true
/// then.
/// </summary>
public class ZMRUIAbilitySelect {

	private bool m_IsDispWnd = false;			// 確認用選択ダイアログだし中
	private string m_NewAbilityName = string.Empty;	// 名前

	public ZMRUIAbilitySelect () {}

	// method

	public void Init() {

		m_NewAbilityName = string.Empty;
		m_IsDispWnd = false;
	}//************************************

	public void CloseDialog() {					// アビリティ選択画面クローズ

		MUIAbilitySelect.Close();
	}//************************************

	public void OpenDialog(CardAbilityInfo newAbility	// アビリティ選択画面オープン
							, CardAbilityInfo cardAbility		// 持ってるアビ
							, UnityEngine.Camera uiCamera) {

		// アビリティ表示ダイアログ開く
		var dialog = MUIAbilitySelect.Open(uiCamera, newAbility, cardAbility);
		dialog.DidClose += (isNewAbility) => {
		};
		
		dialog.DidOk += (isNewAbility, obj) => {
			m_NewAbilityName = obj.AbilityName;
		};
			
		m_IsDispWnd = true;
	}//************************************

	public void DispLearnDialog(System.Action didEnd) {				// 習得するダイアログ表示

		MUIAbilitySelect.Close();																// 選択ダイアログ閉じる

		string abname = TextProcessing.RemoveParentheses(m_NewAbilityName);

		SoundMng.Inst.SE.Play(SoundDefine.SE.SND3008);

		var dialog = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_MIX_03");			// 習得ダイアログ
			dialog.Format(new object[] { abname });
			dialog.DidOk += () => {
				dialog.Dispose();
				m_IsDispWnd = false;
				didEnd();
			};
	}//************************************

	public void DispCancelDialog(System.Action didEnd) {							// キャンセルダイアログ表示

		var dialog = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_MIX_05");				// 確認ダイアログ

			dialog.DidOk += () => {
				dialog.Dispose();
				m_IsDispWnd = false;
				didEnd();
			};
	}//************************************

	public bool IsClose() {
		return !m_IsDispWnd;
	}
}
