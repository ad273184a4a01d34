/*
 * Drives the campaign top screen by showing or hiding its parts for each campaign state. Open
 * instantiates the prefab under a parent and calls Init. Init finds the child objects by path,
 * loads the character texture and creates the message helper. SetMode only works after Init. Each
 * mode sets whether the writings and the character are shown, and either opens a CUITopMes message
 * or closes it. Each mode turns on at most one of the status objects. The didEnd callback is
 * passed on only in eTeamNotice and eConguratulations; the other modes ignore it.
 */
using System;
using UnityEngine;

public class CUITop : CUIBase 
{
    /// <summary>
    /// Each value has its own case in SetMode.
    /// </summary>
    public enum EMode
    {
        eJoin,
        eEventTalk,
        eNotYet,
        eMatching,
        eTeamNotice,
        eConguratulations,
        eEnd,
        eClose

    }

    /// <summary>
    /// All of these are null until Init fills them from child paths.
    /// </summary>
    private UITexture m_CharaTex = null;
    private CUITopWritings m_Writings = null;
    private GameObject m_WaitObj = null;
    private GameObject m_End = null;
    private GameObject m_Close = null;
    private GameObject m_Campaign_Shukeityu = null;
    private GameObject m_Team_Make = null;

    private CUITopMes m_Mes = null;

    // 生成
    public static CUITop Open(GameObject parent)
    {
        GameObject new_obj = Instantiate(MCSceneAssets.Load("Campaign/New/UI/Campaign_Top")) as GameObject;
        ParentChild.MakeParentChild(parent, new_obj);
        // The prefab must already carry a CUITop, because GetComponent is used rather than
        // AddComponent.
        CUITop script = new_obj.GetComponent<CUITop>();
        script.Init();

        return script;
    }

    // 完了を返すモード

    public void SetMode(EMode mode, Action didEnd)
    {
        // m_End is deactivated in every mode.
        switch (mode)
        {
            case EMode.eJoin:
            {
                m_Writings.Valid();
                SetCharaEnable(true);
                m_Mes.Open(CUITopMes.EMes.eRegister);
                m_WaitObj.SetActive(false);
                m_End.SetActive(false);
                m_Close.SetActive(false);
                m_Campaign_Shukeityu.SetActive(false);
                m_Team_Make.SetActive(false);
            }
            break;
            case EMode.eEventTalk:
            {// 事件イベント トーク
                // Hides the writings and the character and closes the message, so the event talk
                // has the screen to itself.
                m_Writings.Invalid();
                SetCharaEnable(false);
                m_Mes.Close();
                m_WaitObj.SetActive(false);
                m_End.SetActive(false);
                m_Close.SetActive(false);
                m_Campaign_Shukeityu.SetActive(false);
                m_Team_Make.SetActive(false);
            }
            break;
            case EMode.eNotYet:
            {
                m_Writings.Valid();
                SetCharaEnable(true);
                // Logs the current key cursor for debugging only.
                if (PSP2KeyInput.CurrentCursor != null)
                {
                    Debug.Log("  " + PSP2KeyInput.CurrentCursor.LayerID + ", " + PSP2KeyInput.CurrentCursor.Index);
                }
                m_Mes.Open(CUITopMes.EMes.eTeamMaching_PreRegister);
                // The only mode that shows the "waiting for campaign start" object.
                m_WaitObj.SetActive(true);
                m_End.SetActive(false);
                m_Close.SetActive(false);
                m_Campaign_Shukeityu.SetActive(false);
                m_Team_Make.SetActive(false);
            }
            break;
            case EMode.eMatching:
            {
                m_Writings.Valid();
                SetCharaEnable(true);
                m_Mes.Open(CUITopMes.EMes.eTeamMaching_Open);
                m_WaitObj.SetActive(false);
                m_End.SetActive(false);
                m_Close.SetActive(false);
                m_Campaign_Shukeityu.SetActive(false);
                // The only mode that shows Team_Make.
                m_Team_Make.SetActive(true);
            }
            break;
            case EMode.eTeamNotice:
            {
                m_Writings.Valid();
                SetCharaEnable(true);
                m_Mes.Close();
                m_WaitObj.SetActive(false);
                // CUIJoined receives didEnd and reports completion itself; the top message is
                // closed first.
                CUIJoined.Open(didEnd);
                m_End.SetActive(false);
                m_Close.SetActive(false);
                m_Campaign_Shukeityu.SetActive(false);
                m_Team_Make.SetActive(false);
            }
            break;
            case EMode.eConguratulations:
            {
                m_Writings.Invalid();
                SetCharaEnable(false);
                m_Mes.Close();
                m_WaitObj.SetActive(false);
                m_End.SetActive(false);
                m_Close.SetActive(false);
                m_Campaign_Shukeityu.SetActive(false);
                m_Team_Make.SetActive(false);
                // Opened after every top-screen part has been hidden.
                CUICampaignEnd.Open(didEnd);
            }
            break;
            case EMode.eEnd:
            {
                m_Writings.Valid();
                SetCharaEnable(true);
                // eEnd and eClose show the same message and differ only in which status object is
                // active: Campaign_Shukeityu or Close.
                m_Mes.Open(CUITopMes.EMes.eCampaignClose);
                m_WaitObj.SetActive(false);
                m_End.SetActive(false);
                m_Close.SetActive(false);
                m_Campaign_Shukeityu.SetActive(true);
                m_Team_Make.SetActive(false);
            }
            break;
            case EMode.eClose:
            {
                m_Writings.Valid();
                SetCharaEnable(true);
                m_Mes.Open(CUITopMes.EMes.eCampaignClose);
                m_WaitObj.SetActive(false);
                m_End.SetActive(false);
                m_Close.SetActive(true);
                m_Campaign_Shukeityu.SetActive(false);
                m_Team_Make.SetActive(false);
            }
            break;
        }
    }
    private void Init()
    {
        // Each FindChild path must exist in the prefab, or .gameObject throws a
        // NullReferenceException.
        CharaLoadApply apply = transform.FindChild("Chara_Dummy/chara").gameObject.AddComponent<CharaLoadApply>();
        apply.MY_CHARA = false;
        apply.CHARA_NO = 31;
        m_CharaTex = apply.GetTex();
        m_CharaTex.enabled = true;

        m_Writings = transform.FindChild("Writings").gameObject.GetComponent<CUITopWritings>();
        m_Writings.Init();

        m_WaitObj = transform.FindChild("Wait_Campaign_Start").gameObject;
        m_End = transform.FindChild("End").gameObject;
        m_Close = transform.FindChild("Close").gameObject;
        m_Campaign_Shukeityu = transform.FindChild("Campaign_Shukeityu").gameObject;
        m_Team_Make = transform.FindChild("Team_Make").gameObject;

        // CUITopMes is a plain class, not a component, so it is created with new.
        m_Mes = new CUITopMes();
        m_Mes.Init();
    }

    private void SetCharaEnable(bool enable)
    {
        // Toggles the whole texture object, not just the texture component.
        m_CharaTex.gameObject.SetActive(enable);
    }
}
