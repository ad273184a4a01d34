/*
 * Shared base for the result panels: Init stores the owning scene and its common panel for
 * subclasses, and SetAnchor points this panel's anchor at the given UI camera.
 */
using UnityEngine;

//----必要なUIが異なるので、個別クラスで定義
public class UIMHRBase : MonoBehaviour
{
    //anchor
    [SerializeField] private UIAnchor m_Anchor;
    
    protected SceneMultiHuntResult m_SceneResult;
    protected UIMHRCommon m_UIMHRCommon;
    public void Init( SceneMultiHuntResult sceneResult )
    {
        m_SceneResult = sceneResult;
        m_UIMHRCommon = m_SceneResult.UICommon;
    }
    
    //----common method----
    //directional lightなどとanchorのカメラをセット
    public void SetAnchor( Camera uiCamera )
    {
        m_Anchor.uiCamera = uiCamera;
    }
    
}
