/*
 * Switches the mixing button between a locked state and a usable state, and shows or hides a
 * separate tutorial badge. In the locked state an unlock-level caption and overlay widgets are
 * shown and the button is disabled.
 */
using UnityEngine;

// 素材選択合成ボタンスイッチ用クラス.
[RequireComponent( typeof( UIButton ) )]
public class CEquipMenuBtnMixing : MonoBehaviour
{
    [SerializeField]
    private UILabel _LockedText;
    [SerializeField]
    private UIWidget[] _LockedWidgets;
    [SerializeField]
    private GameObject _TutorialBatch;

    [SerializeField]
    private UIButton m_Button;

    void Awake()
    {
        // This replaces any serialized reference with the UIButton on this object, which
        // RequireComponent guarantees is present.
        m_Button = GetComponent<UIButton>();
    }

    // 合成ボタンをロックする.
    public void Locked( int unLockLevel )
    {
        SetText( true, unLockLevel );
        SetSprite( true );
        m_Button.SetEnable( false );
    }
    // ロックを解除する.
    public void Unlocked()
    {
        SetText( false );
        SetSprite( false );
        m_Button.SetEnable( true );
    }
    // チュートリアルを表示するかどうかを設定する.
    public void SetBatch( bool display )
    {
        _TutorialBatch.SetActive( display );
    }
    // 背景画像を操作する.
    private void SetSprite( bool display )
    {
        foreach( var v in _LockedWidgets )
        {
            v.enabled = display;
        }
    }

    // 文字列を操作する.
    private void SetText( bool display, int unLockLevel = 0 )
    {
        // The caption text is rebuilt even when it is being hidden. Unlocked passes the default
        // level 0.
        _LockedText.text = Localization.Localize( "GEAR_TEXT_UNLOCK_LV", unLockLevel );
        _LockedText.enabled = display;
    }

	void Start()
	{
	}
	
	void Update ()
	{
	}
}
