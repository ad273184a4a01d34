/*
 * Shows the login campaign reward that SceneTitle.CheckAndGoNextScene stored. eStart instantiates
 * the view, passes it campaignLoginPresent and waits until its Init callback shows the rewards and
 * fades in. In eGet any pressed button hands over to CheckAndGoNextScene. A failed scene change
 * returns to eGet with the button cleared.
 */
using UnityEngine;
using System;

/// <summary>
/// ログインキャンペーンステートの制御
/// </summary>
public class LoginCampaignController
{
    // ビヘイビアへの参照
    private SceneTitle m_sceneTitle = null;
    private TUILoginCampaign m_loginCampaignView = null;

    public LoginCampaignController(SceneTitle sceneTitle)
    {
        m_sceneTitle = sceneTitle;
    }

    public void Update()
    {
        switch ((ELoginCampaign)m_sceneTitle.SubStep)
        {
            case ELoginCampaign.eStart:
                // Moved off eStart before the view is created, and no case handles eConnect, so
                // this branch runs once per entry.
                m_sceneTitle.SubStep = (int)ELoginCampaign.eConnect;
                var obj = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Title/TUI_LoginCampaign")) as GameObject;
                ParentChild.MakeParentChild(m_sceneTitle.UIBase, obj);
                m_loginCampaignView = obj.GetComponent<TUILoginCampaign>();
                m_loginCampaignView.Init(m_sceneTitle.campaignLoginPresent, () =>
                {
                    m_loginCampaignView.DispBonus();
                    m_sceneTitle.SubStep = (int)ELoginCampaign.eGet;
                    GraphicsMng.Inst.Fade.In(0.3f);
                });
                break;
            case ELoginCampaign.eGet:
                // Any button other than eNone counts as confirmation.
                if (m_loginCampaignView.PressBtn != TUILoginCampaign.EPressBtn.eNone)
                {
                    m_sceneTitle.CheckAndGoNextScene(success =>
                    {
                        if (!success)
                        {
                            m_loginCampaignView.BtnReset();
                            // Restores Step without SetStep so SubStep is not reset to 0, which
                            // would open a second view.
                            m_sceneTitle.Step = SceneTitle.EStep.eLoginCampaignBonus;
                            m_sceneTitle.SubStep = (int)ELoginCampaign.eGet;
                        }
                    });
                }
                break;
        }
    }

    private enum ELoginCampaign
    {
        eStart,
        eConnect,
        eGet
    }
}
