/*
 * Coordinates the equipment menu: an item list, the button row, and two detail panels (summary and
 * effects), only one of which is shown at a time. Init wires the owner's mixing, equip and scrap
 * actions into the buttons and registers OnSelect with the list, so each selection updates the
 * mixing button and both panels. Awake stores the instance in the static Inst so scene code can
 * reach it. onInfo switches between the two panels, and SetMenuActive shows the menu again and
 * refreshes the list after a sub-screen closes.
 */
using System;
using UnityEngine;

using ZALDENEX.Net;

public class CEquipMenuController : MCView
{
    [SerializeField]
    private CEquipMenuBtnView   _BtnView;

    [SerializeField]
    private UIEquipListController _ListCtrl;

    [SerializeField]
    private CEquipInfoView	_InfoView;
	
    [SerializeField]
	private CEquipEffectInfoView _EffectView;
    
	public static CEquipMenuController Inst{ get; private set; }
	
    public EquipInfo SelectedInfo
    { get{ return _ListCtrl.GetSelectedEquip(); } }
	
	/// <summary>
	/// True while the summary panel is the one shown. Init sets it and onInfo flips it.
	/// </summary>
	private bool selectInfo = true;
	
    public void SetMenuActive()
    {
		bool bSafe = GameMng.Inst.PlayerInfo.Equip.IsEnabledEquipMixTutorial();
        
		//メニュー起動
        SetMenuAcitve(true);
        
        //選択ボタンを再度選択不可にしておく
        _BtnView.SetEnabled(CEquipMenuBtnView.EButton.Mixing, false);
        // Mixing stays disabled until OnSelect enables it again. The tutorial flag read above
        // decides whether the badge shows.
        _BtnView.SetBatch(bSafe);
        _ListCtrl.UpdateEquipInfo(true);
    }

    public void SetMenuInactive()
    {
        SetMenuAcitve(false);
    }

    /*
		初期化。
	*/
    public void Init( Action didMixing, Action didEquip, Action didScrap )
    {
		InitInternalPSP2Cursor();

		//ボタンの表示非表示
        bool bSafe = GameMng.Inst.PlayerInfo.Equip.IsEnabledEquipMixTutorial();
		
        _BtnView.gameObject.SetActive( true );
        _BtnView.Init(bSafe);

        _BtnView._DidMixing = didMixing;
        _BtnView._DidEquip = didEquip;
        _BtnView._DidScrap = didScrap;

        selectInfo = true;
        _InfoView.gameObject.SetActive( true );
        _EffectView.gameObject.SetActive( false );
        _InfoView.Init();
        // -1 is passed where UIEquipmentWindow passes a card's unique ID.
        _ListCtrl.Init(-1, OnSelect, OnLinkUpdate_Right, null);
    }

	private void OnLinkUpdate_Right( Action<PSP2CursorBase,bool> UpdateLink ) 
	{
		_BtnView.UpdateLinkCursor( UpdateLink );
	}


    // リストで何かの装備を選択した時に呼ばれる.
    // 「装備品の合成ボタン」の活性化のために.
    private void OnSelect(EquipInfo[] items, EquipInfo focusEquip, bool isDecision)
    {
        // 選択された装備がレベルMAXならば何もしない.
        bool enabled = (items.Length > 0 && items[0].IsLevelMax == false);
        // Mixing is enabled only when the first selected item is below its maximum level: an empty
        // selection or a maxed first item disables it. Both panels, however, show focusEquip.
        _BtnView.SetEnabled( CEquipMenuBtnView.EButton.Mixing, enabled );
        _InfoView.SetInfo( focusEquip );
        _EffectView.SetInfo( focusEquip );

        if ( isDecision ) {
            _BtnView.SetFocus();
        }

    }

    private void SetMenuAcitve(bool active)
    {
        // ボタンコントロールのメニューがアクティブか否か.
		this.gameObject.SetActive(active);
		_BtnView.gameObject.SetActive(active);
    }

    private void onFavorite()
    {
        _ListCtrl.OnFavorite();
        var equips = _ListCtrl.GetSelectedEquips();
        // Unlike OnSelect, this passes the whole selection, so the summary is redrawn with the
        // last item only when the selection did not get shorter.
        _InfoView.SetInfo( equips );

        // The sound plays only when at least one item is selected.
        if( equips != null && equips.Length > 0)
            AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND3026);
    }
    
    private void onInfo()
    {
        var items = _ListCtrl.GetSelectedEquips();
        
        // Each call shows one panel, hides the other and fills the visible panel from the current
        // selection.
        if( selectInfo == true )
        {
            _InfoView.gameObject.SetActive( false );
            _EffectView.gameObject.SetActive( true );
            
            _EffectView.SetInfo( items );
                
            selectInfo = false;
        }
        else
        {
            _InfoView.gameObject.SetActive( true );
            _EffectView.gameObject.SetActive( false );
            
            _InfoView.SetInfo( items );
            selectInfo = true;
        }
    }

	private void OnDestory()
	{
		// Clears the static reference to this instance.
		Inst = null;
	}

	/// <summary>
	/// Returns true and refreshes the list only when the button view exists and its cursor layer is
	/// the current one; otherwise it returns false and does nothing.
	/// </summary>
	public bool Focus2GearList(){
		
		// クラス消えている。
		if( _BtnView == null )
			return false;
		
		// フォーカスうけていない。
		if( _BtnView.IsFocus == false )
			return false;
		
		_ListCtrl.UpdateEquipInfo(true);
		return true;
	}

    void Awake()
    {
        Inst = this;
		
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update called once per frame
    void Update()
    {
    }
}
