/*
 * Renders one gun panel: ammo labels, shoot and reload buttons that turn grey when disabled, an
 * input cover and a timed reload overlay. The controller calls these methods. StartEffect_Reload
 * runs a 2-second coroutine that counts the ammo label and the progress fill up, then hides the
 * overlay and calls the completion callback, which is where the controller refills the model.
 * CheckButtonPushState reads the press state from the shoot button's scale and its scale tween,
 * not from input events.
 */
using System;
using UnityEngine;
using System.Collections;

[RequireComponent( typeof( UIPanel ) )]
public class UIMHShooterView : MonoBehaviour
{
    #region UIData
    [SerializeField] private AmmoView _Ammo;
    [SerializeField] private UIButtonMessage _btnMsgReload;
    [SerializeField] private UIButtonMessage _btnMsgShooterPress;   // Prefabの変わりに、「利き手＝発射ボタン操作手」の内部実装を切り替え。
    [SerializeField] private UnityEngine.GameObject _ObjectBtnCover;
    [SerializeField] private UISlicedSprite _spriteShooter;
    [SerializeField] private UISprite       _spriteReload;

    #region Reload
    [SerializeField] private UnityEngine.GameObject _ShooterObject;
    [SerializeField] private UnityEngine.GameObject _ReloadObject;
    [SerializeField] private UISprite _ProgressValue;
    #endregion Reload

    [Serializable]
    struct AmmoView
    {
        #region MaxAmmo
        [SerializeField] public UILabel _restAMMO;
        [SerializeField] public UILabel _maxAMMO;
        #endregion MaxAmmo
    }
    #endregion UIData

    #region Member
    TweenScale _btnShooterTweenScale;

    #region Member Variable

    UIPanel     m_panel = null;

    #endregion

    #endregion Member

    #region Property

    private UIPanel panel
    {
        get
        {
            if ( m_panel == null )
            {
                m_panel = GetComponent<UIPanel>();
            }
            return m_panel;
        }
    }

    #endregion

    #region Init
    /// <summary>
    /// AmmoData is a struct, so this method and the others receive a copy and read the values as
    /// they were at the call.
    /// </summary>
    public void Init(UIMHShooterModel.AmmoData ammoData)
	{
        _Ammo._maxAMMO.text = ammoData._maxAmmo.ToString();
        _Ammo._restAMMO.text = ammoData._AmmoNum.ToString();

        _ObjectBtnCover.SetActive(false);
        _ReloadObject.SetActive( false );
    }
    #endregion Init

    #region Public Function
    #region Call by Controller
    // 発射ボタンが押されているかチェック.
    public bool CheckButtonPushState()
    {
        if( _btnShooterTweenScale == null )
        {
            // The tween is looked up once and cached; a button without one reports not pressed.
            _btnShooterTweenScale = _btnMsgShooterPress.gameObject.GetComponent<TweenScale>();
        }
        if( _btnShooterTweenScale == null ) return false;

        // ボタンにかかっているTweenScaleが「押下」状態だったらtrue.
        if( _btnMsgShooterPress.transform.localScale.y == AppMng.ButtonControl.button_pressed_scale.y )
        {
            return true;
        }
        else if( _btnShooterTweenScale.to.y == AppMng.ButtonControl.button_pressed_scale.y )
        {
            return true;
        }

        return false;
    }

    public void SetBtnValidate( bool enable )
    {
        _btnMsgShooterPress.enabled = enable;

        // ボタンの色の変更（無効の時は暗くする）.
        _spriteShooter.color = enable ? Color.white : Color.grey;
    }

    // リロードボタンの有効化.
    public void SetReloadBtnValidate( bool enable )
    {
        _btnMsgReload.enabled = enable;

        // ボタンの色の変更（無効の時は暗くする）.
        _spriteReload.color = enable ? Color.white : Color.grey;
    }

    public void SetBtnCover( bool flag )
    {
        _ObjectBtnCover.SetActive( flag );
    }
    #endregion Call by Controller

    #region UpdateView
    public void UpdateWhenShot( UIMHShooterModel.AmmoData ammoData )
    {
        _Ammo._restAMMO.text    = ammoData._AmmoNum.ToString();
    }

    public void StartEffect_Reload( UIMHShooterModel.AmmoData ammoData, System.Action didEnd )
    {
        _ReloadObject.SetActive( true );
        // The fill starts empty so the bar does not briefly show the value left by a previous
        // reload.
        _ProgressValue.fillAmount = 0;
        StartCoroutine( ProcReload( ammoData, 2.0f, didEnd ) );
    }
    #endregion UpdateView

    #endregion Public Function


    #region Effect
    private IEnumerator ProcReload(UIMHShooterModel.AmmoData ammoData, float duration, Action didEnd)
    {
        Timer timer = new Timer(duration);
        do
        {
            // The label climbs with elapsed time: at a PastRate of 0.5 and a maximum of 30 it
            // shows 15, with the int cast truncating any fraction.
            _Ammo._restAMMO.text = ((int)(timer.PastRate * ammoData._maxAmmo)).ToString();
            _ProgressValue.fillAmount = timer.PastRate;
            yield return 0;
        } while (timer.Update() == false);

        // Setting the exact maximum after the loop replaces any truncated value from the last
        // frame.
        _Ammo._restAMMO.text = ammoData._maxAmmo.ToString();
        _ReloadObject.SetActive( false );
        if( didEnd != null )
        {
            didEnd();
        }
    }
    #endregion Effect
}
