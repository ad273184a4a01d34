/*
 * Displays the timer: labels looked up by name in Labels, a progress slider, a damage overlay and
 * a tween that slides the panel in and out. On damage, StartEffect_Damage shows the overlay bar at
 * the old value plus a floating damage number. ProcDamage then waits half a second and shrinks the
 * bar to the new slider value over DAMAGE_EFFECT_TIME. A second hit during the effect stops the
 * running coroutine and restarts the effect from wherever the bar is. Hide and Disp move the panel
 * between two marker positions, each only when the panel is in the opposite state.
 */
using System.Collections;
using UnityEngine;

public class UIMHTimerView : MCView
{
    #region Define
    private const float DAMAGE_EFFECT_TIME = 0.25f;
    #endregion Define

    #region Editer Property
    [SerializeField] private UISlider _TimeProgSlider = null;
    #endregion Editer Property

    #region Effect Object
    // damage effect object.
    [SerializeField] private GameObject _damageBarObj;
    private UIFilledSprite _damageBar;
    private bool _isDamageEffectStart;
    private IEnumerator _damageEffectCoroutine;
    [SerializeField] private GameObject _damageDigitObj;
    private TweenPosition _damagePosTween;
    private TweenAlpha _damageAlpahaTween;
    #endregion Effect Object

    #region Hide Effect Object
    [SerializeField] private Transform m_DispPosition = null;
    [SerializeField] private Transform m_HidePosition = null;
    [SerializeField] private TweenPosition _HideTween = null;
    private bool m_PositioningHideFlag = false;
    #endregion Hide Effect Object

    public void Init()
    {
        InitInternalLabel( false );
        _damageBar = _damageBarObj.GetComponent<UIFilledSprite>();
        _damageBarObj.SetActive( false );
        _damagePosTween = _damageDigitObj.GetComponent<TweenPosition>();
        _damageAlpahaTween = _damageDigitObj.GetComponent<TweenAlpha>();
        _damageDigitObj.SetActive( false );
    }

    public void Dispose()
    {
        _TimeProgSlider = null;
    }

    public void UpdateTimeText( int timeSec, int timeMilliseconds )
    {
        Labels["Text_Time"].text = timeSec.ToString();
        // Milliseconds are zero-padded to three digits; for example, 7 shows as 007.
        Labels["Text_Time_s"].text = timeMilliseconds.ToString("000");
    }

    public void UpdateTimeProgress( float value )
    {
        _TimeProgSlider.sliderValue = value;
    }

    #region EffectSystem
    public void SetCurrentValueToDamageBar()
    {
        // While an effect is running, the bar keeps its partly shrunk value instead of jumping to
        // the slider.
        if( !_isDamageEffectStart )
        {
            _damageBar.fillAmount = _TimeProgSlider.sliderValue;
        }
    }

    public void StartEffect_Damage( float timeSliderValue, float damage )
    {
        if( !_isDamageEffectStart )
        {
            _damageBarObj.SetActive( true );
            _isDamageEffectStart = true;
        }
        else
        {
            StopCoroutine( _damageEffectCoroutine );
        }

        _damageDigitObj.SetActive( true );
        // Damage is shown negated, so a damage of 5 reads -5.
        Labels["Text_DamageTime"].text = (-damage).ToString();
        _damagePosTween.Reset();
        _damagePosTween.Play( true );
        _damageAlpahaTween.Reset();
        _damageAlpahaTween.Play( true );
        // This is the amount the bar must shrink: a bar at 0.8 and a new slider value of 0.6 give
        // 0.2.
        float subValue = _damageBar.fillAmount - timeSliderValue;
        _damageEffectCoroutine = ProcDamage( subValue );
        StartCoroutine( _damageEffectCoroutine );
    }

    private IEnumerator ProcDamage( float subValue )
    {
        yield return new WaitForSeconds( 0.5f );

        float baseValue = _damageBar.fillAmount;

        Timer timer = new Timer( DAMAGE_EFFECT_TIME );
        do
        {
            // ※ダメージゲージが前面なので逆算で計算.
            _damageBar.fillAmount = baseValue - subValue * timer.PastRate;
            yield return 0;
        } while( timer.Update() == false );

        _damageBar.fillAmount = _TimeProgSlider.sliderValue;
        _isDamageEffectStart = false;
        _damageBarObj.SetActive( false );
        _damageDigitObj.SetActive( false );
    }
    #endregion EffectSystem

    public void Hide()
    {
        // The flag turns repeated Hide calls into no-ops until Disp runs.
        if( m_PositioningHideFlag ) return;

        m_PositioningHideFlag = true;
        _HideTween.from = m_DispPosition.localPosition;
        _HideTween.to = m_HidePosition.localPosition;
        _HideTween.Reset();
        _HideTween.enabled = true;
        _HideTween.Play( true );
    }

    public void Disp()
    {
        if( !m_PositioningHideFlag ) return;

        m_PositioningHideFlag = false;
        _HideTween.from = m_HidePosition.localPosition;
        _HideTween.to = m_DispPosition.localPosition;
        _HideTween.Reset();
        _HideTween.enabled = true;
        _HideTween.Play( true );
    }
}
