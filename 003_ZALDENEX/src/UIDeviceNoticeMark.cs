/*
 * Shows a count badge for mail, presents, trades or friend requests, chosen by _Type. Init hides
 * every widget. UpdateNum reads the count for the type, caps it at 99 and shows the widgets only
 * when the count is above zero. It then writes the number into Label_Num.
 */
using UnityEngine;


/// <summary>
/// 端末内通知マーク
/// </summary>
public class UIDeviceNoticeMark : MCView
{
	//================================================================================
	// 内部処理用定義
	//================================================================================

	/// <summary>
	/// 種別
	/// </summary>
	public enum  EType
	{
		eMail		= 0,	// メール
		ePresent	= 1,	// プレゼント
		eTrade		= 2,	// トレード
		eFriend		= 3,	// フレンド
	}

	/// <summary>
	/// 種別
	/// </summary>
	public EType _Type;

	//================================================================================
	// 関数
	//================================================================================
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		InitInternalLabel( false );

		UIWidget[] widgets = transform.GetComponentsInChildren<UIWidget>();
		foreach( UIWidget widget in widgets ) {
			widget.enabled = false;
		}
	}

	/// <summary>
	/// 情報を内部から取得して更新
	/// </summary>
	public void UpdateNum()
	{
        int num = GetNum();

        UIWidget[] widgets = transform.GetComponentsInChildren<UIWidget>();
        foreach( UIWidget widget in widgets ) {
            // A count of zero hides every widget, including the label, although "0" is still
            // written into it.
            widget.enabled = num > 0;
        }

        Labels[ "Label_Num" ].text = num.ToString();
    }

    //================================================================================
    // 内部関数
    //================================================================================

    /// <summary>
    /// 数を内部から取得する
    /// </summary>
    private int
    GetNum()
    {
		switch( _Type )
		{
		case EType.eFriend:
			return GetFriendNum();
		case EType.eMail:
			return GetMailNum();
		case EType.ePresent:
			return GetPresentNum();
		case EType.eTrade:
			return GetTradeNum();
		}
		// A type that matches no case counts as 0, so the mark stays hidden.
		return 0;
	}
	
	/// <summary>
	/// フレンド数を取得
	/// </summary>
	private int GetFriendNum()
	{
		// Once the friend request list has been loaded, its length is used. Before that, the count
		// stored in the player info is used.
		if( GameMng.Inst.FriendMng.isReqFriendInfoSetted() ) {
			// The count is capped so that it fits the badge. For example, 150 requests display as
			// 99.
			return Mathf.Min( GameMng.Inst.FriendMng.GetFriendRequestList().Length, 99 );
		}
		return Mathf.Min( GameMng.Inst.PlayerInfo.FriendRequestCount, 99 );
	}

	/// <summary>
	/// メール数を取得
	/// </summary>
	private int GetMailNum()
	{
		return Mathf.Min( GameMng.Inst.PlayerInfo.MessageCount, 99 );
	}

	/// <summary>
	/// プレゼント数を取得
	/// </summary>
	private int GetPresentNum()
	{
		return Mathf.Min( GameMng.Inst.PlayerInfo.PresentCount, 99 );
	}

	/// <summary>
	/// トレード数取得
	/// </summary>
	private int GetTradeNum()
	{
		return Mathf.Min( GameMng.Inst.AccessMng.TradeRequestNum, 99 );
	}
}
