/*
 * Shows a card's equipped gear icon, level text and favorite mark, or hides them all through
 * dispOffGearIcon.
 */
using UnityEngine;

public class MarkScaingGear : MonoBehaviour
{
	[SerializeField] UISprite	m_GearBase;
    [SerializeField]            UISprite	m_GearBase2;
	[SerializeField] UISprite 	m_GearIcon;
	[SerializeField] UILabel	m_LavelLV;
    
	[SerializeField]			UISprite	m_MarkFavorite;
	/// <summary>
	/// 装備スプライト
	/// </summary>
	ItemIconAtlas	m_Atlas = new ItemIconAtlas();

	public void dispOffGearIcon()
	{
		m_GearIcon.alpha = 0.0f;
		m_GearBase.enabled = false;
        m_GearBase2.enabled = false;
        m_GearIcon.enabled = false;
		m_MarkFavorite.enabled = false;
		m_LavelLV.text = string.Empty;
	}
	/// <summary>
	/// 輝晶武装のアイコンを設定する
	/// </summary>
	public void setGearIcon(CardInfo cardInfo, bool isNoDispGear)
	{
        //カードをセットしていなかったら不表示
        if (cardInfo == null || isNoDispGear)
        {
            // A null card, or isNoDispGear, hides the gear just as an unequipped card does.
            dispOffGearIcon();
            return;
        }

		//輝晶武装をつけていなければ不表示
		if(!cardInfo.IsEquipped)
		{
			dispOffGearIcon();
			return ;
		}
		
		//輝装武装を設定
		EquipInfo equipInfo = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(cardInfo.EquippedIndex);
		m_GearIcon.alpha = 1.0f;
		m_GearBase.enabled = true;
        m_GearBase2.enabled = true;
		m_GearIcon.enabled = true;
		// Assumes GetEquipByIndex returns an entry for EquippedIndex; the level text is taken from
		// that entry.
		m_LavelLV.text = equipInfo.GetLevelLocalizedText(false);

		// The icon sprite is chosen by the equipment template ID, from the small equip-icon
		// category.
		m_Atlas.SetSprite(m_GearIcon, null, CommonAtlasInfo.ECategory.EQUIP_ICON_SMALL, equipInfo.EquipTemplateID,EquipDefine.ESpriteType.eIcon);

        if (equipInfo.IsFavorite)
		{
			m_MarkFavorite.enabled = true;
		}
		else
		{
			m_MarkFavorite.enabled = false;
		}
	}
}
