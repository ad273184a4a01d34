/*
 * Drives the aiming sight overlay. Open instantiates the sight prefab, takes its controller and
 * initializes it with the 3D camera; that initialization hides both hit markers and hands the
 * camera to the sight view. Lock-on changes, sight transform lookups and treasure requests go
 * straight through to the view. Hit feedback stays here: it shows a normal or headshot marker and
 * restarts that marker's fade and scale tweens. Dispose destroys the whole instantiated object.
 */
using UnityEngine;

public class UIMHPlayerSightCtrl : UIMHPlayerBase
{
    [SerializeField] private UIMHPlayerSightView    _View;
    [SerializeField] private GameObject _ObjectHit;
    [SerializeField] private GameObject _ObjectHeadSht;
    [SerializeField] private TweenAlpha _TweenHitAlpha;
    [SerializeField] private TweenScale _TweenHitScale;
    [SerializeField] private TweenAlpha _TweenHeadShtAlpha;
    [SerializeField] private TweenScale _TweenHeadShtScale;

    #region Public Function
    /// <summary>
    /// Returns the controller found on the root of a freshly instantiated prefab; if the root lacks
    /// this component, GetComponent yields null and the Init call throws.
    /// </summary>
    public static UIMHPlayerSightCtrl Open( Camera Camera3D )
	{
        GameObject Object = Instantiate( MCSceneAssets.Load("MultiHunt/UIMH_Sight") ) as GameObject;
        UIMHPlayerSightCtrl Ctrl = Object.GetComponent<UIMHPlayerSightCtrl>();
		Ctrl.Init( Camera3D );
		return Ctrl;
	}

    public void Dispose()
    {
        Destroy( gameObject );
    }

    #endregion Public Function

    #region Private Function

    private void Init( Camera Camera3D )
    {
        // Set Init Data.
        _ObjectHit.SetActive( false );
        _ObjectHeadSht.SetActive( false );

        // Init.
        _View.Init( Camera3D );
    }

    #endregion Private Function

    #region Data Setting Function

    public void SwitchSightState( bool hit )
    {
        _View.LockOn( hit );
    }

    public Transform GetSightTransform()
    {
        return _View.gameObject.transform;
    }

    public void GetTresure( Transform viewTransForm, UIMHRewardModel.boxGrade grade, System.Action<UIMHRewardModel.boxGrade> DoneJingle )
    {
        _View.GetTresure( viewTransForm, grade, DoneJingle );
    }

    public void OnHitShoot( bool HeadShot )
    {
        if ( HeadShot )
        {
            _ObjectHeadSht.SetActive( true );

            if( _TweenHeadShtAlpha != null )
            {
                // Reset rewinds the tween, so a hit that lands while the previous marker is still
                // fading restarts the effect from its start; a missing tween is skipped and the
                // marker simply appears.
                _TweenHeadShtAlpha.Reset();
                _TweenHeadShtAlpha.enabled = true;
                _TweenHeadShtAlpha.Play( true );
            }
            if( _TweenHeadShtScale != null )
            {
                _TweenHeadShtScale.Reset();
                _TweenHeadShtScale.enabled = true;
                _TweenHeadShtScale.Play( true );
            }
        }
        else
        {
            _ObjectHit.SetActive( true );

            if( _TweenHitAlpha != null )
            {
                _TweenHitAlpha.Reset();
                _TweenHitAlpha.enabled = true;
                _TweenHitAlpha.Play( true );
            }
            if( _TweenHitScale != null )
            {
                _TweenHitScale.Reset();
                _TweenHitScale.enabled = true;
                _TweenHitScale.Play( true );
            }
        }
    }

    private void onEndTweenHit()
    {
        _ObjectHit.SetActive( false );
    }

    private void onEndTweenHeadSht()
    {
        _ObjectHeadSht.SetActive( false );
    }

    #endregion Data Setting Function
}
