/*
 * Builds the dialogs for receiving and sending presents, the panels for their list items, the
 * player profile views and a base class for trade dialogs. Each static Open instantiates a prefab,
 * gets or adds the component and calls Init. Init fills the Labels, Sprites and Buttons lookups
 * before anything indexes them. The item atlas runs its completion callback once it is ready, and
 * that callback builds the attachment list. The send dialog rebuilds its whole list from the send
 * attachment manager whenever an attachment changes, and re-evaluates its buttons every frame. The
 * profile views fill their labels from one player's info, and the F variant and the trade base
 * hand their return through assignable callbacks.
 */
using System.Linq;
using UnityEngine;
using ZALDENEX;
using ZALDENEX.Net;

/// <summary>
/// プレゼント受け取りダイアログ
/// </summary>
public class UIAcPresentWndR : IUIAcPresentWnd
{
	/// <summary>
	/// Grid that holds the message block; its cellHeight is set to the measured message height in
	/// Init.
	/// </summary>
	[SerializeField]
	UIGrid		m_MsgGrid;
	/// <summary>
	/// Its size and center are recomputed in Init from the measured message and receive-limit text.
	/// </summary>
	[SerializeField]
	BoxCollider	m_MsgCollider;
	public GameObject HuntBonusAnchor;		// ハントボーナス用アンカー・外部からの参照用

	/// <summary>
	/// Stays null until Init runs, and Update skips its work while it is null.
	/// </summary>
	private PresentInfo m_Info;

	public static UIAcPresentWndR Open( PresentInfo info )
	{
		// The prefab must carry a UIAcPresentWndR component, because the result of GetComponent is
		// used without a check.
		GameObject go = Instantiate( MCSceneAssets.Load( AccessDefine.PrefabRoot + "Present/UIPresentWndR" ) ) as GameObject;
		UIAcPresentWndR ret = go.GetComponent<UIAcPresentWndR>();
		ret.Init( info );
		return ret;
	}
	
	void Init( PresentInfo info )
	{
		InitInternalLabel();	
		InitInternalSprite();	
		InitInternalDrags();
		InitInternalPSP2Cursor();
		// This cursor push is matched by the pop in OnDestroy.
		PSP2KeyInput.PushCurrentCursor();
		gameObject.AddComponent<ListPanelClearner>();

		m_Info = info;
		Labels["Label_Name"].text = m_Info.PlayerName;
		Labels["Label_Subject"].text = m_Info.presentTitle;
		Labels["Label_Message"].text = m_Info.presentMessage;
		// Markup encoding is turned on only for presents that did not come from a player.
		Labels["Label_Message"].supportEncoding = (!m_Info.IsFromPlayer());

		// プレゼントボックス部分の大きさを文章量から決め直す
		Vector3 msgSize = Vector3.zero;
		msgSize.x = Labels["Label_Message"].lineWidth;
		// The height is lineWidth plus one localScale.y for each text line, counted as newlines
		// plus one. For example, with lineWidth 300, two newlines and a scale of 20, the height is
		// 300 + 3 × 20 = 360.
		msgSize.y = Labels["Label_Message"].lineWidth  // 改行無しではみ出る部分
					+ (Labels["Label_Message"].processedText.Count( a => a=='\n' ) + 1) * Labels["Label_Message"].transform.localScale.y;
		msgSize.z = 1.0f;

		Labels["Label_ReceiveLimit"].text = AcPanelPresentR.GetTimeLimitString(m_Info);
		if (string.IsNullOrEmpty(Labels["Label_ReceiveLimit"].text))
		{
			// An empty limit string hides the label, so Update stops refreshing it and the message
			// height gets nothing added.
			Labels["Label_ReceiveLimit"].gameObject.SetActive (false);
		}
		else
		{
			// 受け取り期限を隙間空けて追記
			msgSize.y += Labels["Label_Message"].transform.localScale.y * 0.25f;
			// The limit label sits below the message after a gap of a quarter of the message line
			// scale, and its own height is added below that.
			Labels["Label_ReceiveLimit"].transform.localPosition = new Vector3(0.0f, -msgSize.y);

			// 受け取り期限の改行無しでのはみ出る部分
			msgSize.y += Labels["Label_ReceiveLimit"].lineWidth;
			// 受け取り期限の改行分
			msgSize.y += (Labels["Label_ReceiveLimit"].processedText.Count(a => a=='\n') + 1) * Labels["Label_ReceiveLimit"].transform.localScale.y;
		}

		m_MsgCollider.size = msgSize;
		// Centering at (x/2, −y/2) makes the box extend right and down from the local origin. A
		// size of (300, 360) gives a center of (150, −180).
		m_MsgCollider.center = new Vector3( m_MsgCollider.size.x * 0.5f, m_MsgCollider.size.y * -0.5f );
		// Each grid cell gets the full height of the message block.
		m_MsgGrid.cellHeight = m_MsgCollider.size.y;

		// アイテムアトラスの初期化、完了時にリスト作成開始
		m_Atlas.Init( () =>	{ CreateList(); } );

		if( m_Info.IsFromPlayer() ) {
			// Only presents from a player show a face icon; otherwise the face and its background
			// are hidden.
			LoadIcon( m_Info.IconId );
		} else {
			Sprites["Face_BG_S"].gameObject.SetActive( false );
			Sprites["Chara_Face"].gameObject.SetActive( false );
		}
	}

	protected override void OnDestroy ()
	{
		// Restores the cursor state that Init pushed.
		PSP2KeyInput.PopCurrentCursor();
	}

	//---------------------------------------------------------------
	private void Update()
	{
		if (m_Info == null)
		{
			return;
		}
		if (Labels["Label_ReceiveLimit"].gameObject.activeSelf)
		{
			// Recomputed every frame so the remaining-time text stays current, but only while the
			// label was shown at Init.
			Labels["Label_ReceiveLimit"].text = AcPanelPresentR.GetTimeLimitString (m_Info);
		}
	}

	//--------------------------------------------------
	private bool IsFixedText( string text )
	{
		// システムメッセージなら決め打ちメッセージ
		string msg = Localization.Localize("ACCESS_MAIL_INFO_0500000c");
		// Returns true as soon as CompareTo reports that text equals one of four localized system
		// messages; anything else returns false.
		if( msg.CompareTo( text ) == 0 ) {
			return true;
		}
		msg = Localization.Localize("ACCESS_MAIL_INFO_0500000d");
		if( msg.CompareTo( text ) == 0 ) {
			return true;
		}
		msg = Localization.Localize("ACCESS_MAIL_INFO_0500000e");
		if( msg.CompareTo( text ) == 0 ) {
			return true;
		}
		msg = Localization.Localize("ACCESS_MAIL_INFO_0500000f");
		if( msg.CompareTo( text ) == 0 ) {
			return true;
		}
		return false;
	}
	//--------------------------------------------------
	private void CreateList()
	{
		// The item grid is the first UIGrid found under the Item_List drag panel.
		var item_grid = Drags["Item_List"].GetComponentInChildren<UIGrid>();
		// Present受け取りダイアログは、手残りグリッドを使い回して中身を変えるという斜め上方向コードが組まれている為、
		// ここでも汎用処理ではなく専門メソッドを利用して一つ一つのアイテムを削除する。
		GetComponent<ListPanelClearner>().QuickListClearn(item_grid);

		// リストの中身を生成
		GameObject ripObj		= MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "UIAcAttachment");
		GameObject newItemObj	= null;
		// One UIAcAttachment instance is made for each content entry, up to ContentsNum. The loop
		// indexes contents by the same count, so the two must agree.
		for (int i = 0; i < m_Info.ContentsNum; ++i) {
			newItemObj = GameObject.Instantiate(ripObj) as GameObject;
			newItemObj.transform.parent = item_grid.transform;
			newItemObj.transform.localPosition = Vector3.zero;
			newItemObj.transform.localScale = Vector3.one;
			newItemObj.name = "UIAcAttachment" + i.ToString();
			UIAcWndPanel_PresentR scp = newItemObj.GetComponent<UIAcWndPanel_PresentR>();
			// The item panel takes the shared atlas, whose Init callback is what started this
			// method.
			scp.Init( m_Atlas, m_Info.contents[i] );
		}
			
		item_grid.sorted = true;
		item_grid.Reposition();
		// Moves the scroll back to its start after the grid has been laid out again.
		Drags["Item_List"].ResetPosition();
	}
	//--------------------------------------------------
	protected override void onEnter()
	{
		// Failure returns straight away. Success chains the OK dialogs and always ends with
		// Btn_Return.
		GameMng.Inst.PlayerInfo.Present.RequestRecievePresent( m_Info, (success) => {
			if(! success) {
				Btn_Return();
				return;
			}

			Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_PRESENT_00", true, true, true);
			wnd.DidOk += () => {
				wnd.Dispose();

				// An ExtHp of zero skips the recovery dialog. Otherwise the value is formatted
				// into that second dialog before the return.
				if (GameMng.Inst.AccessMng.ExtHp == 0)
				{
					// 帰還
					Btn_Return();
					return;
				}

				// 体力回復
				Dialog_SystemOk hpWnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_PRESENT_08", true, true, true);
				hpWnd.Format ( new object[] { GameMng.Inst.AccessMng.ExtHp });

				hpWnd.DidOk += () => {
					hpWnd.Dispose();
					// 帰還
					Btn_Return();
					return;
				};
			};
		});
	}
}

/// <summary>
/// プレゼント送信ダイアログ
/// </summary>
public class UIAcPresentWndS : IUIAcPresentWnd
{
	/// <summary>
	/// The friend who receives the present; onEnter sends to its PlayerId.
	/// </summary>
	ZALDENEX.FriendInfo m_Info;
	UIInput m_Input;
	[SerializeField]
	private PSP2CursorBase	m_inputCursor;
	[SerializeField]
	private InputWatcher	m_inputWatcher;

	/// <summary>
	/// Attachment count from the last list build. Update feeds it to SetBtnState every frame.
	/// </summary>
	int m_ListNum = 0;
	/// <summary>
	/// The message is read from m_Input in SetBtnState and onEnter. It stays empty while no input
	/// was found.
	/// </summary>
	string m_message = string.Empty;

	public static UIAcPresentWndS Open( ZALDENEX.FriendInfo info )
	{
		// The prefab must carry a UIAcPresentWndS component.
		GameObject go = Instantiate( MCSceneAssets.Load( AccessDefine.PrefabRoot + "Present/UIPresentWndSF" ) ) as GameObject;
		UIAcPresentWndS ret = go.GetComponent<UIAcPresentWndS>();
		ret.Init( info );
		return ret;
	}

	void Init( ZALDENEX.FriendInfo info )
	{
		InitInternalLabel();
		InitInternalButton();
		InitInternalPSP2Cursor();
		gameObject.AddComponent<ListPanelClearner>();

		m_Input = transform.GetComponentInChildren<UIInput>();	
		// Caps the message at 64 characters.
		m_Input.maxChars = 64;
		m_Info	= info;
		Labels["Label_Name"].text		= info.PlayerName;
		Labels["Label_Subject"].text	= Localization.Localize("ACCESS_WINDOW_SUBJECT_13");

		LoadIcon( info.IconId );
		// Starts with zero attachments, so Enter is disabled until the list is built.
		SetBtnState( 0 );
		
		// The list is first built only after the atlas reports it is ready.
		m_Atlas.Init( ()=>{ RemakeList(); } );
		PSP2KeyInput.PushCurrentCursor();
		_isSend = true;
	}
	//------------------------------------------------------
	private void RemakeList()
	{
		// 手持ち部分を消す
		GetComponent<ListPanelClearner>().ListClean( transform.GetComponentInChildren<UIGrid>(), () => { CreateList ( GameMng.Inst.TradeMng.SendAttachmentMng.GetInfoArray() ); } );
	}
	//------------------------------------------------------
	private void CreateList( AttachmentInfo[] list )
	{
		// A null or empty array resets the count to zero and adds no items.
		if(list == null || list.Length == 0) {
			m_ListNum = 0;
			return;
		}

		m_ListNum = list.Length;
		var item_grid = transform.GetComponentInChildren<UIGrid>();
		var scrollview = item_grid.transform.parent.GetComponent<UIDraggablePanel>();

		GameObject ripObj = MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "UIAcAttachmentS");
		GameObject newItemObj = null;
		for(int i=0; i<list.Length; ++i) {
			newItemObj = GameObject.Instantiate(ripObj) as GameObject;
			newItemObj.transform.parent = item_grid.transform;
			newItemObj.transform.localPosition = Vector3.zero;
			newItemObj.transform.localScale = Vector3.one;
			// Children are named item_0, item_1 and so on before the sorted grid lays them out.
			newItemObj.name = "item_"+i.ToString();
			
			SetComponent( newItemObj, list[i] );
		}

		item_grid.sorted = true;
		item_grid.Reposition();
		scrollview.ResetPosition();

	}
	private void SetComponent( GameObject obj, AttachmentInfo info )
	{
		// The instance also carries a UIPanelAttachmentT, which is destroyed so only the
		// UIPanelAttachmentS drives it.
		Destroy( obj.GetComponent<UIPanelAttachmentT>() );
		UIPanelAttachmentS cmp = obj.GetComponent<UIPanelAttachmentS>();
		cmp.Init( info, m_Atlas );
		// Removing an attachment drops it from the manager and rebuilds the whole list, and that
		// rebuild updates m_ListNum.
		cmp.DidRemove = () => { 
			GameMng.Inst.TradeMng.SendAttachmentMng.RemoveInfo(info);
			RemakeList();
		};
	}
	//------------------------------------------------------
	void Update()
	{
		SetBtnState( m_ListNum );
	}
	//------------------------------------------------------
	private void SetBtnState( int attachmentNum )
	{
		if( m_Input != null ) {
			m_message = m_Input.text;
		}
		// Add stays enabled while the count is below AttachmentMng.List_Limit.
		Buttons["Button_Add"].SetEnable( attachmentNum < AttachmentMng.List_Limit );
		// Enter needs at least one attachment and a non-empty message. Three attachments with an
		// empty message leave it disabled.
		Buttons["Button_Enter"].SetEnable( attachmentNum>0 && ! string.IsNullOrEmpty(m_message) );
	}
	//------------------------------------------------------
	//------------------------------------------------------
	void onSelect()
	{
		// Both choices follow the same steps: close the picker, change the layout, clear the
		// cursor, open the card or item selector and suspend this window.
		UIAcWndItemSelect wnd = UIAcWndItemSelect.Open ("SYSTEMPOP_ACCESS_PRESENT_06");
		wnd.DidCard = () => {
			wnd.Dispose();
			ChangeLayout( true, () => {
				PSP2KeyInput.SetCurrentCursor(null);
				UIAcCardS next_wnd = UIAcCardS.Open( AJUICardSelect.EOpenTarget.ePresent );
				next_wnd.DidReturn = () => {
					// On return, this window is brought back to standby, device control is turned
					// on again and the list is rebuilt from the manager, which picks up anything
					// added in the selector.
					Standby<UIAcPresentWndS>();
					ChangeLayout();
					SetAcDeviceCtrl( true );

					RemakeList();
				};
				Suspend<UIAcPresentWndS>();
				ChangeLayout();
			});
		};
		wnd.DidItem = () => {
			wnd.Dispose();
			ChangeLayout( true, () => {
				PSP2KeyInput.SetCurrentCursor(null);
				UIAcItemS next_wnd = UIAcItemS.Open( AJUICocktailList.EMode.ePresent );
				next_wnd.DidReturn = () => {
					Standby<UIAcPresentWndS>();
					ChangeLayout();
					SetAcDeviceCtrl( true );

					RemakeList();
				};
				Suspend<UIAcPresentWndS>();
				ChangeLayout();
			});
		};
	}
	//------------------------------------------------------
	protected override void onEnter()
	{
		if( m_Input != null ) {
			m_message = m_Input.text;
		}

		// テキストワードチェック
		if( GameMng.Inst.AccessMng.IsNGWord(m_message) )
		{
			// A message with an NG word only shows a notice, and nothing is sent.
			var dialog = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_MESSAGE_05", true, true, true);
			dialog.DidOk += () => {
				dialog.Dispose();
			};
			return;
		}

		// ここでも絵文字為の配慮(詳しくはUITextInput_UGCを参照)
		if (!TextProcessing.TextCheck (m_message)) {
			// A failed text check stops without sending, and shows no dialog here.
			return;
		}
		
		// Device control stays off for the duration of the request and is turned back on first
		// thing in the callback, whatever the outcome.
		SetAcDeviceCtrl( false );

		// The encoder for the attachments comes from the same manager the list is built from.
		AttachmentEncoder attach = GameMng.Inst.TradeMng.SendAttachmentMng.GetEncoder();
		GameMng.Inst.PlayerInfo.Present.RequesetSendPresent( m_Info.PlayerId, m_message, attach,
			(success)=>{
				SetAcDeviceCtrl( true );
				if(!success) {
					// 失敗は通信部で通知
					// ここでプレゼントダイアログを開いて帰る必要はない
					return;
				}

				// Reported only after a successful send, before the confirmation dialog opens.
				GameMng.Inst.AccessMng.SuccessPresentSend();

				Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_PRESENT_13", true, true, true);
				wnd.DidOk += () => {
					wnd.Dispose();
					// フレンドダイアログに戻る
					Btn_Return();
					return;
				};
			});
	}
}

//////////////////////////////////////////////////////////
// 以下補助クラス群
//////////////////////////////////////////////////////////
public class UIAcWndPanel_PresentGained : MCView
{
	/// <summary>
	/// Card entries use icon type 1 and the card Id.
	/// </summary>
	public void Init( ItemIconAtlas atlas, ZALDENEX.Net.RocCard info, int num )
	{
		InitInternalLabel();
		InitInternalSprite();
		setIcon( atlas, 1, info.Id, num );
	}
	public void Init( ItemIconAtlas atlas, ZALDENEX.Net.RocEquip info, int num )
	{
		InitInternalLabel();	
		InitInternalSprite();
		// Equipment entries use icon type 12 and the equipment template id.
		setIcon( atlas, 12, info.EquipTemplateId, num );
	}
	public void Init( ItemIconAtlas atlas, ZALDENEX.Net.RocValueInfo info )
	{
		InitInternalLabel();	
		InitInternalSprite();

		int type = 0;
		// Maps the server Type to an icon type. Types 7, 13 and 14 share icon type 8, and any type
		// not listed gives 0.
		switch( info.Type ) {
		case 0: type = 2; break;
		case 1: type = 1; break;
		case 2: type = 6; break;
		case 15: type = 12; break;
		case 4: type = 4; break;
		case 5: type = 5; break;
		case 6: type = 3; break;
		case 7: type = 8; break;
		case 9: type = 7; break;
		case 12: type = 11; break;
		case 14: type = 8; break;
		case 13: type = 8; break;

		default: type = 0; break;
		}
		// An unmapped type logs an error and leaves the panel without a name, quantity or icon.
		if( type == 0 ) {
			Debug.LogError( "gained item type error!" );
			return;
		}
		// The quantity shown is the gain, NowValue minus OldValue. For example, 100 rising to 150
		// shows 50.
		setIcon( atlas, type, (int)info.ItemTemplateId, info.NowValue - info.OldValue );
	}
	public void Init( ItemIconAtlas atlas, int num )
	{
		InitInternalLabel();	
		InitInternalSprite();
		// A plain amount uses icon type 9 with template id 0.
		setIcon( atlas, 9, 0, num );
	}
	private void setIcon( ItemIconAtlas atlas, int type, int templateID, int num )
	{
		Labels["Label_Item_Name"].SetLavelWithScaling( PresentName.GetName( type, templateID ) );
		Labels["Label_Item_Num" ].text = PresentName.GetQuantity( type, num, templateID );

		atlas.SetSprite( Sprites["Item_Dummy"], Sprites["Card_Dummy"], type, templateID, CardResourceDefine.ESpriteType.eIcon );
		// Only icon type 1 shows the card background sprite.
		if (type == 1)
		Sprites["Face_Card_BG_S"].enabled = true;
		else
		Sprites["Face_Card_BG_S"].enabled = false;
	}
}
/// <summary>
/// List item for a received present's content, built by UIAcPresentWndR.CreateList. Its widgets are
/// bound through serialized fields, not through the label and sprite lookups.
/// </summary>
public class UIAcWndPanel_PresentR : MCView
{
	// 調整用に公開
	[SerializeField]
	GameObject	Item_Name_Scaling;
	[SerializeField]
	UILabel		Label_Item_Name;
	[SerializeField]
	UILabel		Label_Item_Num;
	[SerializeField]
	UISprite	Item_Dummy;
	[SerializeField]
	UISprite	Card_Dummy;
	[SerializeField]
	UISprite	Face_Card_BG_S;
	[SerializeField]
	GameObject	reDeathMark;
	[SerializeField]
	UIAtlas		loadingAtlas;

	public void Init( ItemIconAtlas atlas, PresentContentInfo info )
	{
		InitInternalLabel();
		InitInternalSprite();
		Label_Item_Name.SetLavelWithScaling( PresentName.GetName( (int)info.Type, info.TemplateID ) );
		// The template id goes to GetQuantity only when Type equals
		// ServerDefine.ACCOUNT_STATUS_DENIED; every other type passes −1. Cards and equipment
		// always count as 1.
		if ( info.Type == ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED ) {
			Label_Item_Num.text = PresentName.GetQuantity( (int)info.Type, (info.isCard || info.isEquip) ? 1 : info.Val, info.TemplateID );
		} else {
			Label_Item_Num.text = PresentName.GetQuantity( (int)info.Type, (info.isCard || info.isEquip) ? 1 : info.Val, -1 /* フレンドメールはリソース版画生ID以外出したいので */ );
		}

		// The card sprite starts on the loading atlas before SetSprite assigns the real icon.
		Card_Dummy.atlas = loadingAtlas;

		atlas.SetSprite( Item_Dummy, Card_Dummy, (int)info.Type, info.TemplateID, CardResourceDefine.ESpriteType.eIcon );
		Face_Card_BG_S.enabled = info.isCard;

		reDeathMark.SetActive( info.isReDeath );
		
		// After setup the component is disabled, and any UIPanel on the item itself is removed.
		enabled = false;
		UIPanel panel = transform.GetComponent<UIPanel>();
		if (panel != null) {
			Destroy (panel);
		}
	}

}
//--------------------------------------------------------------------
//--------------------------------------------------------------------
//--------------------------------------------------------------------
public class UIAcProfile : IUIAcDeviceContents
{
	/// <summary>
	/// Set from the shown player's info in SetPlayerData. It stays at its default when that info is
	/// null. The removal and request actions in UIAcProfileF use it.
	/// </summary>
	protected int PlayerId { get; private set; }

	public static UIAcProfile Open( bool isMine )
	{
		// Both branches add a new UIAcProfile to the prefab instance and pass isMine on to Init.
		var go = Instantiate( MCSceneAssets.Load( AccessDefine.PrefabRoot + "UIProfile" ) ) as GameObject;
		if( isMine ) {
			UIAcProfile ret = go.AddComponent<UIAcProfile>();
			ret.Init( isMine );
			return ret;
		} else {
			UIAcProfile ret = go.AddComponent<UIAcProfile>();
			ret.Init( isMine );
			return ret;
		}
	}
	protected virtual void Init( bool isMine )
	{
		InitInternalLabel();
		InitInternalSprite();
		InitInternalButton();
		InitInternalPSP2Cursor();
		// The colosseum end time is refreshed first, because SetPlayerData reads the totalization
		// checks.
		GameMng.Inst.ColosseumMng.UpdateColloseumEndTime();
		if( isMine ) {
			SetPlayerData( GameMng.Inst.PlayerInfo.Friend.MyInfo );
			SetLayout( true, null );
			// フレンド情報更新
			SetInfoText( "RECENT_FIX_MESSAGE_014", true );
		} else {
			// The other player's view reads OtherPlayerMng.DetailInfo, so that must be filled
			// before Open(false).
			SetPlayerData( GameMng.Inst.OtherPlayerMng.DetailInfo );
			SetLayout( false, GameMng.Inst.OtherPlayerMng.DetailInfo );
			SetInfoText( Localization.Localize("RECENT_FIX_MESSAGE_030", GameMng.Inst.OtherPlayerMng.DetailInfo.Name), false );
		}
	}
	private void SetPlayerData( PersonalInfo info )
	{
		// Null info leaves every label as it is in the prefab.
		if( info == null ) {
			return;
		}
		PlayerId = info.PlayerId;
		LoadIcon( info.IconId );

		// PSP2なので即時ロードが多いので、ここですぐ反映する。
		IconFrameApply iconFrame = gameObject.GetComponentInChildren<IconFrameApply>();
		// Applied at once because the frame component is read from the children right here.
		iconFrame.SwitchDisp( info.IsDeathRank );

		Labels["Label_Name"].text = info.Name;
		Labels["Label_Lavel"].text = info.PlayerLevel.ToString();	// レベル

		Labels["Label_Lavel_Meisei"].text = info.FameLevel.ToString();	// 名声

		// 次の名声レベルアップに必要なポイントを計算
		if (0<info.NeedNextLvExp) {
			// A positive requirement is shown as a number; zero or less shows a dash.
			Labels["Label_NextLavel"] .text = info.NeedNextLvExp.ToString();
		} else {
			Labels["Label_NextLavel"] .text = "-";
		}

		//　前期コロシアム
		//　登録していて、順位付け発表後の場合は表示可
		if (info.isEntryColosseumPrev) {
			Labels["Label_ColiseumType_Before"].text = ColosseumDataMng.GetColosseumName(info.ColosseumTemplateIdPrev,info.LeagueIndexPrev);			
			Labels["Label_ColiseumLank_Before"].text = Localization.Localize("COLOSSEUM_LEAGUE_PANEL_RANK",info.ColosseumPrevRank);

			// 段位
			Sprites["Rank_Icon_Before"].spriteName = "Rank_" + GameMng.Inst.ColosseumMng.GetJudge(info, true);
			Sprites["Rank_Icon_Before"].MakePixelPerfect();
		} else {
			Labels["Label_ColiseumType_Before"].text = "-";	
			Labels["Label_ColiseumLank_Before"].text = "-";

			// 段位
			Sprites["Rank_Icon_Before"].gameObject.SetActive ( false );
		}

		// 集計中表示
		if (!GameMng.Inst.ColosseumMng.IsFirstTotalization() && !GameMng.Inst.ColosseumMng.IsSecondTotalization() && !GameMng.Inst.ColosseumMng.IsFirstArenaAfter15min()) {
			Sprites["Text_Tallying"].gameObject.SetActive ( false );
			//　今期コロシアム
			if (info.isEntryColosseum) {
				Labels["Label_ColiseumType_Now"].text = ColosseumDataMng.GetColosseumName(info.ColosseumTemplateId,info.LeagueIndex);			
				Labels["Label_ColiseumLank_Now"].text = Localization.Localize("COLOSSEUM_LEAGUE_PANEL_RANK",info.ColosseumRank);

				// 段位
				Sprites["Rank_Icon"].spriteName	 = "Rank_"+GameMng.Inst.ColosseumMng.GetJudge(info, false);
				Sprites["Rank_Icon"].MakePixelPerfect();
			} else {
				Labels["Label_ColiseumType_Now"].text = "-";	
				Labels["Label_ColiseumLank_Now"].text = "-";	

				// 段位
				Sprites["Rank_Icon"].gameObject.SetActive ( false );
			}
		} else {
			Sprites["Text_Tallying"].gameObject.SetActive ( true );
			Sprites["Rank_Icon"].gameObject.SetActive ( false );
			Labels["Label_ColiseumType_Now"].gameObject.SetActive ( false );
			Labels["Label_ColiseumLank_Now"].gameObject.SetActive ( false );
		}

		// The total win count is always shown, whatever the entry state.
		Labels["Label_Coliseumwin"].text = Localization.Localize("ACCESS_PROFILE_000",info.ColosseumTotalWinCnt);	// 　お祭り　トータル勝利数
	}
	protected void SetLayout( bool isMine, PersonalInfo otherInfo )
	{
		// The title sprite name comes from localization, so it can differ by language.
		Sprites["Back_Title"].spriteName = Localization.Localize(isMine ? "TEX_ACSES_MYDATA_008" : "TEX_ACSES_FRIEND_023");

		// 自分と他人でそれぞれ不要なボタンとスプライトを消す
		if( isMine ) {
			Sprites["Text_FriendData"].gameObject.SetActive( false );
		} else {
			Sprites["Text_MyData"].gameObject.SetActive( false );
		}

		if( isMine ) {
			// 全部のボタンを無効にする
			foreach( var btn in Buttons.Values ) {
				// The player's own profile hides every button.
				btn.gameObject.SetActive( false );
			}
		} else {
			// デッキ情報は未実装なのでボタンを消す
			Buttons["btn_deckInfo"].gameObject.SetActive( false );

			// With no other-player info, the friend buttons keep their prefab state.
			if( otherInfo == null ) {
				return;
			}
			// Exactly one of remove and request is shown, depending on whether the player is
			// already a friend.
			bool isFriend = GameMng.Inst.FriendMng.IsFriend( otherInfo.PlayerId );
			Buttons["btn_friendRemove"].gameObject.SetActive( isFriend );
			Buttons["btn_friendRequest"].gameObject.SetActive( ! isFriend );
		}
	}
	private void LoadIcon( int iconId )
	{
		// Sets the avatar number on the child loader and then enables it, which is meant to
		// trigger the load.
		var chara_loader = transform.GetComponentInChildren<CharaIconLoadApply>();
		AvatarInfo avatarInfo = AvatarInfo.GetInfoByID(iconId);
		chara_loader.CHARA_NO = avatarInfo.No;
		chara_loader.enabled = true;
	}
}

//--------------------------------------------------------
// UIAcProfileはダイアログの他にデッキからも呼び出されるが、
// FからURLもしくはIDで呼び出される場合と分けて作る必要があった
//--------------------------------------------------------
public class UIAcProfileF : UIAcProfile
{
	/// <summary>
	/// Backing field for DidReturn; it holds the wrapped closure, not the delegate that was
	/// assigned.
	/// </summary>
	System.Action m_didReturn;
	public System.Action DidReturn
	{		
		get{return m_didReturn;}
		set
		{ 
			// The setter wraps value in a new closure, so the getter never returns the same
			// delegate that was assigned. Assigning null stores null.
			m_didReturn = (value == null) ? null : (System.Action)(() => { value(); });
		}
	}
	public static UIAcProfileF Open(  )
	{
		// Always opens the other-player layout through Init(false), so OtherPlayerMng.DetailInfo
		// must already be set.
		var go = Instantiate( MCSceneAssets.Load( AccessDefine.PrefabRoot + "UIProfile" ) ) as GameObject;
		UIAcProfileF ret = go.AddComponent<UIAcProfileF>();
		ret.Init( false );
		return ret;
	}
	void Start()
	{
		InitPSP2Cursor();
	}
	protected override void Init( bool isMine )
	{
		base.Init( isMine );
	}

	/// <summary>
	/// Empty, yet called from Start and scheduled by name through Invoke after dialogs close.
	/// </summary>
	private void InitPSP2Cursor() {
	}
	private void setPrevLayerID(int LayerID)
	{
	}
	protected override void SelfDispose()
	{
		// This clears the action, so Btn_Return does nothing afterwards.
		DidReturn = null;
		base.SelfDispose();
	}
	protected override void Btn_Return()
	{
		// Returning does nothing on its own; the caller's DidReturn decides what happens.
		if( DidReturn != null ) {
			DidReturn();
		}
	}
	void onDeck()
	{
		// 未実装 デッキ選択へ
	}
	void onRemove()
	{
		// No re-arms the cursor init after 0.3 seconds. Yes asks the server to remove PlayerId.
		Dialog_SystemYesNo remCom = Dialog_SystemYesNo.Open( "SYSTEMPOP_ACCESS_FRIEND_02", true, true, false );
		remCom.DidNo += () => {
			remCom.Dispose();
			Invoke("InitPSP2Cursor",0.3f);
		};
		remCom.DidYes += () => {
			remCom.Dispose();
			GameMng.Inst.FriendMng.RequestRemoveFriend( PlayerId, (success) => {
				// Both failure and success end in Btn_Return, and success first confirms with an
				// OK dialog.
				if(! success) {
					Btn_Return();
					return;
				}
				Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_FRIEND_03", true, true, true);
				wnd.DidOk += () => {
					wnd.Dispose();
					// プロフィール部分を呼び出し側でそのまま消して自分のものを再表示する
					Btn_Return();
					return;
				};
			});
		};
	}
	void onRequest()
	{
		//　通信がない場合は申請一覧で申請者のデータを入れて(送信失敗したときの対策)
		ZALDENEX.FriendInfo info = GameMng.Inst.OtherPlayerMng.GetFriendInfo(PlayerId);
		// Without friend info for PlayerId, the request window is not opened.
		if( info == null ) {
			return;
		}
		UIAcFriendWndS wndR = UIAcFriendWndS.Open( info );
		// Closing the request window opens a fresh profile that inherits the window's DidReturn.
		// This works because DidReturn is assigned below, before any close can happen.
		wndR.DidClose = () => {
			UIAcProfileF wnd = Open();
			wnd.setPrevLayerID(35);
			wnd.DidReturn = wndR.DidReturn;
			wnd.Invoke("InitPSP2Cursor",0.3f);
			ChangeLayout();
		};
		wndR.DidReturn = DidReturn;
		ChangeLayout();
	}
}

//--------------------------------------------------------------------
//--------------------------------------------------------------------
//--------------------------------------------------------------------
//　交換ダイアログベース
//--------------------------------------------------------------------
public class IUIAcTradeRequestWnd : IUIAcDeviceContents
{
	/// <summary>
	/// Invoked by Btn_Return; SelfDispose clears it.
	/// </summary>
	public System.Action DidReturn;
	/// <summary>
	/// Invoked by onClose; SelfDispose clears it.
	/// </summary>
	public System.Action DidClose;
	/// <summary>
	/// Each dialog owns its own atlas instance.
	/// </summary>
	protected ItemIconAtlas m_Atlas = new ItemIconAtlas();

	protected virtual void Init()
	{
		InitInternalButton();
		InitInternalLabel();
		InitInternalPSP2Cursor();
		gameObject.AddComponent<ListPanelClearner>();
	}
	//------------------------------------------------------
	protected virtual void RemakeList()
	{
		// Clears the grid, then calls the overridable CreateList once clearing finishes.
		GetComponent<ListPanelClearner>().ListClean( transform.GetComponentInChildren<UIGrid>(), () => { CreateList(); } );
	}
	protected virtual void DeleteBackNextButton()
	{
		var card_grid = transform.GetComponentInChildren<UIGrid>();
		// Removes every grid child that has no UITradeReqWndPanel. Indexing by childCount stays
		// valid during the loop because Unity's Destroy is deferred until the end of the frame.
		for( var i=0; i<card_grid.transform.childCount; ++i ) {
			UITradeReqWndPanel attachment = card_grid.transform.GetChild(i).GetComponent<UITradeReqWndPanel>();
			if( null == attachment ) {
				Destroy( card_grid.transform.GetChild(i).gameObject );
			}
		}
	}
	/// <summary>
	/// Empty by default, so RemakeList only clears the grid unless a subclass fills it.
	/// </summary>
	protected virtual void CreateList() {}

	protected override void Btn_EntryReturn(bool isEntry)
	{
		// プレゼント関係をエントリー時破棄しないので、その対策
		base.Btn_EntryReturn(false);
	}
	protected override void SelfDispose()
	{
		// Both callbacks are dropped before the base disposal, so they cannot fire afterwards.
		DidReturn = null;
		DidClose = null;
		base.SelfDispose();
	}
	protected override void Btn_Return()
	{
		if( DidReturn != null ) {
			DidReturn();
		}
	}
	public void onClose()
	{
		if( DidClose != null ) {
			DidClose();
		}
	}
}
