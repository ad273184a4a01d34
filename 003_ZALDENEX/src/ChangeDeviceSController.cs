/*
 * Drives the change-device screen of the title scene as a small state machine kept in
 * SceneTitle.SubStep. Update waits for the fade to end, then opens the view once on eStart and
 * idles while the view's callbacks pick what comes next. Returning leads to start-mode selection.
 * Inheriting either hands over to SceneTitle.CheckAndGoNextScene or first requests the login
 * bonus. Leaving through eFadeOut starts a fade-out first, and the view object is destroyed once
 * that fade has ended, just before the step switch.
 */
using UnityEngine;

/// <summary>
/// デバイス変更ステートの制御
/// </summary>
public class ChangeDeviceSController
{
    // ビヘイビアへの参照
    private SceneTitle m_sceneTitle = null;
    /// <summary>
    /// View opened by Init; non-null means the screen is already up, which keeps Init from opening
    /// a second one.
    /// </summary>
    private GameObject m_DispObject = null;

    /// <summary>
    /// Step that SetStep enters once the fade-out ends; every path that moves SubStep to eFadeOut
    /// also sets it.
    /// </summary>
    private SceneTitle.EStep m_NextStep = SceneTitle.EStep.eTitle;

    public ChangeDeviceSController(SceneTitle sceneTitle)
    {
        m_sceneTitle = sceneTitle;
    }

    public void Update()
    {
        // Checked before the fade test, so nothing runs while the login bonus request is in
        // flight; its callback moves SubStep on.
        if (m_sceneTitle.SubStep == (int)EChangeDevice.eLoginBonusGain)
        {
            return;
        }

        if (AppMng.Inst.GraphicsMng.Fade.End == false)
        {
            return;
        }

        // フェードアウト
        if (m_sceneTitle.SubStep == (int)EChangeDevice.eFadeOut)
        {
            // SetStep also resets SubStep to 0, so the next controller begins at its own first
            // state.
            DestroyDispObject();
            m_sceneTitle.SetStep(m_NextStep);
            return;
        }

        // 初期化前チェック
        if (m_sceneTitle.SubStep != (int)EChangeDevice.eStart)
        {
            return;
        }

        // Init moves SubStep to eInput, so it runs once per entry into this step.
        Init();
    }

    private void Init()
    {
        if (m_DispObject != null)
        {
            return;
        }

        var changeDeviceSDisp = TUIChangeDeciveDisp.Open(m_sceneTitle.INFO_BAR);
        changeDeviceSDisp.DidReturn += () =>
        {
            GraphicsMng.Inst.Fade.Out(0.3f);

            m_NextStep = SceneTitle.EStep.eStartmodeSelect;
            m_sceneTitle.SubStep = (int)EChangeDevice.eFadeOut;
        };
        changeDeviceSDisp.DidInhariting += () =>
        {
            // Goes straight on to the next scene unless the tutorial is finished and a login bonus
            // is pending; only then is the bonus requested first.
            if (!GameMng.Inst.PlayerInfo.IsTutorialEnd || !GameMng.Inst.PlayerInfo.IsLoginBonus)
            {
                m_sceneTitle.CheckAndGoNextScene();
            }
            else
            {
                // Parks Update on the early return above until the login bonus response arrives.
                m_sceneTitle.SubStep = (int)EChangeDevice.eLoginBonusGain;
                ZALDENEXNetManager.SharedInstance.NetAPI.Login.RequestLoginBonusGain((success) =>
                {
                    if (success)
                    {
                        // Only when the gain succeeded and GetLoginBonus reports true does the
                        // flow fade out to the login bonus step; otherwise it proceeds as if no
                        // bonus were due.
                        if (GameMng.Inst.PlayerInfo.Present.GetLoginBonus())
                        {
                            GraphicsMng.Inst.Fade.Out(0.3f);
                            m_sceneTitle.SubStep = (int)EChangeDevice.eFadeOut;
                            m_NextStep = SceneTitle.EStep.eLoginBonus;
                        }
                        else
                        {
                            m_sceneTitle.CheckAndGoNextScene();
                        }
                    }
                    else
                    {
                        m_sceneTitle.CheckAndGoNextScene();
                    }
                });
            }
        };

        GraphicsMng.Inst.Fade.In(0.3f);

        EntryDispObject(changeDeviceSDisp.gameObject);

        m_sceneTitle.SubStep = (int)EChangeDevice.eInput;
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

    /// <summary>
    /// Values are cast to and from the int SubStep; eStart must stay first because SetStep resets
    /// SubStep to 0.
    /// </summary>
    private enum EChangeDevice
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
