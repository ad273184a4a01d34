/*
 * Fits each ability acquired by a card merge into the base card's three ability slots, asks the
 * player which slot to overwrite when all are full, and then sends the fusion request. Init copies
 * the base abilities into m_DispAbility and starts SetAbilitySelect at index 0. That method calls
 * itself, directly or from dialog callbacks, until every index is handled. The delete list built
 * along the way goes to the server with the sacrifice cards. On success the base card is refreshed
 * and Dispose ends the step.
 */
using System;
using UnityEngine;
using ZALDENEX;
using System.Collections.Generic;

public class MSubExeAbilitySelectFromResult : IMergeSubExec
{
	/// <summary>
	/// Slot value meaning that no slot is overwritten; ReplaceAbility ignores it.
	/// </summary>
	private const int DeleteCancel = -1;

	/// <summary>
	/// Gets an entry only for abilities handled while the slots are full, in index order; abilities
	/// that go into an empty slot add nothing.
	/// </summary>
	private List<int> m_DeleteList = new List<int>();
	private ZMRAbilityList m_Abilitys;
	private CardAbilityInfo m_DispAbility;
	private bool m_IsRetry;

	/// <summary>
	/// Creates a new GameObject to host the step so that Dispose can destroy it; didEnd may be
	/// null.
	/// </summary>
	public static MSubExeAbilitySelectFromResult Open(Action didEnd)
	{
		GameObject pair = new GameObject("exe_" + typeof(MSubExeAbilitySelectFromResult).ToString());
		MSubExeAbilitySelectFromResult exe = pair.AddComponent<MSubExeAbilitySelectFromResult>();
		exe.DidEnd = delegate
		{
			if (didEnd != null)
			{
				didEnd();
			}
		};
		exe.Init();

		return exe;
	}

	protected override void Init()
	{
		this.m_Abilitys = GameMng.Inst.ZombieMergeInfo.AbilityList;
		m_DispAbility = new CardAbilityInfo(m_Abilitys.BaseAbility);
		SetAbilitySelect(0);
	}

	/// <summary>
	/// Runs again after a confirmed retry, so each attempt rebuilds the request from the current
	/// delete list. App-update and cache errors reboot the app: at once on a first attempt, or
	/// after a dialog once m_IsRetry is set.
	/// </summary>
	private void ConnectFusionStart()
	{
		ConnectFusion((bool success, ZALDENEXNetAPICard.EErrType type) =>
		{
			switch (type)
			{
				case ZALDENEXNetAPICard.EErrType.eAppUpdate:
				case ZALDENEXNetAPICard.EErrType.eMemCache:
					if (m_IsRetry == false)
					{
						ZALDENEXApp.SharedInstance.Reboot();
					}
					else
					{
						Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEM_SAVE_BACK", true, true, true);
						dialog.DidOk += delegate{
							dialog.Dispose();
							ZALDENEXApp.SharedInstance.Reboot();
						};
					}
					break;
				default:
					if (success)
					{
						UpdateBaseCard();
						GameMng.Inst.ZombieMergeInfo.ForcePurgeEquipInSacrificeList();
						Dispose();
					}
					else
					{
						ZALDENEXApp.SharedInstance.ConnectRetryCheck((success2) =>
						{
							if (success2)
							{
								if (type == ZALDENEXNetAPICard.EErrType.eMemCache && m_IsRetry == false)
								{
									m_IsRetry = true;
								}
								ConnectFusionStart();
							}
						});
					}
					break;
			}
		});
	}

	/// <summary>
	/// Example: the base card has 2 abilities and 3 are acquired. Index 0 fills the third slot. At
	/// indices 1 and 2 the slots are full, so each one adds -1 (already owned, or no info) or waits
	/// for the player's choice.
	/// </summary>
	private void SetAbilitySelect(int index)
	{
		if (m_Abilitys.AcquiredNum <= index)
		{
			ConnectFusionStart();
			return;
		}

		int selectedAbilityID = m_Abilitys.GetAbilityId(index);

		bool isAcquired = m_DispAbility.IsAcquired(selectedAbilityID);
		bool IsAbiliityFull = m_DispAbility.GetAbilityNum() >= 3;

		if(IsAbiliityFull == false)
		{
			// 所持スキルスクロールに空きがある時
			m_DispAbility = CardAbilityInfo.AddSlot(m_DispAbility,selectedAbilityID);
			SetAbilitySelect(index + 1);
		}
		else
		{
			// 所持スキルスクロールに空きがない時
			// すでに所持スキルに含まれているスキルの時
			if (isAcquired)
			{
				if(IsAbiliityFull)
				{
					m_DeleteList.Add(DeleteCancel);
				}
				SetAbilitySelect(index + 1);
			}
			else
			{
				CardAbilityInfo info = m_Abilitys.GetAbilityByIdx(index);
				if (info == null)
				{
					m_DeleteList.Add(DeleteCancel);
					SetAbilitySelect(index + 1);
				}
				else
				{
					// The dialog needs the scene's UI camera. The next index is handled only from
					// the dialog's close or OK callback.
					UICamera uiCamera = UnityEngine.Object.FindObjectOfType(typeof(UICamera)) as UICamera;
					MUIAbilitySelect com = MUIAbilitySelect.Open(uiCamera.GetComponent<Camera>(), info, m_DispAbility);
					com.DidClose += (isNew) =>
					{
						this.m_DeleteList.Add(DeleteCancel);
						SetAbilitySelect(index + 1);
					};
					com.DidOk += (isNew, abiIdx) =>
					{
						// The chosen slot is recorded for the server and also applied locally, so
						// later indices see the updated slots.
						this.m_DeleteList.Add(abiIdx.AbilityIdx);
						ReplaceAbility(abiIdx.AbilityIdx, index);
						com.Dispose();
						SetAbilitySelect(index + 1);
					};

				}
			}
		}
	}

	private void ReplaceAbility(int slot, int index)
	{
		int selectedAbilityID = m_Abilitys.GetAbilityId(index);
		if (slot == DeleteCancel || selectedAbilityID == 0)
		{
			return;
		}

		this.m_DispAbility = CardAbilityInfo.ReplaceSlot(m_DispAbility, slot, selectedAbilityID);
	}

	private void ConnectFusion(Action<bool, ZALDENEXNetAPICard.EErrType> didConnect)
	{
		ConnectFusionRequest(m_DeleteList.ToArray(), didConnect);
	}

	private void ConnectFusionRequest(int[] deleteIdx, Action<bool, ZALDENEXNetAPICard.EErrType> didConnect)
	{
		List<MergeCardInfo> sacrifice = new List<MergeCardInfo>();
		for (int i = 0; i < GameMng.Inst.ZombieMergeInfo.SacrificeList.Length; i++)
		{
			sacrifice.Add(new MergeCardInfo(GameMng.Inst.PlayerInfo.Card.GetCardByID(GameMng.Inst.ZombieMergeInfo.SacrificeList[i])));
		}
		// Orders sacrifices by the experience each gives the base card, highest first.
		sacrifice.Sort((MergeCardInfo x, MergeCardInfo y) =>
		{
			int xExp = MergeCardInfo.GetExp(GameMng.Inst.ZombieMergeInfo.Card, x);
			int yExp = MergeCardInfo.GetExp(GameMng.Inst.ZombieMergeInfo.Card, y);
			if (xExp == yExp)
			{
				return 0;
			}
			return (xExp > yExp) ? -1 : 1;
		});
		int[] sacrificeId = new int[sacrifice.Count];
		for (int i = 0; i < sacrificeId.Length; i++)
		{
			sacrificeId[i] = sacrifice[i].UniqueCardID;
		}
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardFusion(GameMng.Inst.ZombieMergeInfo.Card.UniqueCardID, sacrificeId, deleteIdx, didConnect);
	}

	/// <summary>
	/// Rebuilds the merge card from the player's card data after the fusion. The exp is read from
	/// the new object and written back to it.
	/// </summary>
	private void UpdateBaseCard()
	{
		CardInfo tmpCard = GameMng.Inst.PlayerInfo.Card.GetCardByID(GameMng.Inst.ZombieMergeInfo.Card.UniqueCardID);
		MergeCardInfo newCard = new MergeCardInfo(tmpCard);

		int currentExp = newCard.Exp;
		GameMng.Inst.ZombieMergeInfo.Card = newCard;
		GameMng.Inst.ZombieMergeInfo.Card.Exp = currentExp;
	}
}
