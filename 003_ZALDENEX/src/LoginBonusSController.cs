/*
 * Runs the login bonus screen from SubStep. eStart instantiates the view under SceneTitle.UIBase
 * and waits in eConnect until the view's Init callback shows either the first-day card or the
 * bonus list. The card step waits for an input release, then for the fade to report ended, before
 * it shows the bonus list. In eGet the controller polls the pressed button. It either opens a web
 * view or hands over to SceneTitle.CheckAndGoNextScene, which hides the view once its fade-out
 * ends and restores this step if moving on fails.
 */
using UnityEngine;
using System;

/// <summary>
/// ログインボーナスステートの制御
/// </summary>
public class LoginBonusSController
{
    // ビヘイビアへの参照
    private SceneTitle m_sceneTitle = null;
    private TUILoginBonus m_loginBonusView = null;
    /// <summary>
    /// Kept so the view can be hidden by the fade-out callback and shown again when moving to the
    /// next scene fails.
    /// </summary>
    private GameObject m_loginBonusObj = null;

    public LoginBonusSController(SceneTitle sceneTitle)
    {
        m_sceneTitle = sceneTitle;
    }

    public void Update()
    {
        switch ((ELoginBonus)m_sceneTitle.SubStep)
        {
            case ELoginBonus.eStart:
                // Set before instantiating so the next frame does not create a second view while
                // Init's callback is pending.
                m_sceneTitle.SubStep = (int)ELoginBonus.eConnect;

                m_loginBonusObj = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Title/TUI_LoginBonus")) as GameObject;
                ParentChild.MakeParentChild(m_sceneTitle.UIBase, m_loginBonusObj);
                m_loginBonusView = m_loginBonusObj.GetComponent<TUILoginBonus>();
                m_loginBonusView.Init(() =>
                {
                    // 初回ログインボーナス
                    if (GameMng.Inst.PlayerInfo.Present.GetLoginCardTemplateID() != 0
                        && GameMng.Inst.PlayerInfo.Present.GetLoginBonusDay() == 1)
                    {
                        // The card is shown only on bonus day 1 with a nonzero template ID; for
                        // example, day 1 with ID 7 goes to eCard, while day 2 goes straight to
                        // eGet.
                        m_loginBonusView.DispCard();
                        m_sceneTitle.SubStep = (int)ELoginBonus.eCard;
                    }
                    else
                    {
                        m_loginBonusView.DispBonus();
                        m_sceneTitle.SubStep = (int)ELoginBonus.eGet;
                    }
                    GraphicsMng.Inst.Fade.In(0.3f);
                });
                break;
            case ELoginBonus.eConnect:
                break;
            case ELoginBonus.eCard:
                if (InputMng.Inst.IsUp())
                {
                    m_sceneTitle.SubStep = (int)ELoginBonus.eCardFadeOut;
                }
                break;
            case ELoginBonus.eCardFadeOut:
                // No fade is started here; this only waits until the current fade has ended before
                // switching to the bonus list.
                if (GraphicsMng.Inst.Fade.End)
                {
                    m_loginBonusView.DispBonus();
                    m_sceneTitle.SubStep = (int)ELoginBonus.eGet;
                }
                break;
           case ELoginBonus.eGet:
                switch (m_loginBonusView.PressBtn)
                {
                    case TUILoginBonus.EPressBtn.ePresent:
                        // Resets the button first so the same press is not handled again when eGet
                        // resumes after the web view closes.
                        m_loginBonusView.BtnReset();
                        m_sceneTitle.SubStep = (int)ELoginBonus.eWebView;
                        UIWebView.Open(WebViewDefine.URL.Title_Bonus, () =>
                        {
                            m_sceneTitle.SubStep = (int)ELoginBonus.eGet;
                        });
                        break;
                    case TUILoginBonus.EPressBtn.eOK:
                        // CheckAndGoNextScene sets Step to eEnd, so this controller stops being
                        // updated and the button needs no reset here.
                        m_sceneTitle.CheckAndGoNextScene(success =>
                        {
                            if (!success)
                            {
                                m_loginBonusObj.SetActive(true);
                                m_loginBonusView.BtnReset();
                                // Assigns Step directly rather than through SetStep, which would
                                // reset SubStep to 0 and create the view again in eStart.
                                m_sceneTitle.Step = SceneTitle.EStep.eLoginBonus;
                                m_sceneTitle.SubStep = (int)ELoginBonus.eGet;
                            }
                        },
                        () =>
                        {
                            m_loginBonusObj.SetActive(false);
                        });
                        break;
                }
                break;
            case ELoginBonus.eWebView:
                break;
            }
    }

    private enum ELoginBonus
    {
        eStart,
        eConnect,
        eCard,
        eCardFadeOut,
        eGet,
        eWebView
    }
}
