/*
 * Runs the start-mode selection screen of the title scene. Nothing happens until the fade ends;
 * eFadeOut then destroys the view and switches to the chosen step, and eStart opens the view. Init
 * is a coroutine: it wires the new-game and device-change callbacks and moves SubStep to eInput.
 * It then waits on a second coroutine whose callback fades in and records the view for later
 * destruction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 開始モード選択ステートの制御
/// </summary>
public class StartmodeSelectController
{
    // ビヘイビアへの参照
    private SceneTitle m_sceneTitle = null;
    private GameObject m_DispObject = null;

    private SceneTitle.EStep m_NextStep = SceneTitle.EStep.eTitle;

    public StartmodeSelectController(SceneTitle sceneTitle)
    {
        m_sceneTitle = sceneTitle;
    }

    public void Update()
    {
        if (m_sceneTitle.SubStep == (int)EStartmodeSelect.eLoginBonusGain)
        {
            return;
        }

        if (AppMng.Inst.GraphicsMng.Fade.End == false)
        {
            return;
        }

        // フェードアウト
        if (m_sceneTitle.SubStep == (int)EStartmodeSelect.eFadeOut)
        {
            DestroyDispObject();
            m_sceneTitle.SetStep(m_NextStep);
            return;
        }

        // 初期化前チェック
        if (m_sceneTitle.SubStep != (int)EStartmodeSelect.eStart)
        {
            return;
        }

        // StartCoroutine runs Init up to its first yield at once, and Init sets eInput before
        // yielding, so this starts once per entry.
        m_sceneTitle.StartCoroutine(Init());
    }

    private IEnumerator Init()
    {
        // m_DispObject is set only in the callback below, so it stays null while Init waits.
        if (m_DispObject != null)
        {
            yield break;
        }

        var startmodeSelectDisp = TUIStartmodeSelectDisp.Open(m_sceneTitle.INFO_BAR);
        startmodeSelectDisp.DidNewGame += () =>
        {
            GraphicsMng.Inst.Fade.Out(0.3f);

            // Update reads m_NextStep only after the fade-out started here has ended.
            m_NextStep = SceneTitle.EStep.eNewRegister;
            m_sceneTitle.SubStep = (int)EStartmodeSelect.eFadeOut;
        };
        startmodeSelectDisp.DidConvStart += () =>
        {
            GraphicsMng.Inst.Fade.Out(0.3f);

            m_NextStep = SceneTitle.EStep.eChangeDevice;
            m_sceneTitle.SubStep = (int)EStartmodeSelect.eFadeOut;
        };
        m_sceneTitle.SubStep = (int)EStartmodeSelect.eInput;

        //トロコン押すとタッチできなくなるのでここでブロックを魔法の言葉で積む
        yield return m_sceneTitle.StartCoroutine( ZALDENEXApp.PSP2MemBlockAlloc( () =>
        {
            // Fade-in and registering the view for later destruction happen only when this
            // callback runs.
            GraphicsMng.Inst.Fade.In(0.3f);

            EntryDispObject(startmodeSelectDisp.gameObject);
        }));
    }

    private void DestroyDispObject()
    {
        if (m_DispObject != null)
        {
            GameObject.Destroy(m_DispObject);
        }
        m_DispObject = null;
    }

    private void EntryDispObject( GameObject obj )
    {
        m_DispObject = obj;
    }

    private enum EStartmodeSelect
    {
        eStart,
        eInput,
        eConnect,
        eError,
        eOK,
        eLoginBonusGain,
        eFadeOut
    }
}
