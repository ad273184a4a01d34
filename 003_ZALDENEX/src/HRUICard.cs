/*
 * Builds one card tile for the hunt-result grid. Create loads and instantiates the card prefab and
 * returns its HRUICard. SetCardTexture loads the card's art into the card sprite through the
 * attached EditCardTex, then passes the same CardInfo to the nested GearObj. GearObj either fills
 * in the equipped gear's name, level, favourite mark and icon, or deactivates the whole gear
 * group. SetDisp only toggles the new-card mark and does not depend on the other calls.
 */
using UnityEngine;

/// <summary>
/// Guarantees that GetComponent&lt;EditCardTex&gt;() in SetCardTexture finds a component on the
/// same object.
/// </summary>
[RequireComponent(typeof(EditCardTex))]
public class HRUICard : MonoBehaviour
{
	/// <summary>
	/// 絵標識
	/// </summary>
	[SerializeField]
	private UISprite m_UISprite_Card = null;

	/// <summary>
	/// 新カードマーク
	/// </summary>
	[SerializeField]
	private UISprite m_UISprite_NewMark = null;

	/// <summary>
	/// ギアアイコン
	/// </summary>
	[System.Serializable]
	public class GearObj
	{
		[SerializeField]
		public GameObject m_GameObject = null;
		[SerializeField]
		public UISprite m_UISprite_BG = null;
		[SerializeField]
		public UISprite m_UISprite_GearBase = null;
		[SerializeField]
		public UISprite m_UISprite_GearBase2 = null;
		[SerializeField]
		public UISprite m_UISprite_GearIcon = null;
		[SerializeField]
		public UISprite m_UISprite_FavoriteMark = null;
		[SerializeField]
		public UILabel m_UILabel_GearName = null;
		[SerializeField]
		public UILabel m_UILabel_LV = null;

		/// <summary>
		/// Each gear group owns its own atlas helper, used only to set the gear icon sprite.
		/// </summary>
		ItemIconAtlas m_Atlas = new ItemIconAtlas();

		public void SetGearIcon( CardInfo cardInfo, bool isNoDispGear)
		{
			// A null card, an explicit hide request or an unequipped card deactivates the whole
			// gear object. Otherwise the individual widgets are enabled below.
			if ( cardInfo == null
				|| isNoDispGear == true )
			{
				m_GameObject.SetActive(false);
				return;
			}

			if ( cardInfo.IsEquipped == false )
			{
				m_GameObject.SetActive(false);
				return;
			}

			// The gear shown is looked up in the player's equipment list by the card's
			// EquippedIndex.
			EquipInfo equipInfo = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex( cardInfo.EquippedIndex );

			m_UISprite_GearBase.enabled			= true;
			m_UISprite_GearBase2.enabled		= true;
			m_UISprite_GearIcon.enabled			= true;
			// Unlike the other widgets, the favourite mark follows the equip record rather than
			// always being on.
			m_UISprite_FavoriteMark.enabled		= equipInfo.IsFavorite;
			m_UILabel_GearName.enabled			= true;
			m_UILabel_LV.enabled				= true;

			m_UILabel_GearName.text				= equipInfo.Name;
			m_UILabel_LV.text					= equipInfo.GetLevelLocalizedText(false);

			m_Atlas.SetSprite(m_UISprite_GearIcon, null, 12, equipInfo.EquipTemplateID, EquipDefine.ESpriteType.eIcon);
		}
	}

	/// <summary>
	/// ギアオブジェ
	/// </summary>
	[SerializeField]
	private GearObj m_Gear = null;

	/// <summary>
	/// インスタンスの作成
	/// </summary>
	/// <returns>HRUICardInstance</returns>
	public static HRUICard Create()
	{
		Object obj = MCSceneAssets.Load( "HuntResult/Card" );
		GameObject instance = ( GameObject )Object.Instantiate( obj );
		return instance.GetComponent<HRUICard>();
	}

	/// <summary>
	/// 表示設定
	/// </summary>
	/// <param name="disp">表示した場合 True</param>
	public void SetDisp( bool disp )
	{
		this.m_UISprite_NewMark.enabled = disp;
	}

	/// <summary>
	/// カードのテクスチャを設置
	/// </summary>
	/// <param name="cd">カード情報</param>
	public void SetCardTexture( CardInfo cd )
	{
		EditCardTex cardTex = GetComponent<EditCardTex>();
		cardTex.LoadToSetAtlas_Direct(CardResourceDefine.ESpriteType.eCard, CardResources.GetPrefabPath(cd.BaseCardID),
			ref m_UISprite_Card, CardResources.GetResourceData(cd.BaseCardID).GetSlicedName(CardResourceDefine.ESpriteType.eCard));
		// Passes false, so the gear group is shown whenever the card is equipped.
		m_Gear.SetGearIcon( cd, false );
	}
}
