using UnityEngine;
/// <summary>
/// マルチ生存コントローラー
/// </summary>
public abstract class MultiCtrlBase : MonoBehaviour
{
    public enum EMultiScene
    {
        /// <summary>
        /// 開始
        /// </summary>
        ePrepare = 0,
        /// <summary>
        /// ゲーム
        /// </summary>
        eHunt = 1,
        /// <summary>
        /// 結果
        /// </summary>
        eResult = 2,
        /// <summary>
        /// なし
        /// </summary>
        eNone = 3
    };

    /// <summary>
    /// メインカメラ
    /// </summary>
    protected Camera m_MainCamera;

    /// <summary>
    /// UIカメラ
    /// </summary>
    protected UICamera m_UICamera;

    /// <summary>
    /// 現在のシーン
    /// </summary>
    protected EMultiScene m_Scene = EMultiScene.eNone;

    /// <summary>
    /// 使用画像名
    /// </summary>
    public string AtlasName { get; private set; }

    /// <summary>
    /// シーン変更通知
    /// </summary>
    private System.Action<EMultiScene> m_DidSetScene = null;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(System.Type type)
    {
        //シーンチェック

        //開始
        if (type == typeof(SceneMultiHuntPrepare))
        {
            // Each type is checked on its own; an unmatched type leaves m_Scene at its current
            // value, eNone at first.
            m_Scene = EMultiScene.ePrepare;
        }
        //狩り
        if (type == typeof(SceneMultiHunt))
        {
            m_Scene = EMultiScene.eHunt;
        }
        //リザルト
        if (type == typeof(SceneMultiHuntResult))
        {
            m_Scene = EMultiScene.eResult;
        }

        AtlasName = "AT_UIbg_Campaign";
    }

    /// <summary>
    /// 破棄用
    /// </summary>
    public void Dispose()
    {
        m_MainCamera = null;
        m_UICamera = null;

        m_DidSetScene = null;
    }

    /// <summary>
    /// 別シーンへ移動させる
    /// </summary>
    public void SetSceneWithFadeOut(EMultiScene scene, System.Action didEnd)
    {
        // Fixed 0.3 s fade; the scene switch and callback run only after it ends.
        GraphicsMng.Inst.Fade.Out(0.3f);
        // Adds a handler to the shared fade event and does not remove it, so handlers from earlier
        // calls remain attached.
        GraphicsMng.Inst.Fade.DidEnd += () =>
        {
            if (m_DidSetScene != null)
            {
                // The scene owner switches first, then the caller's callback runs.
                m_DidSetScene(scene);
            }
            if (didEnd != null)
            {
                didEnd();
            }
        };

    }

    /// <summary>
    /// カメラ設定
    /// </summary>
    public void SetCamera(Camera mainCamera, UICamera uiCamera)
    {
        m_MainCamera = mainCamera;
        m_UICamera = uiCamera;
    }

    /// <summary>
    /// シーン変更通知デリゲート設定
    /// </summary>
    public void SetDelegate(System.Action<EMultiScene> didSetScene)
    {
        m_DidSetScene = didSetScene;
    }
}
