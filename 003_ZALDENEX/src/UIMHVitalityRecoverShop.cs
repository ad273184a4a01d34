using System;
using UnityEngine;

/// <summary>
/// The multi hunt's vitality (ammunition) recovery window: shows the ammunition packs held and uses
/// one to recover the ammunition, after a confirmation.
/// </summary>
public class UIMHVitalityRecoverShop : MonoBehaviour
{
	private const string PREFAB_PATH = "MultiHunt/Prepare/UIMH_VitalityRecoverShop";

	[SerializeField]
	private UILabel m_LabelPackNum = null;
	[SerializeField]
	private UILabel m_LabelVitality = null;

	private bool m_IsClose;

	/// <summary>Called when the window closes.</summary>
	public Action DidClose;

	public static UIMHVitalityRecoverShop Open()
	{
		GameObject obj = Instantiate(MCSceneAssets.Load(PREFAB_PATH)) as GameObject;
		UIMHVitalityRecoverShop shop = obj.GetComponent<UIMHVitalityRecoverShop>();
		shop.UpdateNum();
		return shop;
	}

	/// <summary>
	/// The close button (and the device's back key).
	/// </summary>
	public void onClickClose()
	{
		if (m_IsClose)
		{
			return;
		}
		m_IsClose = true;
		if (DidClose != null)
		{
			DidClose();
		}
		DidClose = null;
		Destroy(gameObject);
	}

	/// <summary>
	/// The use button: an ammunition pack recovers the ammunition (not when none is held or the
	/// ammunition is full).
	/// </summary>
	private void onClickUse()
	{
		if (m_IsClose)
		{
			return;
		}
		if (GameMng.Inst.PlayerInfo.Value.Item.Ammunition.Item_Count <= 0)
		{
			DialogOk(Localization.Localize("MULTIPLAY_POPUP_RECOVER_ERROR_001"), null);
			return;
		}
		if (GameMng.Inst.MultiPlayInfo.AmmunitionPointWithRecovery >= GameMng.Inst.MultiPlayInfo.AmmunitionMax)
		{
			DialogOk(Localization.Localize("MULTIPLAY_POPUP_RECOVER_ERROR_000"), null);
			return;
		}
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(Localization.Localize("MULTIPLAY_POPUP_RECOVER_USE"), true, true);
		dialog.DidYes += () =>
		{
			dialog.Dispose();
			ZALDENEXNetManager.SharedInstance.NetAPI.Item.RequestAmmunitionUse((bool isSuccess) =>
			{
				UpdateNum();
				if (isSuccess)
				{
					DialogOk(Localization.Localize("MULTIPLAY_POPUP_RECOVER_RESULT"), onClickClose);
				}
			});
		};
		dialog.DidNo += () =>
		{
			dialog.Dispose();
		};
	}

	private void UpdateNum()
	{
		m_LabelPackNum.text = GameMng.Inst.PlayerInfo.Value.Item.Ammunition.Item_Count.ToString();
		m_LabelVitality.text = GameMng.Inst.MultiPlayInfo.AmmunitionPointWithRecovery.ToString() + "/" + GameMng.Inst.MultiPlayInfo.AmmunitionMax.ToString();
	}

	private void DialogOk(string message, Action didClose)
	{
		Dialog_SystemOk dialog = Dialog_SystemOk.Open(message, true, true);
		dialog.DidOk += () =>
		{
			dialog.Dispose();
			if (didClose != null)
			{
				didClose();
			}
		};
	}
}
