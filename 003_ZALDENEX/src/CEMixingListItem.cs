/*
 * Shows one equipment entry as a list row. Init creates an icon atlas, fills the row through
 * SetInfo and, if a cursor is attached, gives it the list index. SetInfo writes the name and level
 * labels, sets the equipped and favorite marks and asks the atlas for the icon. A null entry
 * deactivates the row instead. SetInfo needs the atlas that Init creates.
 */
using UnityEngine;
using System;

public class CEMixingListItem : MCView  {
    [SerializeField]
    private UISprite	m_EquipMark;
	[SerializeField]
	private UISprite	m_ItemSprite;
	[SerializeField]
	private UISprite	m_Favorite;
    [SerializeField]
	public PSP2CursorBase _CursorBase;
	private EquipInfo m_EquipInfo = null;
	private ItemIconAtlas m_Atlas = null;


	public void Init( EquipInfo info, int listIndex ){
		InitInternalLabel( false );

		m_Atlas = new ItemIconAtlas();
		m_Atlas.Init( (Action)null );

		SetInfo( info );
        if (_CursorBase != null)
        {
            _CursorBase.Index = listIndex;
        }
    }

    /// <summary>
    /// Calls the two-argument Init first, so the index is set before the layer.
    /// </summary>
    public void Init( EquipInfo info, int listIndex, int cursorLayerId )
    {
        Init(info, listIndex);
        if (_CursorBase != null)
        {
            _CursorBase.LayerID = cursorLayerId;
        }
    }

	public void SetInfo( EquipInfo info ){
		m_EquipInfo = info;

		// Hidden rows come back on the next non-null SetInfo, which ends by reactivating the
		// object.
		if( m_EquipInfo == null ){
			Hide();
			return;
		}

		Labels[ "Label_ItemName" ].text = m_EquipInfo.Name;
		Labels[ "Label_LV" ].text = Localization.Localize( "GEARMIX_LIST_UI_000", m_EquipInfo.Level, m_EquipInfo.LevelMax );
        m_EquipMark.enabled = m_EquipInfo.IsEquippedCard;
		if(	m_Favorite != null ){
			m_Favorite.enabled = m_EquipInfo.IsFavorite;
		}

		// 表示切り替え用に、画像を見えなくしておく
		m_ItemSprite.enabled = false;

		m_Atlas.SetSprite( m_ItemSprite, null, 12, m_EquipInfo.EquipTemplateID, CardResourceDefine.ESpriteType.eIcon );

		gameObject.SetActive(true);
	}

	private void Hide(){
		gameObject.SetActive(false);
	}

	public void UpdateLinked( CEMixingListItem up, CEMixingListItem down ){
	}
	
	public void UpdateLinked_Up( CEMixingListItem up ){
	}
	
	public void UpdateLinked_Down( CEMixingListItem down ){
	}
	
	void Start () {
	}
	
	void Update () {
	}
}
