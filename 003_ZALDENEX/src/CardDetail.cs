/*
 * Fills a card detail panel with the card image, level and six stats with boost suffixes,
 * personality text and colors, an EXP or reincarnation-progress gauge, abilities and the hunt
 * area. Start caches the card components and the ability view, then hides the panel. SetCard fills
 * everything, while SetCardS refreshes only stats and abilities. SetDisp toggles the panel, card
 * collider and ability buttons together, and tapping the card image hands the current sprite to a
 * PhotoFrame.
 */
using UnityEngine;

/// <summary>
/// カードの詳細
/// </summary>
public class CardDetail : MCView
{
	[SerializeField] private UISlider expGage;
	[SerializeField] private UISlider redeathGage;
	[SerializeField] private UILabel LabelTxLv;
	[SerializeField] private UILabel LabelTxHp;
	[SerializeField] private UILabel LabelTxMp;
	[SerializeField] private UILabel LabelTxAtk;
	[SerializeField] private UILabel LabelTxDef;
	[SerializeField] private UILabel LabelTxAgi;
	[SerializeField] private UILabel LabelTxInt;
    [SerializeField] private UILabel LabelTxType;
    [SerializeField] private UILabel Label_RedeathProg;
	[SerializeField] private GameObject m_CardObject;
	[SerializeField] private Collider m_CardCollider;

	[SerializeField] private PhotoFrame m_photoFrame;    

    private EditDetailAbility m_DatailAbility;
	[SerializeField] private PSP2CursorBase CursorAbilityTop;
	EditCardTex m_CardTexture = null;
	UISprite m_CardSprite = null;

	bool m_bDisp = false;

	public bool isDisp
	{
		get
		{
			return m_bDisp;
		}
	}

	//-----------------------------

	/// <summary>
	/// 開始.
	/// </summary>
	void Start()
	{
		// Inherited label and sprite setup runs before anything else in this component.
		InitInternalLabel();
		InitInternalSprite();

		m_CardTexture = m_CardObject.GetComponent<EditCardTex>();
		m_CardSprite = m_CardObject.GetComponent<UISprite>();

		GameObject abilityObj = FindNode( this.gameObject, "param_ability" );
		m_DatailAbility = abilityObj.GetComponent<EditDetailAbility>();

		// Must come after m_DatailAbility is assigned, since SetDisp calls into it.
		SetDisp( false );
	}

	public void SetDisp( bool bDisp )
	{
		m_bDisp = bDisp;

		UIPanel panel = this.GetComponent<UIPanel>();
		panel.enabled = bDisp;

		m_CardCollider.enabled = bDisp;

		m_DatailAbility.SetButtonEnable( bDisp );

		// Applied for both true and false, so hiding does not move the panel; the disabled UIPanel
		// and collider are what take it out of use.
		this.transform.localPosition = new Vector3( 0, 0, -20 );
	}

	/// <summary>
	/// カード設定
	/// </summary>
	public void SetCard( CardInfo card )
	{
		SetMaterial( card );

		SetParamator( card );
		
		SetAbility( card );

		SetEncountArea( card );
	}

    /// <summary>
    /// カード設定 ( ステータス画面用 )
    /// </summary>
    public void SetCardS(CardInfo card)
    {
        // Skips the card image and hunt area, leaving whatever the panel showed before for those.
        SetParamator(card);

        SetAbility(card);
    }

	/// <summary>
	/// カード素材設定
	/// </summary>
	private void SetMaterial( CardInfo card )
	{
		string path = CardResources.GetResourcesPath( "Prefab", card.BaseCardID );

        // Loads the card's prefab resource and sets the atlas sprite through m_CardSprite by
        // reference, using the sliced sprite name from the card's resource data.
        m_CardTexture.LoadToSetAtlas(CardResourceDefine.ESpriteType.eCard, path, ref m_CardSprite, CardResources.GetResourceData(card.BaseCardID).GetSlicedName(CardResourceDefine.ESpriteType.eCard));
	}


	/// <summary>
	/// ステータス設定
	/// </summary>
	private void SetParamator( CardInfo card )
	{
		// A null card leaves all labels and gauges as they were.
		if( card == null ) { return; }

        LvupDefine.CardLevelState state;

		// 成長タイプセット.
		state = LvupDefine.GetCardLevelState(card.Level, card.LevelMax);

		// gui設定
		LabelTxLv.text = string.Format( "{0}", card.Level );
		LabelTxHp.text = string.Format( "{0}", card.HP );
		LabelTxMp.text = string.Format( "{0}", card.MP );
		LabelTxAtk.text = string.Format( "{0}", card.Atk );
		LabelTxDef.text = string.Format( "{0}", card.Def );
		LabelTxAgi.text = string.Format( "{0}", card.Spd );
		LabelTxInt.text = string.Format( "{0}", card.Int );
        LabelTxType.text = CardDefine.GetPersonality( card.Personality );

		AJUIRequestCardParamater.SetParamsOnPersonalColor(
			Sprites[ "text_LV" ],
			Sprites[ "Sprite (text_Type)" ] );

		// Colors the six stat heading sprites according to the card's personality value.
		AJUIRequestCardParamater.SetParamsOnPersonalColor(
			Sprites[ "text_HP" ],
			Sprites[ "Sprite (text_MP)" ],
			Sprites[ "Sprite (text_attack)" ],
			Sprites[ "Sprite (text_Defense)" ],
			Sprites[ "Sprite (text_speed)" ],
			Sprites[ "Sprite (text_Int)" ],
			( int )card.Personality );

		// A boost suffix appears only for a nonzero bonus, e.g. ExtHP 15 shows "(+15)" and 0 shows
		// nothing.
		Labels[ "tx_hp_Boost" ].text = ( card.ExtHP != 0 ) ? "(+" + card.ExtHP.ToString() + ")" : string.Empty;
		Labels[ "tx_mp_Boost" ].text = ( card.ExtMP != 0 ) ? "(+" + card.ExtMP.ToString() + ")" : string.Empty;
		Labels[ "tx_atk_Boost" ].text = ( card.ExtAtk != 0 ) ? "(+" + card.ExtAtk.ToString() + ")" : string.Empty;
		Labels[ "tx_def_Boost" ].text = ( card.ExtDef != 0 ) ? "(+" + card.ExtDef.ToString() + ")" : string.Empty;
		Labels[ "tx_agi_Boost" ].text = ( card.ExtSpd != 0 ) ? "(+" + card.ExtSpd.ToString() + ")" : string.Empty;
		Labels[ "tx_int_Boost" ].text = ( card.ExtInt != 0 ) ? "(+" + card.ExtInt.ToString() + ")" : string.Empty;

		// ゲージ設定.
		if( expGage != null ) { expGage.sliderValue = 0.0f; }
		// Both gauges start at zero and the progress text is cleared, so a value from a previous
		// card never carries over when a branch below leaves them untouched.
		if( redeathGage != null ) { redeathGage.sliderValue = 0.0f; }
        Label_RedeathProg.text = string.Empty;
		if( card.isRedeathAble == false )
		{
			// EXP
			expGage.gameObject.SetActive( true );
			redeathGage.gameObject.SetActive( false );
			// ゲージ量.
			if( expGage != null && card.Level != card.LevelMax )
			{
				// At max level the EXP gauge stays at zero; otherwise the ratio comes from the
				// level state built from Level and LevelMax.
				expGage.sliderValue = state.GetRatio( card.Exp );
			}
		}
		else
		{
			// 転生
			expGage.gameObject.SetActive( false );
			redeathGage.gameObject.SetActive( true );
            // The point requirement is looked up by the base card's rank and special index; when
            // none is found the gauge stays at zero and the text stays empty.
            ZALDENEX.Net.Tm_reincarnate_levelup_list level = ZALDENEXApp.SharedInstance.ParamManager.GetNeedRedeathCostRate((int)card.BaseCard.Rank, card.BaseCard.SpecialIdx);
            if (level != null)
            {
                // 転生ポイントゲージ
                int need = level.point;
                float ratio = (float)card.ReincarnatePoint / (float)need;
                if (redeathGage != null)
                {
                    // Only the gauge is clamped: with 150 points of 100 needed the ratio is 1.5,
                    // the gauge shows full and the progress label receives 1.5 unclamped.
                    redeathGage.sliderValue = Mathf.Clamp(ratio, 0.0f, 1.0f);
                }

                PercentFormat.SetReDeathProgress(Label_RedeathProg, ratio);
            }
		}
	}

	/// <summary>
	/// アビリティ設定
	/// </summary>
	private void SetAbility( CardInfo card )
	{
		m_DatailAbility.SetAbility( card );
	}

	private void SetEncountArea( CardInfo card )
	{
		GameObject paramView = FindNode( this.gameObject, "param_area" );

		// A null card clears the area text instead of reading its base card.
		if( card == null )
		{
			SetText( paramView, "tx_area", string.Empty );
			return;
		}

		SetText( paramView, "tx_area", card.BaseCard.HuntStageName );
	}
	/// <summary>
	/// カード画像クリック
	/// </summary>
	private void onCard()
	{
        // Passes the card sprite set by SetMaterial to the photo frame for display.
        m_photoFrame.DispCard(m_CardSprite);
	}

	//-----------------------------------------------------------------------------------
	// 内部関数郡.
	//-----------------------------------------------------------------------------------

	private GameObject FindNode( GameObject tree, string objName )
	{
		// Finds a direct child by name under tree's transform; a missing child ends in a null
		// reference when gameObject is read.
		return tree.transform.FindChild( objName ).gameObject;
	}

	private UILabel GetLabel( GameObject obj )
	{
		return obj.GetComponent<UILabel>();
	}

	private void SetText( GameObject parent, string childName, string text )
	{
		GameObject target = FindNode(parent, childName);
		UILabel label = GetLabel( target );
		label.text = text;
	}

	private void SetActive( GameObject parent, string childName, bool bActive )
	{
		// Toggles a named child of parent, using the same lookup as SetText.
		GameObject target = FindNode( parent, childName );
		target.SetActive( bActive );
	}
}
