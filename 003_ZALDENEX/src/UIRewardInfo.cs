/*
 * Shows a dialog listing the reward lots of one quest. Open instantiates the prefab and hands it
 * the QuestInfo. Awake keeps the object inactive until the icon atlas has loaded, so Start, which
 * builds one List_Reward row per lot, runs only after that. A Dialog_DispAction plays the open and
 * close; its callbacks set and clear the per-frame phase function, and closing destroys the
 * object, which then calls m_OnDestroy. RewardPackage turns a lot row into up to three named
 * rewards and a package title.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using ZALDENEX.Net;

public class UIRewardInfo : MonoBehaviour
{
	/// <summary>
	/// Wraps one reward lot row: the row itself plus the rewards from its three slots that are not
	/// empty.
	/// </summary>
	public class RewardPackage
	{
		public readonly Tm_quest_reward_lot_list m_Data;
		
		public readonly List<Reward>m_RewardList;

		public class Reward
		{
			public readonly int m_ID;

			public readonly int m_Type;

			public readonly int m_Value;

			public readonly string m_Name;
			
			/// <summary>
			/// The name is chosen by type, and any type not handled here throws, so a row with an
			/// unsupported type fails when its package is built.
			/// </summary>
			public Reward( int _id, int _type, int _value )
			{
				m_ID    = _id;
				m_Type  = _type;
				m_Value = _value;
				m_Name = 
					  _type == (int)ServerDefine.PRESENT_TYPE_NOTHING	? "無し"
					: _type == (int)ServerDefine.PRESENT_TYPE_ITEM		? LocalizeName.ItemName( _id )
					: _type == (int)ServerDefine.PRESENT_TYPE_CARD		? LocalizeName.CardName( _id )
					: _type == (int)ServerDefine.PRESENT_TYPE_N_TICKET	? LocalizeName.HuntTicketN()
					: _type == (int)ServerDefine.PRESENT_TYPE_SP_TICKET	? LocalizeName.HuntTicketSP()
					: _type == (int)ServerDefine.PRESENT_TYPE_CL_TICKET	? LocalizeName.ColosseumTicket()
					: _type == (int)ServerDefine.PRESENT_TYPE_MONEY		? LocalizeName.Money()		// ゴールド
					: _type == (int)ServerDefine.PRESENT_TYPE_COIN		? LocalizeName.Coin()		// コイン
					: _type == (int)ServerDefine.PRESENT_TYPE_BONUS_TIME? LocalizeName.LimitBreakHP()	// 限界突破
					: _type == (int)ServerDefine.PRESENT_TYPE_EQUIP		? LocalizeName.EquipName( _id )
					: null;
				// The empty type maps to a fixed label and so passes this check; RewardPackage
				// drops those rewards afterwards.
				if( string.IsNullOrEmpty(m_Name) ){
					throw new Exception( "_type = "+_type+"は未対応のプレゼントタイプ" );
				}
				// For cards and equipment, GetRewardTitle reads m_Value as a personality or a
				// level, so it is not shown as a quantity.
				if( _type == (int)ServerDefine.PRESENT_TYPE_CARD
				||	_type == (int)ServerDefine.PRESENT_TYPE_EQUIP ){
					// カードと装備は1固定
					m_Name = Localization.Localize( "RANDOM_REWARD_ITEM_NAME", m_Name, "1" );
				}else{
					m_Name = Localization.Localize( "RANDOM_REWARD_ITEM_NAME", m_Name, _value.ToString() );
				}
			}

			// 報酬でカードのレアリティや装備のレベルを表記
			public string GetRewardTitle()
			{
				// Example: a card reward shows its card name with the personality stored in
				// m_Value; types other than card and equipment return m_Name unchanged.
				switch(this.m_Type)
				{
				case (int)ServerDefine.PRESENT_TYPE_CARD:
					return Localization.Localize( "RANDOM_REWARD_CARD_NAME", LocalizeName.CardName(this.m_ID), LocalizeName.CardPersonal( (CardDefine.EPersonality)this.m_Value ) );
				case (int)ServerDefine.PRESENT_TYPE_EQUIP:
					return Localization.Localize( "RANDOM_REWARD_GEAR_NAME", LocalizeName.EquipName(this.m_ID), this.m_Value );
				default:
					return this.m_Name;
				}
			}
		};

		public RewardPackage( Tm_quest_reward_lot_list _dat )
		{
			m_Data = _dat;

			m_RewardList = new List<Reward>
			{
				new Reward( _dat.template_id_0, _dat.type_0, _dat.value_0 ),
				new Reward( _dat.template_id_1, _dat.type_1, _dat.value_1 ),
				new Reward( _dat.template_id_2, _dat.type_2, _dat.value_2 ),
			};
			// Slots with the empty type are removed, so the list holds zero to three rewards.
			m_RewardList.RemoveAll( reward => reward.m_Type == (int)ServerDefine.PRESENT_TYPE_NOTHING );
		}

		public string GetPackageName()
		{
			const string key = "REWARD_LOT_NAME_";
			// Example: index 7 gives the key REWARD_LOT_NAME_0007.
			string packageName = key + m_Data.reward_lot_name_index.ToString("0000");
			string locaPackageName = Localization.Localize( packageName );
			// A result equal to the key counts as no translation, and the title of the first
			// remaining reward is used instead; that fallback needs at least one non-empty slot.
			if( string.Compare( packageName, locaPackageName ) != 0 ){
				return locaPackageName;
			}else{
				return m_RewardList[0].GetRewardTitle();
			}
		}

		public bool IsLucky()
		{
			return m_Data.is_lucky > 0;
		}
	}
	

	[SerializeField]
	private Transform m_ScaleTarget = null;

	[SerializeField]
	private UIGrid		m_UIGrid;

	[SerializeField]
	private UILabel		m_UILabel;

	[SerializeField]
	private UIScrollBar m_UIScrollBar; 

	/// <summary>
	/// Called directly from OnDestroy, so it has to be assigned before the dialog is destroyed.
	/// </summary>
	public System.Action m_OnDestroy;

	// フェーズ管理コールバック
	System.Action m_PhaseFunc;
	
	QuestInfo m_QuestInfo;

	ItemIconAtlas m_Atlas;


	/// <summary>
	/// m_QuestInfo is set here, before Start runs, because Awake leaves the new object inactive.
	/// </summary>
	public static UIRewardInfo Open( QuestInfo _questInfo )
	{
		GameObject obj = (GameObject)GameObject.Instantiate( MCSceneAssets.Load( "Quest/UIRewardInfo" ) );
		var comp = obj.GetComponent<UIRewardInfo>();
		comp.m_QuestInfo = _questInfo;
		return comp;
	}

	void Awake()
	{
		// Deactivating first delays Start until the atlas Init callback reactivates the object, so
		// rows are built only once the atlas is ready.
		this.gameObject.SetActive( false );

		m_Atlas = new ItemIconAtlas(); 
		m_Atlas.Init( delegate {
			this.gameObject.SetActive( true );
		});
	}

	// Use this for initialization
	void Start ()
	{
		m_UILabel.text = Localization.Localize("RANDOM_REWARD_INFO_LABEL");

		List<Tm_quest_reward_lot_list> l_lot_list = m_QuestInfo.GetRewardLotList();

		// All rows go on one line of the grid, e.g. 3 lots give maxPerLine 3.
		m_UIGrid.maxPerLine = l_lot_list.Count;
		
		for( int i = 0; i < l_lot_list.Count; i++ ) 
		{
			List_Reward list = List_Reward.Create( l_lot_list[i], m_Atlas );
			list.transform.parent = m_UIGrid.transform;
		}

		m_UIGrid.Reposition();

		// Input is accepted only after the open: DidOpen sets Phase_Input, and DidClose clears the
		// phase and destroys the dialog.
		Dialog_DispAction dialogAction = this.gameObject.AddComponent<Dialog_DispAction>();
		dialogAction.Init( m_ScaleTarget.gameObject );
		dialogAction.DidOpen  = () => 
		{ 
			m_PhaseFunc = Phase_Input;
		};

		dialogAction.DidClose = () => 
		{
			m_PhaseFunc = null;
			Destroy( this.gameObject );
		};

		dialogAction.Open();
	}

	void OnDestroy()
	{
		m_OnDestroy();
	}

	// Update is called once per frame
	void Update ()
	{
		if( m_PhaseFunc != null ){
			m_PhaseFunc();
		}
	}

	void Phase_Input()
	{
	}

	void onClose()
	{
		Dialog_DispAction dislogAction = this.GetComponent<Dialog_DispAction>();
		if( dislogAction != null )
		{
			// The phase is cleared before closing, so further taps during the close are ignored.
			m_PhaseFunc = null;
			dislogAction.Close();
		}
	}

	void DidTapOk()
	{
		// With no phase set, the dialog is still opening or is already closing, and the tap is
		// dropped.
		if( m_PhaseFunc == null ){
			return ;
		}

		onClose();
	}
}
