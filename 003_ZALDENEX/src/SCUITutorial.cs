/*
 * Component that Open adds to a tutorial object. It checks a locally saved tutorial flag chosen by
 * its mode, then either calls DidEnd at once or opens an auto-closing event stage and calls DidEnd
 * after it closes. Both modes open the same event stage; they differ only in which flag Init reads
 * and SaveCardScrapTutorialFlag writes. DidEnd is invoked without a null check, so it must be set
 * after Open and before the component's first Update. Dispose clears the callback, moves the
 * object down and removes the component.
 */
using UnityEngine;

/// <summary>
/// Titleシーンのチュートリアル　最初のWD獲得方法
/// </summary>
public class SCUITutorial : MonoBehaviour
{
    public System.Action DidEnd = null;

    /// <summary>
    /// モード
    /// </summary>
    public enum EMode
    {
        eScrap,
        eScrapWithEquip,
    }

    // ステップ
    private enum EStep
    {
        eWait,
        eTutorial,
        eEnd,
    }

    private bool m_Init = false;

    private SCUITutorial.EMode m_Mode = SCUITutorial.EMode.eScrap;

    /// <summary>
    /// Starts at eTutorial so the first Update after Init performs the flag check.
    /// </summary>
    private SCUITutorial.EStep m_Step = EStep.eTutorial;

    //--------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------

    /// <summary>
    /// 修了チェック
    /// </summary>
    public bool IsEndTutorial { get; private set; }

    /// <summary>
    /// チュートリアル修了を保存
    /// </summary>
    public void SaveCardScrapTutorialFlag()
    {
        // Sets the mode's flag in memory; the write below is what saves it locally, so both steps
        // are needed.
        switch( m_Mode )
        {
            case SCUITutorial.EMode.eScrap:
                ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag(ZALDENEX.ETutorial.eCardScrap);
                break;

            case SCUITutorial.EMode.eScrapWithEquip:
                ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag(ZALDENEX.ETutorial.eCardScrapWithEquip);
                break;
        }

        // ローカル保存
        ZALDENEXApp.SharedInstance.LocalData.WriteToTutorialData();
    }

    /// <summary>
    /// TutrialObjectにコンポーネントを付けて開く
    /// </summary>
    public static SCUITutorial Open( GameObject tutrialObject, SCUITutorial.EMode mode )
    {
        // Update ignores frames until Init sets m_Init, so the component is idle until this call
        // returns.
        SCUITutorial result = tutrialObject.AddComponent<SCUITutorial>();
        result.Init( mode );

        return result;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Init( SCUITutorial.EMode mode )
    {
        // A second Init on the same component keeps the first mode and flag.
        if( m_Init == true )
        {
            return;
        }

        m_Mode = mode;
        this.transform.localPosition = new Vector3 (0, 0, -200);

        switch( m_Mode)
        {
            case SCUITutorial.EMode.eScrap:
                IsEndTutorial = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eCardScrap);
                break;

            case SCUITutorial.EMode.eScrapWithEquip:
                IsEndTutorial = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eCardScrapWithEquip);
                break;
        }

        m_Init = true;
    }

    public void Dispose()
    {
        DidEnd = null;
        this.transform.localPosition = new Vector3 (0, -2000, -200);
        // Destroy(this) removes only this component, not the tutorial object it was added to.
        Destroy(this);
    }

    private void Update()
    {
        if( m_Init == false )
        {
            return;
        }
        switch (m_Step)
        {
            case EStep.eWait:
                break;
            case EStep.eTutorial:

                if( IsEndTutorial == true )
                {
                    // The step is not changed on this path, so DidEnd is called again each frame
                    // until Dispose removes the component.
                    DidEnd();
				}
				else
				{
                    var _eventStage = EventStage.Inst;
                    switch( m_Mode )
                    {
                        case SCUITutorial.EMode.eScrap:
                            EventStage.Inst.Open( 41219, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
                            break;

                        case SCUITutorial.EMode.eScrapWithEquip:
                            EventStage.Inst.Open( 41219, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
                            break;
                    }
					// eEnd then polls the event stage each frame until it reports closed.
					m_Step = EStep.eEnd;
				}

                break;

            case EStep.eEnd:

                if (EventStage.Inst.IsClose() == true)
                {
                    this.DidEnd();
                    // eWait does nothing, so on this path DidEnd fires once.
                    m_Step = EStep.eWait;
				}

                break;

			default:
				break;
        }
    }
}
