/*
 * Shows a team-leader card built from a FriendInfo, with name, avatar and a fixed-message picker.
 * Joining asks for confirmation, sends a friend request with the chosen message, and fires
 * DidEnter after a success dialog. CUIRequestClose fires DidClose. Neither path destroys the view;
 * Dispose does that and clears both callbacks.
 */
using UnityEngine;
using System;

public class CUIRequest : MCView, IDisposable
{
    public 	Action DidClose;
    public	Action DidEnter;
	
	// ========================================================================
	/// <summary>
	/// 表示用の情報
	/// </summary>
	private ZALDENEX.FriendInfo	m_Info;
	private FixedMessageApply m_Msg;

	public static CUIRequest Open(ZALDENEX.FriendInfo info)
	{
		GameObject go = Instantiate(MCSceneAssets.Load(PrefabRoot.Campaign + "UITeamRequest")) as GameObject;
		GameObject enter = go.transform.FindChild("Anchor/Campaign_Mail/Button_X").gameObject;
		// The prefab's Button_X is hidden before Init runs.
		enter.SetActive(false);
		CUIRequest prefab = go.GetComponent<CUIRequest>();
		prefab.Init(info);
		return prefab;
	}
    public void Dispose()
    {
		DidClose = null;
		DidEnter = null;
        Destroy(gameObject);
    }
	
	void Init(ZALDENEX.FriendInfo info)
	{
		InitInternalLabel(false);
		m_Info = info;
		// チームリーダー
		Labels["Label_Name"].text = m_Info.PlayerName;
		CharaIconLoadApply setChara = GetComponentInChildren<CharaIconLoadApply>();
	    // Maps the leader's icon id to an avatar whose number drives the character icon.
	    AvatarInfo avatarInfo = AvatarInfo.GetInfoByID(m_Info.IconId);
	    setChara.CHARA_NO = avatarInfo.No;
		// 定型文の初期化
		m_Msg = GetComponentInChildren<FixedMessageApply>();
		m_Msg.Init();
	}
	
	public void CUIRequestClose()
	{
		onClose();
	}
	
	/// <summary>
	/// 参加希望
	/// </summary>
	void onEnter()
	{
		Dialog_SystemYesNo snedComf = Dialog_SystemYesNo.Open("SYSTEMPOP_ACCESS_FRIEND_10", true, true, false);
		snedComf.DidNo += () => {
			snedComf.Dispose();
		};
		snedComf.DidYes += () => {
			snedComf.Dispose();
			GameMng.Inst.FriendMng.RequestSendFriendRequest(m_Info.PlayerId, m_Msg.text, (success) => {
				// On failure nothing more is shown and DidEnter is not fired.
				if(!success)
					return;
				Dialog_SystemOk wndSend = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_FRIEND_15", true, true, true);
				wndSend.DidOk += () => {
					wndSend.Dispose();
					onEnd();
				};
			});
		};
	}
	void onEnd()
	{
		if(DidEnter != null)
			DidEnter();
	}
	
	void onClose()
	{
		if(DidClose != null)
			DidClose();
	}
}
