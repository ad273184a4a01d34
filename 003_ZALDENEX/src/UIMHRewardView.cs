/*
 * Shows the treasure box counts from a reward model on three labels and spawns a pick-up effect at
 * the slot for a given box grade. Init must receive the 2D UI camera, which it assigns to the
 * anchor before drawing the first counts. dispUpdate can be called again to redraw after the model
 * changes.
 */
using UnityEngine;

[RequireComponent( typeof( UIPanel ) )]
public class UIMHRewardView : MonoBehaviour
{
    [SerializeField] private UIAnchor _Anchor;
    [SerializeField] private UILabel _LabelBoxNumHigh;
    [SerializeField] private UILabel _LabelBoxNumMiddle;
    [SerializeField] private UILabel _LabelBoxNumLow;
    [SerializeField] private GameObject _ObjectBoxHighPosition;
    [SerializeField] private GameObject _ObjectBoxMiddlePosition;
    [SerializeField] private GameObject _ObjectBoxLowPosition;



    #region Member Variable

    UIPanel m_panel = null;

    #endregion

    #region Property

    /// <summary>
    /// Looks up the UIPanel on first use and caches it; RequireComponent guarantees that one exists
    /// on this object.
    /// </summary>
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

    public void Init( UIMHRewardModel _model, Camera camera2D )
    {
        // アンカーのカメラを再設定.
        this._Anchor.uiCamera = camera2D;

        dispUpdate( _model );
    }

    public void getBoxDirection( UIMHRewardModel.boxGrade boxGrade )
    {
        // Each grade opens the effect at its own slot transform; eMax or any other value opens
        // nothing.
        switch ( boxGrade )
        {
            case UIMHRewardModel.boxGrade.eBoxHigh:
                UIMHGetTresureInReward.Open( _ObjectBoxHighPosition.transform );
                break;
            case UIMHRewardModel.boxGrade.eBoxMiddle:
                UIMHGetTresureInReward.Open( _ObjectBoxMiddlePosition.transform );
                break;
            case UIMHRewardModel.boxGrade.eBoxLow:
                UIMHGetTresureInReward.Open( _ObjectBoxLowPosition.transform );
                break;
        }
        
    }

    public void dispUpdate( UIMHRewardModel _model )
    {
        _LabelBoxNumHigh.text   = _model._boxNumHigh.ToString();
        _LabelBoxNumMiddle.text = _model._boxNumMiddle.ToString();
        _LabelBoxNumLow.text    = _model._boxNumLow.ToString();
    }
}
