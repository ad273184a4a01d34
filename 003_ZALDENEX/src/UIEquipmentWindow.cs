/*
 * Joins an equipment list and the detail panel for one card. A confirmed list choice updates the
 * panel, and UpdateEquipInfo reloads the list and shows its current selection. While the equip
 * tutorial is unfinished, the equip button starts disabled and the init-end callback fires on the
 * first list callback.
 */
using System;
using UnityEngine;

using ZALDENEX.Net;

public class UIEquipmentWindow : MonoBehaviour
{
	[SerializeField]
	private UIEquipListController    _EquipController;

	[SerializeField]
	private UIEquipmentDetail        _EquipDetail;
	
	private Action m_DidInitEnd;
	private PSP2CursorBase[] m_AbilityCursorList;
	private bool m_IsTutorialEnd;
	
	public void Init(CardInfo cardInfo, Action didUpdate, Action didInitEnd, PSP2CursorBase [] abilityCursorList)
	{
		m_DidInitEnd = didInitEnd;
		m_AbilityCursorList = abilityCursorList;
		m_IsTutorialEnd = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eCardEquip);

		_EquipDetail.Init(cardInfo, didUpdate);

		if(m_IsTutorialEnd == false)
		{
			this.SetEquipButton(false);
		}
			
		// The list receives the card's unique ID. OnUpdateLink_Left links the list to the ability
		// cursors.
		_EquipController.Init(cardInfo.UniqueCardID, callbackEquipInfo, null, OnUpdateLink_Left);
	}
	
	
	public void UpdateEquipInfo()
	{
		_EquipController.UpdateEquipInfo(true);

		// The list is refreshed first so that the detail panel shows the selection after the
		// refresh.
		_EquipDetail.UpdateEquipInfo(_EquipController.GetSelectedEquip());
	}

	public void SetEquipButton (bool bEnabled)
	{
		_EquipDetail.SetEnableButton(bEnabled);
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}

	private void callbackEquipInfo(EquipInfo[] selectInfoList, EquipInfo focusEquip, bool isDecision)
	{
		if(isDecision == true)
		{
			_EquipDetail.UpdateEquipInfo(focusEquip);
		}

		// The flag is set before the call, so the callback fires only once even if the list calls
		// back again.
		if(m_IsTutorialEnd == false && m_DidInitEnd != null)
		{
			m_IsTutorialEnd = true;
			m_DidInitEnd();
		}
	}
	
	private void OnUpdateLink_Left( Action<PSP2CursorBase,bool> LinkedCursor ) 
	{
		// Links the three ability cursors, passing true only for the first one; the array must
		// hold at least three entries.
		LinkedCursor( m_AbilityCursorList[0], true );
		LinkedCursor( m_AbilityCursorList[1], false );
		LinkedCursor( m_AbilityCursorList[2], false );
	}
}
