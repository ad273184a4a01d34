/*
 * Holds the mixing, equip and scrap buttons of the equipment menu and forwards their presses to
 * callbacks set by the owner. Init compares the player level with a restriction value to decide
 * whether mixing is unlocked, then locks or unlocks the mixing button and its tutorial badge.
 * While mixing is locked, SetEnabled keeps the mixing button disabled whatever it is asked to do.
 */
using System;
using UnityEngine;

using ZALDENEX.Net;

public class CEquipMenuBtnView : MCView
{
    public enum EButton
    {
        Mixing = 0,
        Equip,
        Scrap,

        Num,
    }

    [SerializeField]
    private CEquipMenuBtnMixing _MixingBtnSwitch;

    [SerializeField]
    private UIButton _btnMixing;
    [SerializeField]
    private UIButton _btnEquip;
    [SerializeField]
    private UIButton _btnScrap;

    [NonSerialized]
    public Action _DidMixing;
    [NonSerialized]
    public Action _DidEquip;
    [NonSerialized]
    public Action _DidScrap;
    
    [SerializeField]
	private PSP2CursorBase _CursorBase;

    /// <summary>
    /// This is set only in Init and stays false before Init runs.
    /// </summary>
    private bool    m_isMixingActivate;		// 合成がアクティブかどうか

    public bool IsFocus
    {
        get
        {
			// True when this view's cursor layer is the current input layer.
			return _CursorBase.LayerID == PSP2KeyInput.CurrentLayerID;
        }
    }

    private UIButton this[ EButton key]
    {
		get
		{
	        switch( key )
	        {
	        case EButton.Mixing: return _btnMixing;
	        case EButton.Equip: return _btnEquip;
	        case EButton.Scrap: return _btnScrap;
	        }

	        // Reached for Num or any other value, because Num is a count and not a button.
	        return null;
		}
    }

    // 装備一覧向けの「装備品合成」と「装備品分解」ボタンを出現させる.
    public void Init(bool isBatchActive)
    {
		InitInternalPSP2Cursor();
		
        //レベルが一定以下の場合合成ボタンは執行不可にする
        int LockLevel = GameMng.Inst.GetRestriction(LevelDefine.HUNT_SHOT_INTERVAL);
		// Example: with a restriction of 5, a level 4 player gets a locked button captioned with 5
		// and no badge, and a level 5 player gets it unlocked.
		m_isMixingActivate = (GameMng.Inst.PlayerInfo.Level >= LockLevel);
		
        if(m_isMixingActivate == false)
        {
            _MixingBtnSwitch.Locked(LockLevel);
            this.SetBatch(false);
        }
        else
        {
            _MixingBtnSwitch.Unlocked();
            this.SetBatch(isBatchActive);
        }

        // Only the component is disabled here; the GameObject stays active.
        base.enabled = false;
    }

    public void SetEnabled(EButton key, bool _enabled)
    {
        if(key == EButton.Mixing && m_isMixingActivate == false)
        {
            this[key].SetEnable(false);
            return;
        }
        this[key].SetEnable(_enabled);
    }

    public void SetBatch( bool _enabled )
    {
        _MixingBtnSwitch.SetBatch( _enabled );
    }

    public void SetFocus()
    {
    }
	
	public void UpdateLinkCursor( Action<PSP2CursorBase,bool> UpdateLink_Right ) 
	{
	}

    /// <summary>
    /// Each handler calls the owner's callback only if one is assigned.
    /// </summary>
    private void onMixing()
    {
        if( _DidMixing != null )
            _DidMixing();
    }

    private void onEquip()
    {
        if( _DidEquip != null )
            _DidEquip();
    }

    private void onScrap()
    {
        if( _DidScrap != null )
            _DidScrap();
    }

	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// The callbacks are cleared after the base teardown, which drops the references to the
		// owner's methods.
		_DidMixing = null;
		_DidEquip = null;
		_DidScrap = null;
	}
	
    /// <summary>
    /// Awake runs before Init, so m_isMixingActivate is still false and SetEnabled forces the
    /// mixing button off whenever the component starts enabled.
    /// </summary>
    void Awake()
    {
		// 素材選択がアクティブの場合は合成ボタンを執行不可にする
		if( enabled )
		{
        	SetEnabled( EButton.Mixing, false );
		}
    }
	
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}
