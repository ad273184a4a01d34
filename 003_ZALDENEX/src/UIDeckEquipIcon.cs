/*
 * Shows the equipment attached to a deck card: a level label, a gear icon and a favourite mark, or
 * a text sprite when nothing is shown. Init must run first, because it creates the atlas helper
 * that the fallback icon path uses and hides the icon parts. The card overload of UpdateIconInfo
 * turns the card's equipped flag and index into an index. The index overload looks that index up
 * in the player's equipment, then fills the icon from a preloaded atlas or hands it to the helper.
 * SetIconDisplay keeps the icon parts and the text sprite mutually exclusive.
 */
using UnityEngine;

public class UIDeckEquipIcon : MCView
{
	[SerializeField]
	private UISprite _TextGearEquip;
	[SerializeField]
	private TweenScale _IconAnimTween;

	/// <summary>
	/// Only the card overload of UpdateIconInfo sets this; a null card leaves the previous value in
	/// place. SetActive reads it to keep the text sprite invisible while a card is equipped.
	/// </summary>
	private bool m_IsEquipped = false;
	private ItemIconAtlas m_Atlas;
	
	public void Init()
	{
		InitInternalLabel(false);
		InitInternalSprite();
		m_Atlas = new ItemIconAtlas();
		if ( _IconAnimTween != null )
		{
			_IconAnimTween.enabled = false;
		}
		SetIconDisplay(false);
	}

	//破棄
	public void Dispose()
	{
		m_Atlas = null;
	}

	public void SetActive( bool isActive )
	{
		if( _TextGearEquip != null )
		{
			_TextGearEquip.alpha = isActive && !m_IsEquipped ? 1.0f : 0.0f;
		}
		gameObject.SetActive( isActive );
	}

	public void UpdateIconInfo( CardInfo cardInfo, UIAtlas loadedAtlas )
	{
		if ( cardInfo == null )
		{
			// A null card and an unequipped card both pass index -1, so the index overload's
			// lookup decides; when the lookup yields null, every icon part is hidden and the level
			// text is cleared.
			UpdateIconInfo( -1, loadedAtlas );
			return;
		}
		m_IsEquipped = cardInfo.IsEquipped;
		if ( !m_IsEquipped )
		{
			UpdateIconInfo( -1, loadedAtlas );
			return;
		}
		UpdateIconInfo( cardInfo.EquippedIndex, loadedAtlas );
	}
	
	public void UpdateIconInfo( int equipIndex, UIAtlas loadedAtlas )
	{
		EquipInfo equipInfo = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(equipIndex);
		if ( equipInfo == null )
		{
			SetIconDisplay(false);
			return;
		}
		
		//レベル
		Labels["Label_LV"].text = equipInfo.GetLevelLocalizedText(false);
		
		SetIconDisplay(true);
		
		//埋め込みAtlasを探し、なければデフォルトAtlasから探す。
		if ( loadedAtlas != null )
		{
			Sprites["GearIcon"].atlas = loadedAtlas;
			Sprites["GearIcon"].spriteName = ItemIconAtlas.GetEquipIconName( equipInfo.EquipTemplateID );
		}
		else
		{
			// The sprite is disabled before it goes to the helper, which resolves the icon by
			// template ID from the default atlas type.
			Sprites["GearIcon"].enabled = false;
			m_Atlas.SetSprite
			( 
				Sprites["GearIcon"], 
				null, 
				ItemIconAtlas.EType.eDefault, 
				equipInfo.EquipTemplateID, 
				EquipDefine.ESpriteType.eIcon
			);
		}
		
		// This runs after SetIconDisplay(true), which enabled the mark unconditionally, so the
		// favourite flag has the final say.
		Sprites["Mark_Favorite"].enabled = equipInfo.IsFavorite;
	}
	
	public void PlayAnimScale()
	{
		if ( _IconAnimTween == null )
		{
			return;
		}

		// Reset comes before enabling, so each play starts over rather than continuing from where
		// the last run stopped.
		_IconAnimTween.Reset();
		_IconAnimTween.enabled = true;
		_IconAnimTween.Play( true );
	}
	
	public void StopAnimScale()
	{
		if ( _IconAnimTween == null )
		{
			return;
		}

		_IconAnimTween.Reset();
		_IconAnimTween.enabled = false;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void SetIconDisplay(bool isDisplay)
	{
		Sprites["GearBase2"].enabled = isDisplay;
		Sprites["GearIcon"].enabled = isDisplay;
		Sprites["Mark_Favorite"].enabled = isDisplay;
		
		if(_TextGearEquip != null)
		{
			_TextGearEquip.enabled = !isDisplay;
		}
		
		if ( !isDisplay )
		{
			Labels["Label_LV"].text = string.Empty;
		}
	}
}
