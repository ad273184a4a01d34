/*
 * Shows the details of the equipment picked for one card and sends the equip or remove request.
 * Labels, sprites and buttons are looked up by name in dictionaries that the InitInternal calls in
 * Init prepare. UpdateEquipInfo refreshes the text, marks and button from an item, or clears them
 * when given null. The button caption reads Equip or Remove depending on whether the item is
 * already on this card. A successful request plays a sound and calls the owner's update callback.
 */
using System;
using UnityEngine;

using ZALDENEX.Net;
using ZALDENEX;

public class UIEquipmentDetail : MCView
{
	private Action	m_DidUpdate	;
	private ItemIconAtlas	m_Atlas;
		
	/// <summary>
	/// Holds the card's UniqueCardID, which is compared with an item's EquippedCardIndex.
	/// </summary>
	private int		m_SelectBaseCardIndex = -1;
	
	private int		m_EquipIndex		= -1;
	/// <summary>
	/// -1 means no item is shown. Otherwise it holds the template ID whose icon is currently
	/// loaded.
	/// </summary>
	private int		m_LastSelectEquipID	= -1;
	private bool	m_IsEquip;
	
	public void Init(CardInfo cardInfo, Action didUpdate)
	{
		InitInternalLabel(false);
		InitInternalSprite();
		InitInternalButton(false);
		InitInternalPSP2Cursor();

		m_SelectBaseCardIndex = cardInfo.UniqueCardID;
		m_DidUpdate = didUpdate;
		
		m_Atlas = new ItemIconAtlas();
		m_Atlas.Init();
		
		EquipInfo equipInfo = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex( cardInfo.EquippedIndex );
		UpdateEquipInfo(equipInfo);
		
		// This hides the caption that the first update just showed; every later UpdateButtonState
		// shows it again.
		Sprites["Text_Equip"].enabled = false;
	}

	public void UpdateEquipInfo(EquipInfo selectEquipInfo)
	{
		if (selectEquipInfo == null)
		{
			m_EquipIndex		= -1;
			m_LastSelectEquipID = -1;
			m_IsEquip			= false;

			Sprites["Item_Equip_EquipList"].enabled = false;
			
			UpdateText(null);
			UpdateIconState(null);
			UpdateButtonState(false, false);
		}
		else
		{
			// The icon is reloaded only when the template changes, so moving between two copies of
			// one template keeps the current sprite.
			if (selectEquipInfo.EquipTemplateID != m_LastSelectEquipID)
			{
				Sprites["Item_Equip_EquipList"].enabled = false;
				m_Atlas.SetSprite(Sprites["Item_Equip_EquipList"],
							null,
							12,
							selectEquipInfo.EquipTemplateID,
							EquipDefine.ESpriteType.eIcon);
			}
			
			m_EquipIndex		= selectEquipInfo.EquipIndex;
			// True only when the item is on this card. An item on another card shows the
			// other-card mark instead.
			m_IsEquip			= selectEquipInfo.IsEquippedCard && (selectEquipInfo.EquippedCardIndex == m_SelectBaseCardIndex);
			m_LastSelectEquipID = selectEquipInfo.EquipTemplateID;

			UpdateText(selectEquipInfo);
			UpdateIconState(selectEquipInfo);
			UpdateButtonState(true, m_IsEquip);
		}
	}


	public void SetEnableButton (bool bEnabled)
	{
		// isEquip keeps its default of false, so the caption always reads Equip after this call.
		UpdateButtonState( bEnabled );
	}

	void Start()
	{
	}
	
	void Update()
	{
		
	}
	
	// テキスト状態を更新する.
	private void UpdateText(EquipInfo selectEquipInfo)
	{
		if (selectEquipInfo == null)
		{
			Labels["Label_EquipName"].text = string.Empty;
			Labels["Label_EquipLV"].text = string.Empty;
			Labels["Label_EquipInfo"].text = string.Empty;
		}
		else
		{
			Labels["Label_EquipName"].text = selectEquipInfo.Name;
			Labels["Label_EquipLV"].text = selectEquipInfo.GetLevelLocalizedText(true);
			Labels["Label_EquipInfo"].text = selectEquipInfo.FlavorText;
		}
	}
	
	// アイコンの状態を更新する.
	private void UpdateIconState(EquipInfo selectEquipInfo)
	{
		if (selectEquipInfo == null)
		{
			Sprites["Mark_Equip_Favorite"].enabled = false;
			Sprites["Mark_Equip_other"].enabled = false;
			Sprites["Mark_Equip_selected"].enabled = false;
		}
		else
		{
			Sprites["Mark_Equip_Favorite"].enabled = selectEquipInfo.IsFavorite;
			Sprites["Mark_Equip_other"].enabled = (selectEquipInfo.IsEquippedCard && (selectEquipInfo.EquippedCardIndex != m_SelectBaseCardIndex));
			Sprites["Mark_Equip_selected"].enabled = m_IsEquip;
		}
	}
	
	// ボタン状態を更新する.
	private void UpdateButtonState(bool isEnabled, bool isEquip=false)
	{
		Buttons["Button_Equip"].enabled = isEnabled;
		
		Sprites["Text_Equip"].enabled = true;
		// The argument is inverted: an item already on this card gets the Remove sprite, and
		// anything else gets the Equip sprite.
		Sprites["Text_Equip"].spriteName = GetEquipmentSpriteName(!isEquip);
		Sprites["Text_Equip"].MakePixelPerfect();
	}

	private string GetEquipmentSpriteName(bool isEquip)
	{
		if (isEquip)
		{
			// English uses separate sprites; every other starting language uses the same ones.
			return Localization.instance.StartingLanguage == NCLanguage.English ? "Text_Equip_Eng" : "Text_Equip";
		}
		else
		{
			return Localization.instance.StartingLanguage == NCLanguage.English ? "Text_Remove_Eng" : "Text_Remove";
		}
	}
	
	/*
		外す・つける＝＞ボタン押下時
	*/
	private void OnEquipExec()
	{
		// -1 means no item is shown, so no request is sent.
		if (m_EquipIndex < 0) {
			return;
		}

		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardEquip(m_SelectBaseCardIndex, m_EquipIndex, delegate (bool success) {
			if (!success) {
				// After a failure, a positive retry check sends the same request again through a
				// recursive call. This repeats until the request succeeds or the check reports
				// false.
				ZALDENEXApp.SharedInstance.ConnectRetryCheck(delegate (bool success2) {
					if (success2) {
						OnEquipExec();
					}
				});
			} else {
				// m_IsEquip still holds the state from before the request: SND3014 plays when the
				// item was on this card, and SND3028 otherwise.
				SoundDefine.SE SENumber = m_IsEquip ? SoundDefine.SE.SND3014 : SoundDefine.SE.SND3028;
				SoundMng.Inst.SE.Play( SENumber, false, false );

				if (m_DidUpdate != null)
				{
					m_DidUpdate();
				}
			}
		});
	}
}
