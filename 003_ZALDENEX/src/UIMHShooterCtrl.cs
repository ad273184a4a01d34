/*
 * Controls one gun button panel. Open instantiates the prefab, then Init resets the serialized
 * model and activates the left or right view for the player's hand. Firing runs through ProcShot,
 * which spends a round, updates the ammo label and fires the shot callback. It then uses Unity's
 * Invoke by method name either to chain the rest of a stroke or, at the stroke's end, to check
 * after the cool time whether the button is still held. Reloads are blocked by the model's
 * reloading flag and by any pending Invoke, and UpdateShooter refreshes the cover, auto-reload and
 * button states from the model.
 */
using UnityEngine;

public class UIMHShooterCtrl : UIMHPlayerBase
{
    [SerializeField] private UIMHShooterView _ViewL;
    [SerializeField] private UIMHShooterView _ViewR;
    /// <summary>
    /// Ammo size and timing come from inspector values; Init refills the ammo and clears the shot
    /// counter.
    /// </summary>
    [SerializeField] private UIMHShooterModel _Model = new UIMHShooterModel();

    private UIMHShooterView  _View;
    private MHPlayerView    _PlayerView;

    #region Callback
    private System.Action    _OnShot;
    private System.Action    _DidStrokeEnd;
    private System.Action    _OnReload;
    private System.Action    _DidReload;
    #endregion

    #region Public Function
    public static UIMHShooterCtrl Open( MHPlayerView PlayerView, bool isRight )
    {
        GameObject Object = Instantiate( MCSceneAssets.Load("MultiHunt/UIMH_Shooter") ) as GameObject;
        UIMHShooterCtrl Ctrl = Object.GetComponent<UIMHShooterCtrl>();
        Ctrl.Init( PlayerView, isRight );
        return Ctrl;
    }

    public void Dispose()
    {
        _OnShot = null;
        _OnReload = null;
        _DidStrokeEnd = null;
        _DidReload = null;
        Destroy( gameObject );
    }

    // 発射ボタンを押した時の呼び出しコールバック登録.
    public void EntryCallback_Shoot( System.Action onShot, System.Action didStrokeEnd )
    {
        _OnShot = onShot;
        _DidStrokeEnd = didStrokeEnd;
    }

    // リロードボタンを押した時の呼び出しコールバック登録.
    public void EntryCallback_Reload( System.Action onReload, System.Action didReload )
    {
        _OnReload = onReload;
        _DidReload = didReload;
    }

    public void SetLockGun( bool isLock )
    {
        _Model.SetLockGun( isLock );
    }
    #endregion Public Function

    #region Private Function
    private void Init( MHPlayerView PlayerView, bool isRight )
    {
        _Model.Init();

        _PlayerView = PlayerView;
        _View = SwitchView( isRight );
        _View.Init(_Model.Ammo);
    }

    // Change UI(Left or Right).
    private UIMHShooterView SwitchView( bool isRight )
    {
        _ViewL.gameObject.SetActive( ! isRight );
        _ViewR.gameObject.SetActive( isRight );
        return isRight ? _ViewR : _ViewL;
    }

    private void OnPressShoot()
    {
        if( _Model.isValidShot )
        {
            ProcShot();
        }
    }

    private void ProcShot()
    {
        // The reloading check is repeated here because invoked calls can arrive while a reload is
        // running.
        if( _Model.IsReloading ) return;
        _Model.Shot();
        _View.UpdateWhenShot( _Model.Ammo );
        if( _OnShot != null ) _OnShot();
        // An empty magazine ends the stroke early and schedules nothing, which leaves the refill
        // to the auto-reload in UpdateShooter.
        if( _Model.isOutOfAmmo == true )
        {
            if( _DidStrokeEnd != null ) _DidStrokeEnd();
            return;
        }

        // require cool time.
        if( _Model.isNonStroke == false )
        {
            // Mid-stroke, the next round fires by itself. CoolTime here is the model's current
            // wait, which stays the per-shot interval until the last shot of a stroke switches it
            // to the stroke cool time.
            Invoke( "ProcShot", _Model.CoolTime );
        }
        else
        {
            // Stroked.
            if( _DidStrokeEnd != null ) _DidStrokeEnd();

            // cool time check.
            Invoke( "OnEndCoolTime", _Model.CoolTime );
        }
    }

    private void OnEndCoolTime()
    {
        if( _Model.IsLockGun ) return;

        // 発射ボタンが押されているかチェック.
        if( _View.CheckButtonPushState() )
        {
            ProcShot();
        }
    }

    private void OnReload()
    {
        if( _Model.IsReloading ) return;
        // A pending ProcShot or OnEndCoolTime blocks a reload, so a reload cannot cut a stroke
        // short.
        if( IsInvoking() ) return;
        if( _Model.Ammo._AmmoNum == _Model.Ammo._maxAmmo ) return;

        _Model.SetReloading( true );
        _View.StartEffect_Reload( _Model.Ammo, () =>
        {
            // After the refill, OnEndCoolTime resumes firing at once if the button is still
            // pressed and the gun is not locked.
            _Model.Reload();
            if( _DidReload != null ) _DidReload();
            _Model.SetReloading( false );   // リロード終了.
            OnEndCoolTime();
        });

        // リロードコールバック.
        if( _OnReload != null ) _OnReload();
    }

    public void UpdateShooter()
    {
        if( _Model == null || _View == null ) return;

        if( _PlayerView != null)
        {
            // The cover is shown only while both player-view flags are true.
            if(( _PlayerView.GetScrollLock() == true )&&( _PlayerView.GetCoverGunButton() == true ))
            {
                _View.SetBtnCover( true );
            }
            else
            {
                _View.SetBtnCover( false );
            }
        }

        // 弾切れ時のリロード処置.
        if( _Model.isOutOfAmmo )
        {
            if( _Model.IsReloading == false )
            {
                OnReload();
            }
        }

        if(( _Model.IsLockGun == true )|| (_Model.IsReloading == true) )
        {
            _View.SetBtnValidate( false );
            _View.SetReloadBtnValidate( false );
        }
        else
        {
            _View.SetBtnValidate( true );
            if( _Model.Ammo._AmmoNum == _Model.Ammo._maxAmmo )
            {
                _View.SetReloadBtnValidate( false );
            }
            else
            {
                _View.SetReloadBtnValidate( true );
            }
        }
    }
    
    #endregion Private Function
}
