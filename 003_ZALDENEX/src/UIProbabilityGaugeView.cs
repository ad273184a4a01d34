/*
 * Fever probability gauge. Init shows the gauge only when the stage info is non-null and its fever
 * is valid. LayoutGauge or LayoutGaugeDirectly then set the slider, the level sprite and the MAX
 * tag from the fever state. The component's enabled flag also serves as the visibility flag that
 * both layout methods check. When _isUpdateTimer is set, Update rewrites the fever time-limit
 * label every frame.
 */
using UnityEngine;

public class UIProbabilityGaugeView : MonoBehaviour {
	//スライダー（ゲージ）
	[SerializeField]
	private UISlider _ProgressGage;
	[SerializeField]
	private UISprite _sprGageFillLight;

	//発生率
	[SerializeField]
	private UISprite[] _sprProbabilities = new UISprite[0] {};
	[SerializeField]
	private UISprite _sprTxt_sprProbability;

	//MAX TAG
	[SerializeField]
	private GameObject _maxRoot;
	//制限時間
	[SerializeField]
	private UILabel  _lblTimeLimit;
	[SerializeField]
	private bool     _isUpdateTimer;
    

    private HuntStageInfo m_Info;


	public void Init ( HuntStageInfo info )
	{
		// Disabling the component also stops Update. m_Info is replaced only when the gauge is
		// shown.
		enabled = (info != null && info.Fever.isValid);
		gameObject.SetActive(enabled);
		if ( enabled == false )
			return;

		this.m_Info = info;
	}

    public void LayoutGauge() {
        if ( enabled == false )
		return;

		bool isFill = m_Info.Fever.isFill;
		UpdateProgress( m_Info.Fever.GetProgress (), isFill );
		DisplayLevel( m_Info.Fever.Level, isFill, false );
		this._maxRoot.SetActive( isFill );
	}

    public void LayoutGaugeDirectly(int gauge_temp, bool withScaleEffect)
    {
        if (enabled == false)
            return;

        bool isFill = false;
        int fever_level = 0;
        // The level and the fill state come back through the ref parameters, computed from the raw
        // gauge value.
        float progress = m_Info.Fever.GetProgressDirectlyWithLevel(gauge_temp, ref fever_level, ref isFill);
        UpdateProgress(progress, isFill);
        DisplayLevel(fever_level, isFill, withScaleEffect);
        this._maxRoot.SetActive(isFill);
    }
    
    //ゲージ部分を更新
    private void UpdateProgress ( float progress, bool forceFill = false ) {
		this._ProgressGage.sliderValue = progress;

		// The fill light shows at a progress of 1.0 or more, or when forced. For example, 0.8 with
		// forceFill false hides it.
		this._sprGageFillLight.enabled = (1.0f <= progress) || forceFill;
    }

    //ゲージ光の長さのみを変更
    public void UpdateProgressOnlyBar(float progress)
    {
        this._ProgressGage.sliderValue = progress;
        // This public method skips the enabled check and always shows the light.
        this._sprGageFillLight.fillAmount = progress;
        this._sprGageFillLight.enabled = true;
    }

    //確率画像を表示
    private void DisplayLevel ( int level, bool hide, bool withScaleEffect ) {
		for ( int i = 0; i < this._sprProbabilities.Length; ++ i ) {
            // Only the sprite at index level is shown. For example, level 2 with four sprites
            // shows index 2. A level outside the array shows none, and hide hides all of them.
            this._sprProbabilities [i].enabled = !hide && (level == i);

			if( this._sprProbabilities[i].enabled && withScaleEffect == true ) {
                
				// Every TweenScale on the sprite's object is enabled, to play the scale effect.
				TweenScale[] tweens = this._sprProbabilities[i].gameObject.GetComponents<TweenScale>();
				for( int j=0; j<tweens.Length; j++ ) {
					tweens[j].enabled = true;
				}
			}
		}

		this._sprTxt_sprProbability.enabled = !hide;
    }


    void Start()
    {
    }

    void Update()
    {
		if (m_Info == null) {
			return;
		}

		// The timer reads Fever.TimeLimit, so it assumes the fever has a time limit whenever this
		// flag is on.
		if (this._isUpdateTimer) {
			this._lblTimeLimit.text = Localization.Localize( "HUINT_SELECT_FEVER_TIME_LIMIT",
				m_Info.Fever.TimeLimit.RestHour,
				m_Info.Fever.TimeLimit.RestMin,
				m_Info.Fever.TimeLimit.RestSec );
		}
    }

}
