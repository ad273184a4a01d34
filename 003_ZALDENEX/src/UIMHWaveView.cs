/*
 * Shows the current and maximum wave numbers and a remaining-progress gauge on an NGUI panel,
 * turning on a flash icon when the gauge is low but not empty. It slides between shown and hidden
 * anchor positions with a single reusable tween, and a flag makes repeated Hide or Disp calls
 * return without restarting the tween.
 */
using UnityEngine;

/// <summary>
/// WAVEビュー
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIMHWaveView : MonoBehaviour
{
    /// <summary>
    /// アイコン点滅さしかかるゲージ量
    /// </summary>
    private const float RATE_ICON_FLASH = 0.15f;

    [SerializeField]
    private UIAnchor _Anchor;

    [SerializeField]
    private UILabel _WAVENum;

    [SerializeField]
    private UILabel _maxWAVE;
    [SerializeField]
    private GameObject _ObjIconFlash = null;//討伐進行スライダー用アイコン

    [SerializeField]
    private Transform m_DispPosition;
    [SerializeField]
    private Transform m_HidePosition;
    [SerializeField]
    private TweenPosition _HideTween; //TweenPositionのfrom,toは位置座標をセットしてやる
    /// <summary>
    /// True from the moment Hide starts until Disp runs.
    /// </summary>
    private bool m_PositioningHideFlag = false;
    [SerializeField]
    private UISlider m_SliderProgress;

    private UIPanel m_panel = null; //パネル

    /// <summary>
    /// パネル情報取得用プロパティ
    /// </summary>
    private UIPanel panel
    {
        get
        {
            // パネル参照を取得
            if (m_panel == null)
            {
                // The panel reference is fetched on first access and then cached.
                m_panel = GetComponent<UIPanel>();
            }

            return m_panel;
        }
    }
    /// <summary>
    /// 開始時の表示をもろもろセット
    /// </summary>
    public void Init( UIMHWaveModel _model ,Camera camera2D)
    {
      _Anchor.uiCamera = camera2D;
      _ObjIconFlash.SetActive(false);
      dispUpdate(_model);
      // The gauge starts full at 1.0, because the model reports the remaining share.
      ProgressClear();
    }

    public void dispUpdate(UIMHWaveModel _model)
    {
      //WAVE表示
      _maxWAVE.text = _model._maxWave.ToString();
      _WAVENum.text = _model._waveNum.ToString();
    }

    /// <summary>
    /// ゲージクリア
    /// </summary>
    public void ProgressClear()
    {
      m_SliderProgress.sliderValue = 1.0f;
      _ObjIconFlash.SetActive(false);
    }

    /// <summary>
    /// Rate値で残りゲージ量を変動させる
    /// </summary>
    /// <param name="rate">0.0〜1.0</param>
    public void ProgressUpdate( float rate )
    {
      m_SliderProgress.sliderValue = rate;
      // Example: 0.1 and 0.15 turn the icon on, while 0.0 (an empty gauge) and 0.2 turn it off.
      if( rate <= RATE_ICON_FLASH && rate != 0.0f ) {
        _ObjIconFlash.SetActive( true );
      }else{
        _ObjIconFlash.SetActive( false );
      }
    }


    /// <summary>
    /// 表示切り替え
    /// </summary>
    public void Hide()
    {
        // Returns early if the view is already hidden or hiding.
        if (m_PositioningHideFlag == true)
        {
            return;
        }
        m_PositioningHideFlag = true;

        // From and to are rewritten on every call, so the one tween serves both directions, and
        // Reset restarts it from the new from value.
        _HideTween.from = m_DispPosition.localPosition;
        _HideTween.to = m_HidePosition.localPosition;
        _HideTween.Reset();
        _HideTween.enabled = true;
        _HideTween.Play(true);
    }

    /// <summary>
    /// 表示切り替え
    /// </summary>
    public void Disp()
    {
        // Returns early unless the view is currently hidden.
        if (m_PositioningHideFlag == false)
        {
            return;
        }
        m_PositioningHideFlag = false;

        _HideTween.from = m_HidePosition.localPosition;
        _HideTween.to = m_DispPosition.localPosition;
        _HideTween.Reset();
        _HideTween.enabled = true;
        _HideTween.Play(true);
    }
}
