/*
 * Owns the hunt timer HUD. Open instantiates the prefab, and Init points its anchor at the 2D
 * camera, creates a fresh model and initializes the view. Each frame while the model is marked
 * valid, Update advances the model and copies its seconds, milliseconds and slider value into the
 * view. When time runs out, Update clears the valid flag and passes the clear time to the
 * registered end callback. The other calls forward to the model or the view.
 */
using UnityEngine;

public class UIMHTimerCtrl : MonoBehaviour
{
    [SerializeField] private UIAnchor _Anchor;
    [SerializeField] private UIMHTimerView _View;
    private UIMHTimerModel _Model;

    System.Action<int> _DidEnd;

    #region Public Function
    public static UIMHTimerCtrl Open( Camera camera2D )
    {
        GameObject Object = Instantiate( MCSceneAssets.Load("MultiHunt/UIMH_Timer") ) as GameObject;
        UIMHTimerCtrl Ctrl = Object.GetComponent<UIMHTimerCtrl>();
        Ctrl.Init( camera2D );
        return Ctrl;
    }

    public void Dispose()
    {
        _DidEnd = null;
        if( _View != null ) _View.Dispose();
        if( _Model != null ) _Model.Dispose();
        Destroy( gameObject );
    }

    public void EntryCallBack( System.Action<int> didEnd )
    {
        _DidEnd = didEnd;
    }

    // 生成時に初期化用 public 関数で初期化.
    private void Init( Camera camera2D )
    {
        // アンカーのカメラを再設定.
        this._Anchor.uiCamera = camera2D;

        _Model = new UIMHTimerModel();
        _View.Init();
    }

    // タイマー開始.
    public void StartTimer()
    {
        _Model.StartTimer();
        // Update does nothing until this flag is set, so the timer runs only after StartTimer.
        _Model.IsValid = true;
    }

    public void ResumeTimer()
    {
        _Model.ResumeTimer();
    }

    public void StopTimer()
    {
        _Model.StopTimer();
    }

    public void ReviseTimer( int time )
    {
        _Model.ReviseTimer(time);
    }

    // タイマー表示を終了させます
    public void SetClear()
    {
        _Model.SetClear();
    }

    // ダメージを受けたときに呼ばれます
    public void SetDamage( float damageValue )
    {
        // The view takes a snapshot of the bar before the model applies the damage, so the effect
        // can animate from the old slider value to the new one.
        _View.SetCurrentValueToDamageBar();
        _Model.SetDamage( damageValue );
        _View.StartEffect_Damage( _Model.SliderValue, damageValue );
    }

    // タイマーを非表示にします
    public void HideTimer()
    {
        _View.Hide();
    }

    // タイマーを表示します
    public void DispTimer()
    {
        _View.Disp();
    }

    // ハントタイムの残り時間を返す
    public int GetRestHuntTime()
    {
        return _Model.RestTime;
    }

    #endregion Public Function

    private void Update()
    {
        if( _Model == null || _View == null ) return;

        if( _Model.IsValid == false ) return;

        _Model.Update();
        _View.UpdateTimeText( _Model.Sec, _Model.Milliseconds );
        _View.UpdateTimeProgress( _Model.SliderValue );

        // 終了.
        if( _Model.IsEndTime )
        {
            // Clearing the flag before the callback makes the end callback fire once per run.
            _Model.IsValid = false;

            if( _DidEnd != null ) _DidEnd( _Model.ClearTime );
        }
    }
}
