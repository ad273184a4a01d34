/*
 * Drives one member slot of a multiplayer hunt room list. Init removes the slot's auto-layout
 * panel, parents the slot under the given object, names it and fills it through setMember, which
 * can be called again to refresh the slot. A null info shows an empty slot with the icon, chat
 * button and cursor hidden. For the local player, the chat button is shown and onChatButton
 * reports the room's player index to the didChat callback. chat() opens a speech bubble that
 * ChatClear closes after a delay, and ChatWaitNow stays true until the first wait ends.
 */
using UnityEngine;
using System.Collections;
using System;


/// <summary>
/// マルチ狩り のメンバリスト要素
/// </summary>
public class MultiHuntListMember : MonoBehaviour
{
	/// <summary> プレイヤー名表示ラベル </summary>
	[SerializeField]
	private UILabel				m_LabelPlayerName;
	/// <summary> ハンターアイコン </summary>
	[SerializeField]
	private CharaIconLoadApply	m_CILACharaIcon;

	/// <summary> 生死のBG </summary>
	[SerializeField]
	private GameObject			m_ObjIconBG;
	[SerializeField]
	private GameObject			m_ObjDeathBG;

	/// <summary> リーダーかメンバーの切り替え表示用オブジェクト </summary>
	[SerializeField]
	private GameObject	 		m_ObjTextLeader;
	[SerializeField]
	private GameObject	 		m_ObjTextMember;

	/// <summary> チャットボタン </summary>
	[SerializeField]
	private GameObject			m_ObjChatButton;

	/// <summary> チャットログ用オブジェクト </summary>
	[SerializeField]
	private GameObject			m_ObjectChat;

	/// <summary> チャットログ </summary>
	[SerializeField]
	private UILabel				m_LabelChat;

	/// <summary> 表示調整用スプライト </summary>
	[SerializeField]
	private UISprite[]			m_Sprite;

	/// <summary> 表示調整用ラベル </summary>
	[SerializeField]
	private UILabel[]			m_Label;

	/// <summary> チャットログ用Tween </summary>
	[SerializeField]
	private TweenScale			m_Tween;
	[SerializeField]
	private TweenScale			m_TweenClose;

	// 引数1:メンバーのインデックス
	private Action<int>			m_didChat;

	// インデックス
	private int					m_Index = -1;
	/// <summary>
	/// Set by chat and cleared by ChatClear once CHAT_WAIT_TIME has passed, before the bubble
	/// starts to close.
	/// </summary>
	private bool				m_ChatWaiting =	false;

	// 親オブジェクト
	private GameObject			_parent =		null;


	/// <summary>
	/// チャット表示中ならtrue
	/// </summary>
	public bool ChatWaitNow		{
		get{ return m_ChatWaiting; }
	}


	/// <summary>
	/// 初期化
	/// 仮設定
	/// </summary>
	public void Init( int Idx, GameObject parent, MultiPlayMemberInfo info, Action<int> didChat )
	{
		// 先にオートレイアウトを外す
		UIPanel l_panel = this.transform.GetComponent<UIPanel>();

		if ( l_panel != null )
		{
			Destroy( l_panel );
		}

		m_Index		= Idx;
		m_didChat	= didChat;
		_parent		= parent;

		// 親オブジェクトの場所指定
		this.gameObject.transform.parent		= _parent.transform;
		this.gameObject.transform.localScale	= new Vector3( 1.0f, 1.0f, 1.0f );
		this.gameObject.transform.localPosition	= new Vector3( 0.0f, 0.0f, 0.0f );

		// The slot starts with the chat bubble hidden and both tweens stopped; only chat() turns
		// them on.
		m_ObjectChat.SetActive( false );
		m_Tween.enabled			= false;
		m_TweenClose.enabled	= false;

		// 名前の再設定
		if ( info == null )
		{
			// Leader slots get the prefix Member0 and all others Member1, followed by a four-digit
			// index. For example, index 3 gives Member00003 for a leader and Member10003
			// otherwise, so a leader's name compares before the others'.
			this.gameObject.name = "Member1" + m_Index.ToString( "0000" );
		}
		else if ( info.LeaderFlag == true )
		{
			this.gameObject.name = "Member0" + m_Index.ToString( "0000" );
		}
		else
		{
			this.gameObject.name = "Member1" + m_Index.ToString( "0000" );
		}

		setMember( info );
		
		return;
	}



	public void setMember( MultiPlayMemberInfo info )
	{
		// NULLの場合は空室扱い
		if ( info == null )
		{
			// プレイヤー名
			m_LabelPlayerName.text = string.Empty;
			
			// 生死背景
			m_ObjIconBG.SetActive( true );
			m_ObjDeathBG.SetActive( false ) ;

			// リーダーとメンバーの表示切り替え
			m_ObjTextLeader.SetActive( false );
			m_ObjTextMember.SetActive( true );
			
			// チャットボタンは無効に
			m_ObjChatButton.SetActive( false );
			
			// 自分用のカーソルを無効に
			m_Sprite[ 4 ].gameObject.SetActive( false );
			
			// The avatar icon is hidden, so an empty slot shows only its background.
			m_CILACharaIcon.gameObject.SetActive( false );
			
			return;
		}
		
		
		// 生死のBG
		if ( info.DeathLank == true )
		{
			m_ObjIconBG.SetActive( false );
			m_ObjDeathBG.SetActive( true ) ;
		}
		else
		{
			m_ObjIconBG.SetActive( true );
			m_ObjDeathBG.SetActive( false ) ;
		}

		// プレイヤー名
		m_LabelPlayerName.SetLavelWithScaling( info.MemberName );

		// リーダーとメンバーの表示切り替え
		if ( info.LeaderFlag == true )
		{
			m_ObjTextLeader.SetActive( true );
			m_ObjTextMember.SetActive( false );
		}
		else
		{
			m_ObjTextLeader.SetActive( false );
			m_ObjTextMember.SetActive( true );
		}

		// CharaIcon
		m_CILACharaIcon.gameObject.SetActive( true );
		
		m_CILACharaIcon.enabled		= true;
		m_CILACharaIcon.MY_CHARA	= false;
		// The icon ID is mapped to an avatar number through AvatarInfo, and Reset is called only
		// after all three icon fields are set.
		m_CILACharaIcon.CHARA_NO	= AvatarInfo.GetInfoByID( info.IconID ).No;
		m_CILACharaIcon.Reset();
				
		// 自分か他人かで切り替え
		if ( info.MyselfFlag == false )
		{
			// Other players get no chat button but do show their colour cursor in m_Sprite[4].
			m_ObjChatButton.SetActive( false );

			// カーソルを有効に
			m_Sprite[ 4 ].gameObject.SetActive( true );
		}
		else
		{
			// 自分だったら 順番を自分にタイムラインごとのインデックスと被らないように変更
			m_Index = GameMng.Inst.MultiPlayInfo.RoomInfo.PlayerIndex;

			// チャットボタンを有効に
			m_ObjChatButton.SetActive( true );

			// 自分用のカーソルを無効に
			m_Sprite[ 4 ].gameObject.SetActive( false );
		}


		// The colour is picked by m_Index, which for the local player is now the room player
		// index. For example, index 2 gives icon_sightcolor_green, while an index of 4 or more
		// keeps the current sprite name.
		string[]	l_strColorTbl = { "red", "blue", "green", "yellow" };
		if ( m_Index < 4 )
		{
			m_Sprite[ 4 ].spriteName = "icon_sightcolor_" + l_strColorTbl[ m_Index ];
		}


		return;
	}



	/// <summary>
	/// メンバ情報の表示アルファを変更
	/// </summary>
	public void MultiHuntListMemberUpdate( float alpha )
	{
		// スプライト
		for ( int i = 0; i < m_Sprite.Length; ++i )
		{
			// Every adjustment sprite and label gets the same alpha, so the whole slot fades
			// together.
			m_Sprite[ i ].alpha = alpha;
		}
		
		// ラベル
		for ( int i = 0; i < m_Label.Length; ++i )
		{
			m_Label[ i ].alpha = alpha;
		}
	}



	/// <summary>
	/// 会話を表示する
	/// </summary>
	public void chat( string word )
	{
		// ウィンドウをONにしてTweenスタート
		m_ObjectChat.SetActive( true );

		// Stops a running close tween and restores full scale, so a new message reopens a bubble
		// that may be partway through closing.
		m_TweenClose.enabled									= false;
		m_TweenClose.transform.localScale						= Vector3.one;
		// The open tween restarts from its beginning on each call.
		m_Tween.Reset();
		m_Tween.Play( true );
		m_Tween.enabled											= true;

		// 内容を入力
		m_LabelChat.SetLavelWithScaling( word );

		// 最初に今の会話を消しておく
		if ( m_ObjectChat.GetActive() != false )
		{
			// Cancels the previous ChatClear, so its delayed close cannot act on the new message;
			// a fresh timer starts below.
			StopAllCoroutines();
		}

		// コルーチンタイムを回してからTweenを閉じさせる
		m_ChatWaiting = true;

		SoundMng.Inst.SE.Play( SoundDefine.SE.SND1020, false, false );
		
		StartCoroutine( ChatClear() );

		return;
	}



	/// <summary>
	/// チャットウィンドウはクローズさせる
	/// </summary>
	private IEnumerator ChatClear()
	{
		// 今のチャットを表示しておく時間
		yield return new WaitForSeconds( MultiHuntChatWindow.CHAT_WAIT_TIME );
		
		// 会話可能にしておく
		m_ChatWaiting = false;

		// 待機時間
		yield return new WaitForSeconds( MultiHuntChatWindow.CHAT_CLEAR_TIME - MultiHuntChatWindow.CHAT_WAIT_TIME );
		
		// 終了Tweenスタート
		m_Tween.enabled							= false;
		// After CHAT_CLEAR_TIME in total from chat(), the open tween is stopped and the close
		// tween plays from its start.
		m_TweenClose.Reset();
		m_TweenClose.Play( true );
		m_TweenClose.enabled					= true;
		
		yield break;
	}



	/// <summary>
	/// ログを消す
	/// </summary>
	private void OnChatClosed()
	{
		// Hides the bubble object; the next chat() call turns it back on.
		m_ObjectChat.SetActive( false );

		return;
	}



	/// <summary>
	/// チャットの選択ウィンドウを開く
	/// </summary>
	private void onChatButton()
	{
		if ( m_didChat != null )
		{
			// Reports m_Index, which after setMember is the room player index for the local
			// player.
			m_didChat( m_Index );
		}
	}



	/// <summary>
	/// OnDestry
	/// </summary>
	private void OnDestroy()
	{
		// Drops the callback, so the destroyed slot no longer holds the listener.
		m_didChat		= null;
	}
}
