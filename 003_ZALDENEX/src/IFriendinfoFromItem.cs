/*
 * Base for the friend adapters built from messages, presents, trade lists and personal info.
 * Subclasses supply id, icon, name and level. isNew, State, OnlineId and the dates come from a
 * server result stored by SetResult; until then they read as false, eInvalid, empty and 0.
 * isFriend, isRequest and isApplied are all derived from State.
 */
using ZALDENEX;
using ZALDENEX.Net;

public abstract class IFriendinfoFromItem
{
    private RocFriendResult m_Result;
    /// <summary>
    /// Used only while no result is held; its default is eInvalid, the first enum member.
    /// </summary>
    private FriendInfo.EState m_State;
    public IFriendinfoFromItem()
    {
    }
    /// <summary>
    /// プレイヤーID
    /// </summary>
    public virtual int PlayerId { get { return isResult ? m_Result.TargetPlayerId : default(int); } }
    /// <summary>
    ///  ユーザーID
    /// </summary>
    public virtual string OnlineId { get { return isResult ? m_Result.TargetOnlineId : string.Empty; } }
    /// <summary>
    /// アイコンID
    /// </summary>
    public virtual int IconId { get { return 0; } }
    /// <summary>
    /// プレイヤー名
    /// </summary>
    public virtual string PlayerName { get { return string.Empty; } }
    /// <summary>
    /// プレイヤーレベル
    /// </summary>
    public virtual int PlayerLevel { get { return 0; } }
    /// <summary>
    /// フレンドの数
    /// </summary>
    public virtual int FriendNum { get { return 0; } }
    /// <summary>
    /// 文章
    /// </summary>
    public virtual string Message
    {
        get { return string.Empty; }
    }

    /// <summary>
    /// 新着詳細情報を取得しているか
    /// </summary>
    public virtual bool isNew { get { return isResult ? m_Result.IsNew > 0 : default(bool); } }
    /// <summary>
    /// 現在の状態
    /// </summary>
    public virtual FriendInfo.EState State { get { return (isResult ? GetState(m_Result.State) : m_State); } private set { if (!isResult) m_State = value; } }
    /// <summary>
    /// 友達か
    /// </summary>
    public bool isFriend { get { return State == FriendInfo.EState.eFriend; } }
    /// <summary>
    /// 申請を受けている
    /// </summary>
    public bool isRequest { get { return State == FriendInfo.EState.eRecieveApplied; } }
    /// <summary>
    /// 申請を送っている
    /// </summary>
    public bool isApplied { get { return State == FriendInfo.EState.eSendApplied; } }
    /// <summary>
    /// 申請した日時[min]
    /// </summary>
    public virtual ulong RegisterDate { get { return isResult ? m_Result.RegisterDate : default(ulong); } }
    /// <summary>
    /// フレンド成立した日時[min]
    /// </summary>
    public virtual ulong CompletionDate { get { return isResult ? m_Result.CompletionDate : default(ulong); } }

    public virtual bool isCheer { get { return false; } }
    
    /// <summary>
    /// This flag is what switches the getters between the server result's values and the defaults.
    /// </summary>
    protected bool isResult { get { return m_Result != null; } }

    virtual public void Dispose()
    {
        m_Result = null;
    }

    /// <summary>
    /// Compares against the possibly overridden PlayerId, so the subclass's own id decides. roc
    /// must not be null; FriendInfo.SetRocFriendResult checks that first. A mismatched id leaves
    /// any earlier result in place.
    /// </summary>
    public bool SetResult(RocFriendResult roc)
    {
        if (roc.TargetPlayerId == PlayerId)
        {
            m_Result = roc;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Same code-to-state mapping as the RocFriend adapter; any code not listed gives eInvalid.
    /// </summary>
    protected FriendInfo.EState GetState(int friendState)
    {
        switch ((ServerDefine)friendState)
        {
            case ServerDefine.PLAYER_INVALID_ID:
            default:
                return FriendInfo.EState.eInvalid;
            case ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
                return FriendInfo.EState.eSendApplied;
            case ServerDefine.ACCOUNT_STATUS_DENIED:
                return FriendInfo.EState.eRecieveApplied;
            case ServerDefine.ACCOUNT_STATUS_TRANSFER:
                return FriendInfo.EState.eFriend;
        }
    }
}
