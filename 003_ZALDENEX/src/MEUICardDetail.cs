/*
 * Shows a card's detail panel. SetCardDetail loads the card atlas, and inside the load callback it
 * builds a CardInfo, fills the card image and the stats simulated at the card's maximum level for
 * the given personality, and fills the ability buttons before running the caller's didEnd.
 * SetDisplay moves the panel on or off screen with a tween and records the state in m_isOpen, so a
 * call that repeats the current state does nothing. The onAbilityWindowOpenN handlers read the
 * ability IDs that SetCardDetail stores, so they depend on a finished load.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MEUICardDetail : MCView 
{
	#region Parameter
	/// <summary>
	/// カード画像の更新コンポーネント
	/// </summary>
	[SerializeField]
	private EditCardTex m_EditCardTex = null;

	/// <summary>
	/// 能力の一般ボタン
	/// </summary>
	[SerializeField]
	private AbilityInfoBtn[] m_AbilityButtons = null;

	/// <summary>
	/// 能力リストの最上位カーソル
	/// </summary>
    [SerializeField]
	private PSP2CursorBase m_listTopCursor = null;

	/// <summary>
	/// ドロワーアニメーション
	/// </summary>
	[SerializeField]
	private TweenPosition m_tween = null;

	/// <summary>
	/// 初期化フラグ
	/// </summary>
	private bool m_Init = false;

	/// <summary>
	/// カードデータ
	/// </summary>
	private CardInfo m_Card;

	/// <summary>
	/// 開いているかどうか
	/// </summary>
	private bool	m_isOpen = true;

	/// <summary>
	/// Ability IDs of the current card in the order ResetAbilityList adds them (Ability, then
	/// Ability0 to Ability4); index i matches m_AbilityButtons[i] and the index passed by
	/// onAbilityWindowOpenN.
	/// </summary>
	private List<int> m_AbilityId = new List<int>();
	#endregion
	#region Public
	//パブリックメソッド
	public void Init()
	{
		// Makes Init run its label and sprite setup and its initial hide only once.
		if( m_Init ) { return; }
		// 初期化
		InitInternalLabel();
		InitInternalSprite();
		// m_isOpen starts true, so this first hide really plays the move-out tween rather than
		// being skipped as a no-op.
		SetDisplay( false );
		m_Init = true;
	}

	void Start()
	{
		// Start hides as well, but whichever of Init or Start runs second finds m_isOpen already
		// false and changes nothing.
		SetDisplay( false );
	}

	/// <summary>
	/// 詳細の表示
	/// </summary>
	/// <param name="isDisplay"></param>
	public void SetDisplay( bool isDisplay = false )
	{
		// 表示非表示
		if( m_tween == null ) { return; }
		// The tween plays only on a change from closed to open or from open to closed.
		if( !m_isOpen && isDisplay )
		{
			// from and to share x = 0 and differ by 0.1 in z, so the panel is placed on screen at
			// once rather than sliding across.
			m_tween.to = new Vector3( 0, 0, -10f );
			m_tween.from = new Vector3( 0, 0, -10.1f );
			m_tween.Reset();
			m_tween.enabled = true;
			m_tween.Play( true );
			m_isOpen = true;
		}
		else if( m_isOpen && !isDisplay )
		{
			// Hiding parks the panel at x = -10000, far off screen, instead of deactivating the
			// GameObject.
			m_tween.to = new Vector3( -10000f, 0, -10f );
			m_tween.from = new Vector3( -10000f, 0, -10.1f );
			m_tween.Reset();
			m_tween.enabled = true;
			m_tween.Play( true );
			m_isOpen = false;
		}
	}
	#endregion

	#region Private
	/// <summary>
	/// カード情報のセット
	/// </summary>
	public void SetCardDetail( int cardTempleteID, int personal, System.Action didEnd = null )
	{
		//カードアトラスのロード
		ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(
			CardResourceDefine.ESpriteType.eCard,
			CardResources.MakeFileName( cardTempleteID ),
			(UIAtlas atlas) => {
				// m_Card is set only here, once the atlas has loaded. SetCardData and
				// SetAbilityData both read it, so they must stay after this line.
				m_Card = new CardInfo( cardTempleteID );
				SetCardData( atlas, cardTempleteID, personal );
				SetAbilityData();
				
				if( didEnd != null )
					didEnd();
			}
		);
	}


	private void SetCardData( UIAtlas atlas, int cardTempleteID, int personal )
	{
		string	mdlName = CardResources.GetPrefabPath( cardTempleteID );
		string	texname = CardResources.GetResourceData( cardTempleteID ).GetSlicedName( CardResourceDefine.ESpriteType.eCard );

		//カード画像
		UISprite spr = Sprites[ "Sprite_Card" ];
		// With no atlas the card sprite is hidden rather than drawn with an empty atlas.
		spr.enabled = atlas != null;
		spr.atlas = atlas;
		m_EditCardTex.LoadToSetAtlas(
			CardResourceDefine.ESpriteType.eCard,
			mdlName,
			ref spr,
			texname
		);

		//計算した数値を乗せる
		int maxLv = m_Card.GetMaxLevel();
		// The stats shown are simulated at the card's maximum level, not its current one;
		// Num_NowLevel shows the simulated level.
		var sim = CardInfo.Simulate( m_Card, maxLv, personal );
		Labels[ "Num_NowLevel" ].text = sim.Level.ToString();
		Labels[ "Label_Type_Name" ].text = CardDefine.GetPersonality( personal );
		Labels[ "Num_Hp" ].text		= sim.HP.ToString();
		Labels[ "Num_Mp" ].text		= sim.MP.ToString();
		Labels[ "Num_Attack" ].text	= sim.Atk.ToString();
		Labels[ "Num_Defence" ].text	= sim.Def.ToString();
		Labels[ "Num_Speed" ].text	= sim.Spd.ToString();
		Labels[ "Num_Int" ].text	= sim.Int.ToString();

		AJUIRequestCardParamater.SetParamsOnPersonalColor(
			Sprites[ "Label_Level" ],
			Sprites[ "Label_Type" ]
		);

		AJUIRequestCardParamater.SetParamsOnPersonalColor(
			Sprites[ "Label_Hp" ],
			Sprites[ "Label_Mp" ],
			Sprites[ "Label_Attack" ],
			Sprites[ "Label_Defence" ],
			Sprites[ "Label_Speed" ],
			Sprites[ "Label_Int" ],
			personal
		);
	}

	/// <summary>
	/// 能力リストのリセット
	/// </summary>
	/// <param name="resource"></param>
	private void ResetAbilityList( CardInfo resource )
	{
		// Clearing first means that a second SetCardDetail replaces the IDs rather than appending
		// to them. The list always ends with six entries.
		m_AbilityId.Clear();
		m_AbilityId.Add( resource.BaseCard.Ability );
		m_AbilityId.Add( resource.BaseCard.Ability0 );
		m_AbilityId.Add( resource.BaseCard.Ability1 );
		m_AbilityId.Add( resource.BaseCard.Ability2 );
		m_AbilityId.Add( resource.BaseCard.Ability3 );
		m_AbilityId.Add( resource.BaseCard.Ability4 );
	}

	private void SetAbilityData()
	{
		ResetAbilityList(m_Card);
		// Runs six times, so m_AbilityButtons needs at least six entries.
		for(int i = 0; i < m_AbilityId.Count; i++)
		{
			SetAbilityName(m_AbilityButtons[i], m_AbilityId[i]);
		}
	}

	/// <summary>
	/// 能力ボタンの能力名をセット
	/// </summary>
	/// <param name="infoBtn"></param>
	/// <param name="abilityID"></param>
	private void SetAbilityName(AbilityInfoBtn infoBtn, int abilityID)
	{
		// An ID of zero or below marks an empty slot and shows a dash placeholder instead of
		// building an AbilityInfo.
		if(abilityID <= 0)
		{
			infoBtn.AbilityName.text = "-----";
		}
		else
		{
			infoBtn.SetAbilityName(new AbilityInfo(abilityID));
		}
	}

	/// <summary>
	/// 能力情報画面
	/// </summary>
	private void onAbilityWindowOpen0()
	{
		// Each handler forwards its slot: 0 is the card's base Ability, and 1 to 5 are Ability0 to
		// Ability4.
		onAbilityWindowOpen( 0 );
	}
	private void onAbilityWindowOpen1()
	{
		onAbilityWindowOpen( 1 );
	}
	private void onAbilityWindowOpen2()
	{
		onAbilityWindowOpen( 2 );
	}
	private void onAbilityWindowOpen3()
	{
		onAbilityWindowOpen( 3 );
	}
	private void onAbilityWindowOpen4()
	{
		onAbilityWindowOpen( 4 );
	}
	private void onAbilityWindowOpen5()
	{
		onAbilityWindowOpen( 5 );
	}

	/// <summary>
	/// 能力詳細画面を開く
	/// </summary>
	/// <param name="abilityIndex">どの能力をタップしたか</param>
	private void onAbilityWindowOpen( int abilityIndex )
	{
		// Requires m_AbilityId to be filled already, which happens only after SetCardDetail's load
		// callback.
		int abilityID = m_AbilityId[abilityIndex];
		AbilityInfo info = new AbilityInfo(abilityID);
		AbilityInfoWnd wnd = AbilityInfoWnd.Open(info);
		// The ability window is disposed when it reports that it has closed.
		wnd.DidClose += new System.Action(() => {
			wnd.Dispose();
		});
	}

	#endregion
}
