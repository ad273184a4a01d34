/*
 * Fills one equipment summary panel with icon, name, flavor text, level and favorite and equipped
 * marks, and blanks all of them when there is no item. Init creates and initializes the icon
 * atlas, clears the panel and disables the component, and it must run before SetInfo gets an item,
 * because the icon is drawn through that atlas. The array overload shows the last selected item,
 * but only when the selection did not get shorter since the previous call.
 */
using UnityEngine;

public class CEquipInfoView : MonoBehaviour
{
	[SerializeField]
	private UISprite    _sprIcon;
	[SerializeField]
	private UILabel     _lblLevel;
	[SerializeField]
	private UILabel     _lblName;
	[SerializeField]
	private UILabel     _lblInfo;

	[SerializeField]
	private UISprite	_sprFavorite;
	[SerializeField]
	private UISprite	_sprEquipMain;
	[SerializeField]
	private UISprite	_sprEquipOther;

	[SerializeField]
	private UIButton	_btnFavorite;

	//============================================================
	// メンバ変数(private)
	//============================================================

	// アトラス
	private ItemIconAtlas	m_Atlas;

	// 連続読み込み。
	private int m_InfoNum;

    /*
		初期化。
	*/
	public void Init()
	{
		m_Atlas = new ItemIconAtlas();
		m_Atlas.Init();

		// The cast picks the single-item overload, since a bare null would match both the
		// EquipInfo and the EquipInfo[] overloads.
		SetInfo((EquipInfo)null);
		enabled = false;
	}

	public void SetInfo( EquipInfo equip = null )
	{
		if(_btnFavorite != null)
		{
			_btnFavorite.SetEnable(equip != null);
		}

		bool isActive = (equip == null) ? false : true;

        _lblName.enabled = isActive;
        _lblInfo.enabled = isActive;
        _lblLevel.enabled = isActive;

		_sprFavorite.enabled = isActive;
		_sprEquipMain.enabled = isActive;
		_sprEquipOther.enabled = isActive;
		_sprIcon.enabled = isActive;

		
		// After this point the item overrides some of the flags set above: the main-equipped mark
		// stays hidden, and the icon starts hidden until the atlas applies the new sprite.
		if( isActive == false )
			return;

    	//装備名
    	_lblName.text = equip.Name;
    	//装備情報
    	_lblInfo.text = equip.FlavorText;
    	//装備レベル
    	_lblLevel.text = Localization.Localize("GEARMIX_LIST_UI_000", equip.Level, equip.LevelMax );
    	
		//お気に入りか
        _sprFavorite.enabled = equip.IsFavorite;
    	
		//装備中か
        _sprEquipMain.enabled = false;
    	//他人の装備中か
        _sprEquipOther.enabled = equip.IsEquippedCard;
        
		//装備品の画像
		_sprIcon.enabled = false;
        // The icon is looked up by the item's template ID. The same call is made in
        // UIEquipmentDetail, which passes EquipDefine.ESpriteType instead.
        m_Atlas.SetSprite(_sprIcon, null, 12, equip.EquipTemplateID, CardResourceDefine.ESpriteType.eIcon);
    }

	public void SetInfo( EquipInfo[] equips )
	{
		var info = ( equips.Length > 0 ? equips[equips.Length -1 ] : null );
		if( m_InfoNum <= equips.Length ){
			SetInfo( info );
		}
		m_InfoNum = equips.Length;
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
