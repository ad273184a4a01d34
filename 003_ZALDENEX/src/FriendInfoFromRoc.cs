/*
 * Wraps one server friend record. Once SetRocFriendResult accepts a matching result, isNew, State
 * and both dates are read from that result instead. Name and message are decoded from UTF-8 Base64
 * on each read. isCheer is copied at construction and changed only by UpdateCheer, while
 * CheerCount, PresentHuntCount and isCheered always come from the record. After Dispose both
 * references are null and no property may be read.
 */
using ZALDENEX;
using ZALDENEX.Net;
using UnityEngine;

public class FriendInfoFromRoc
{
    private RocFriend m_RocFriend;
    /// <summary>
    /// Stays null until SetRocFriendResult stores a result for the same player.
    /// </summary>
    private RocFriendResult m_RocResult;


    public FriendInfoFromRoc(RocFriend rocFriend)
    {
        m_RocFriend = rocFriend;

        // Only the value 1 counts as cheering; any other value gives false.
        isCheer = rocFriend.IsCheer == 1;
    }


    /// <summary>
    /// プレイヤーID
    /// </summary>
    public int PlayerId { get { return m_RocFriend.TargetPlayerId; } }
    /// <summary>
    /// アイコンID
    /// </summary>
    public int IconId { get { return m_RocFriend.TargetPlayerIcon; } }
    /// <summary>
    /// プレイヤー名
    /// </summary>
    public string PlayerName { get { return ZALDENEXNetAPI.UTF8Base64ToString(m_RocFriend.TargetPlayerName); } }
    /// <summary>
    /// プレイヤーレベル
    /// </summary>
    public int PlayerLevel { get { return m_RocFriend.TargetLevel; } }
    /// <summary>
    /// フレンドの数
    /// </summary>
    public int FriendNum { get { return m_RocFriend.TargetNowFriend; } }
    /// <summary>
    /// 文章
    /// </summary>
    public string Message
    {
        get { return ZALDENEXNetAPI.UTF8Base64ToString(m_RocFriend.Text); }
    }

    /// <summary>
    /// 新着詳細情報を取得しているか
    /// </summary>
    public bool isNew { get { return m_RocResult != null ? m_RocResult.IsNew == 1 : m_RocFriend.IsNew == 1; } }
    /// <summary>
    /// 現在の状態
    /// </summary>
    public FriendInfo.EState State { get { return m_RocResult != null ? GetState(m_RocResult.State) : GetState(m_RocFriend.State); } }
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
    public ulong RegisterDate { get { return m_RocResult != null ? m_RocResult.RegisterDate : m_RocFriend.RegisterDate; } }
    /// <summary>
    /// フレンド成立した日時[min]
    /// </summary>
    public ulong CompletionDate { get { return m_RocResult != null ? m_RocResult.CompletionDate : m_RocFriend.CompletionDate; } }

    public int CheerCount { get { return m_RocFriend.CheerCount; } }

    public int PresentHuntCount { get { return m_RocFriend.PresentHuntCount; } }

    /// <summary>
    /// Any positive IsCheered counts as true, unlike isCheer, which needs exactly 1.
    /// </summary>
    public bool isCheered { get { return m_RocFriend.IsCheered > 0; } }

    public bool isCheer { get; private set; }

    public void Dispose()
    {
        m_RocResult = null;
        m_RocFriend = null;
    }

    /// <summary>
    /// Rejects null and results for another player, keeping any earlier result; an accepted result
    /// replaces the previous one.
    /// </summary>
    public bool SetRocFriendResult(RocFriendResult rocResult)
    {
        // 準備不足
        if (rocResult == null || rocResult.TargetPlayerId != PlayerId)
        {
            return false;
        }

        m_RocResult = rocResult;
        return true;
    }

    public void UpdateCheer(RocFriendCheerResult roc)
    {
        // roc must not be null; as at construction, only the value 1 sets the flag.
        isCheer = roc.IsCheer == 1;
    }

    /// <summary>
    /// Maps the ServerDefine codes listed to the four states; any other code falls to eInvalid.
    /// </summary>
    private FriendInfo.EState GetState(int friendState)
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
