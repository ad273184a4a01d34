/*
 * Wraps the MUIAbilitySelect dialog for choosing a new ability. OpenDialog reports (false, 0) on
 * close and (true, chosen index) on OK, saving the chosen name. DispLearnDialog closes the
 * selection, trims that name and shows the learned message.
 */
using System;
using UnityEngine;
using ZALDENEX;

public class ZMEUIAbilitySelect {
	string m_NewAbilityName = string.Empty;

	public ZMEUIAbilitySelect() {
	}

	public void Init() {
		m_NewAbilityName = string.Empty;
	}

	public void CloseDialog() {
		MUIAbilitySelect.Close();
	}

	public void OpenDialog(CardAbilityInfo newAbility, CardAbilityInfo cardAbility, Action<bool, int> didEnd) {
		MUIAbilitySelect win = MUIAbilitySelect.Open(Camera.main, newAbility, cardAbility);
		// The isNewAbility argument is ignored on both callbacks.
		win.DidClose += (isNewAbility) => {
			didEnd(false, 0);
		};
		win.DidOk += (isNewAbility, result) => {
			m_NewAbilityName = result.AbilityName;
			didEnd(true, result.AbilityIdx);
		};
	}

	public void DispLearnDialog(Action didEnd) {
		MUIAbilitySelect.Close();

		string abilityName = m_NewAbilityName;
		// The full-width parenthesis is checked first and the ASCII one only if it is absent. The
		// kept length equals chopPoint, so "Name（Lv2）" becomes "Name".
		int chopPoint = abilityName.IndexOf("（");
		if(chopPoint != -1) {
			abilityName = abilityName.Substring(0, abilityName.Length - (abilityName.Length - chopPoint));
		} else {
			chopPoint = abilityName.IndexOf("(");
			if(chopPoint != -1) {
				abilityName = abilityName.Substring(0, abilityName.Length - (abilityName.Length - chopPoint));
			}
		}

		SoundMng.Inst.SE.Play(SoundDefine.SE.SND3008);
		Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_MIX_03", true, true, true);
		dialog.Format(abilityName);
		dialog.DidOk += () => {
			dialog.Dispose();
			didEnd();
		};
	}

	public void DispCancelDialog() {
		Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_MIX_05", true, true, true);
		dialog.DidOk += () => {
			dialog.Dispose();
		};
	}
}
