/*
 * Opens the hideout character panel for either the player or a friend, and shows the friend-break
 * or friend-request button according to that friend's state. Removing a friend runs a confirm
 * dialog, a server request and an acknowledgement dialog, then leaves via onClose. Requesting
 * hides this panel behind a CUIRequest window, which either restores the panel on close or also
 * leaves on enter.
 */
using UnityEngine;
using System;

/// <summary>
/// アジトキャラパネル
/// </summary>
public class UIAzitoChar : MCView, IDisposable
{
	private ZALDENEX.FriendInfo m_Info = null;
	private CUIRequest m_reqWnd = null;

	public static UIAzitoChar Open(bool isMine)
	{
		GameObject obj = Instantiate( MCSceneAssets.Load( "Azito/UIAzitoChar" ) ) as GameObject;

		// The prefab's Button_X child is hidden on every panel opened this way.
		Transform trs = obj.transform.FindChild("Anchor/Panel/Button_X");
		GameObject go = trs.gameObject;
		go.SetActive(false);

		UIAzitoChar cmp = obj.AddComponent<UIAzitoChar>();
		cmp.Init( isMine );
		return cmp;
	}

	public virtual void Dispose()
	{
		Destroy( gameObject );
	}

	/// <summary>
	///  初期化
	/// </summary>
	public void Init(bool isMine)
	{
		InitInternalButton();
		
		AJUIPlayer comp = transform.GetComponentInChildren<AJUIPlayer>();
		if (isMine)
		{
			comp.SetPlayerInfo();
		}
		else
		{
			comp.SetFriendInfo();
		}
		
		m_Info = GameMng.Inst.FriendMng.FindFriend(comp.Info);

		Buttons["Button_FriendBreak"].gameObject.SetActive(m_Info.isFriend);
		// The request button shows only for state eInvalid, and the break button only for existing
		// friends.
		Buttons["Button_FriendRequest"].gameObject.SetActive(m_Info.State == ZALDENEX.FriendInfo.EState.eInvalid);
	}

	/// <summary>
	/// CUIRequestへのアクセス
	/// </summary>
	public CUIRequest GetCUIRequest()
	{
		return m_reqWnd;
	}


	private void onRemove()
	{
		Dialog_SystemYesNo wnd = Dialog_SystemYesNo.Open( "SYSTEMPOP_ACCESS_FRIEND_02", true, true, false );
		wnd.DidNo += ()=>
		{
			wnd.Dispose();
		};
		wnd.DidYes += ()=>
		{
			wnd.Dispose();
			//申請を出す
			GameMng.Inst.FriendMng.RequestRemoveFriend( m_Info.PlayerId, (success)=>{

				// On failure no acknowledgement appears and the panel stays open.
				if( success == false ){
					return;
				}
				//OKダイアログ
				Dialog_SystemOk wndApply = Dialog_SystemOk.Open( "SYSTEMPOP_ACCESS_FRIEND_03",true, true, true);
				wndApply.DidOk += ()=>{
					wndApply.Dispose();
					onClose();
				};
			} );
		};
	}

	private void onRequest()
	{
		gameObject.SetActive( false );
		m_reqWnd = CUIRequest.Open( m_Info );
		m_reqWnd.DidClose += ()=>{
			m_reqWnd.Dispose();
			m_reqWnd = null;
			gameObject.SetActive( true );
		};
		m_reqWnd.DidEnter += ()=>{
			m_reqWnd.Dispose();
			m_reqWnd = null;
			onClose();
		};
	}

	public void onClose()
	{
		// Outside SceneCampaign this does nothing.
		if (GameMng.Inst.ThisScene<SceneCampaign>()!=null)
		{
			GameMng.Inst.ThisScene<SceneCampaign>().BtnReturn();
		}
	}

}
