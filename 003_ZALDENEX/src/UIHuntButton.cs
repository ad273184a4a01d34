/*
 * Drives the shoot button. Init attaches two UIButtonMessage components to this object that send
 * BtnShootMouseOver on press and BtnShootMouseOut on release to the current SceneHunt.
 * SetShootBullet greys or brightens the sprite and enables or disables the image button and both
 * messages together, so Init must run first. SetLockShoot freezes the button in its current state.
 */
using UnityEngine;

public class UIHuntButton : MonoBehaviour
{
    [SerializeField]
    private UISlicedSprite  m_UISlicedSprite_Btn;

    private SceneHunt       m_Scene;
    private bool            m_Lock = false;

	private UIButtonMessage	m_BtnMesPress;			// ボタン
	private UIButtonMessage	m_BtnMesRelease;		// ボタン (リリース)
    private UIImageButton   m_ImageBtn;             // 画像ボタン


    //---------------------------------------------------------------------------------------
    // Public

    public void Init()
    {
        // Requires the current scene to be a SceneHunt.
        m_Scene = GameMng.Inst.ThisScene<SceneHunt>();

		{
			// 押している間用
			UIButtonMessage	btnMes = UtilBtn.AttachBtnMes( gameObject, m_Scene.gameObject, "BtnShootMouseOver" );
			btnMes.trigger					= UIButtonMessage.Trigger.OnPress;
			btnMes.MinimumRepeatTime		= 0f;

			m_BtnMesPress					= btnMes;
		}
		
		{
			// リリース用
			UIButtonMessage	btnMes = UtilBtn.AttachBtnMes( gameObject, m_Scene.gameObject, "BtnShootMouseOut" );
			btnMes.trigger					= UIButtonMessage.Trigger.OnRelease;
			btnMes.MinimumRepeatTime		= 0f;

			m_BtnMesRelease					= btnMes;
		}

        m_ImageBtn = this.gameObject.GetComponent<UIImageButton>();
    }


    //発砲ボタン表示・非表示
    public void SetDispShootBtn(bool disp)
    {
        this.gameObject.SetActive(disp);
    }
    
    //発砲ボタン・ON・OFF
    public void SetShootBullet(bool on, bool gimmickGet = true )
    {
        // While locked, calls are ignored and the button keeps its state.
        if(m_Lock) { return; }

        Color c = m_UISlicedSprite_Btn.color;

        // gimmickGet false only greys the sprite; whether the button works still follows on. RGB
        // is set to 1 or 0.35, and alpha is kept.
        if ( on && gimmickGet )
        {
            c.r = 1f;
            c.g = 1f;
            c.b = 1f;
        }
        else
        {
            c.r = 0.35f;
            c.g = 0.35f;
            c.b = 0.35f;
        }

        m_UISlicedSprite_Btn.color = c;

        m_ImageBtn.enabled = on;
        
        // 押している間用
		m_BtnMesPress.enabled					= on;

		// リリース用
		m_BtnMesRelease.enabled					= on;
    }

    public void SetLockShoot( bool bLock )
    {
        m_Lock = bLock;
    }
}
