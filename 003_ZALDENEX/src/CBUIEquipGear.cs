/*
 * Shows the equipment attached to a battle card: an icon, a name, a level label and a feed
 * animation. Init must run first. It calls InitInternalSprite, which the Sprites lookup relies on,
 * and it clears and hides the view. SetEquipInfo fills the view and makes it visible. Entry and
 * Defeat pass appear and hide requests to the feed.
 */
using UnityEngine;

public class CBUIEquipGear : MCView
{
	//=================================================================================
	//フィールド
	//=================================================================================
	[SerializeField]
	private UILabel _NameLabel;
	[SerializeField]
	private UILabel _LevelLabel;
	[SerializeField]
	private CBUICardFeed _Feed;

	private ItemIconAtlas m_Atlas = new ItemIconAtlas();

	void Start()
	{
	}

	/// <summary>
	/// Leaves the view blank and inactive until SetEquipInfo finds equipment.
	/// </summary>
	public void Init()
	{
        InitInternalSprite();

		Sprites["Icon_Gear"].enabled = false;
		_NameLabel.text		= string.Empty;
		_LevelLabel.text	= string.Empty;
		_Feed.Init( true );
		gameObject.SetActive(false);
	}

	public void Entry( bool isQuick )
	{
		_Feed.StartAppear( isQuick );
	}

	public void Defeat( bool isQuick )
	{
		_Feed.StartHide( isQuick );
	}

	/// <summary>
	/// Returns false and clears the labels when the card has nothing equipped. The object's active
	/// state is left as it was. Returns true after showing the equipment.
	/// </summary>
	public bool SetEquipInfo( BattleCardInfo card, bool isMyPlayer )
	{
		if( card.Card.IsEquipped == false )
		{
			Sprites["Icon_Gear"].enabled	= false;
			_NameLabel.text					= string.Empty;
			_LevelLabel.text				= string.Empty;
			return false;
		}
		gameObject.SetActive(true);
		// 装備品の各種データ取得
		EquipInfo equip = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex( card.Card.EquippedIndex );
		// The own player's equipment is looked up in the local equipment list by index. The
		// opponent's is rebuilt from the template ID and level carried on the card.
		if (!isMyPlayer) {
			equip = new EquipInfo(card.Card.EquipTempleteID, card.Card.EquipLevel);
		}

		_NameLabel.SetLavelWithScaling( equip.Name );
		_LevelLabel.SetLavelWithScaling( equip.GetLevelLocalizedText(false) );

		// アイコンのセット
		if( m_Atlas.isInit == false )
		{
			// On first use the atlas loads asynchronously, so the icon is enabled and set inside
			// the callback.
			m_Atlas.Init(() =>
			{
				Sprites["Icon_Gear"].enabled = true;
				m_Atlas.SetSprite( Sprites["Icon_Gear"], null,12, equip.EquipTemplateID, EquipDefine.ESpriteType.eIcon );
			});
		}
		else
		{
			// The atlas is already loaded, so the icon is set immediately.
			Sprites["Icon_Gear"].enabled = true;
			m_Atlas.SetSprite( Sprites["Icon_Gear"], null,12, equip.EquipTemplateID, EquipDefine.ESpriteType.eIcon );
		}
		return true;
	}
}
