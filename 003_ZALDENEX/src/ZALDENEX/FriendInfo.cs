/*
 * Presents one player's friend data through a single set of properties, whatever source it was
 * built from. The RocFriend constructor fills m_FromRoc and every other constructor fills m_Item,
 * so each constructor sets exactly one. Each getter tries m_FromRoc, then m_Item, then a default.
 * SetRocFriendResult hands a matching server result to that source, after which its state and
 * dates come from the result. Cheer data exists only for the RocFriend source.
 */
using ZALDENEX.Net;
using UnityEngine;

namespace ZALDENEX
{
    /// <summary>
    /// あいさつInfo
    /// </summary>
    public class FriendInfo
    {
        #region フィールド
        /// <summary>
        /// eInvalid must stay the first member: it is 0, so default(EState), returned when no
        /// source is set, is eInvalid.
        /// </summary>
        public enum EState
        {
            eInvalid,       // なし
            eSendApplied,      // 送信中
            eRecieveApplied,   // 受信した
            eFriend,           // フレンド
        }
        /// <summary>
        /// Set only by the RocFriend constructor; null for every other source.
        /// </summary>
        private FriendInfoFromRoc m_FromRoc;

        /// <summary>
        /// Set by the non-RocFriend constructors; null when built from a RocFriend.
        /// </summary>
        private IFriendinfoFromItem m_Item;
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// ロックオンIDからコンストラクト(※内部でRocFriend~を参照します)
        /// </summary>
        public FriendInfo(RocFriend rocFriend)
        {
            m_FromRoc = new FriendInfoFromRoc(rocFriend);
        }
        public FriendInfo(MessageInfo info)
        {
            m_Item = new FriendInfoFroMsgInfo(info);
        }
        public FriendInfo(OtherPlayerInfo info)
        {
            m_Item = new FriendInfoFromOtherPlayerInfo(info);
        }

        public FriendInfo(PresentInfo info)
        {
            m_Item = new FriendInfoFromPresentInfo(info);
        }

        public FriendInfo(TradeListInfo info)
        {
            m_Item = new FriendInfoFromTradeListInfo(info);
        }
        
        public FriendInfo(PersonalInfo info)
        {
            m_Item = new FriendInfoFromPersonal(info);
        }

        #endregion

        #region パブリックプロパティ
        /// <summary>
        /// プレイヤーID
        /// </summary>
        public int PlayerId { get { return m_FromRoc != null ? m_FromRoc.PlayerId : m_Item != null ? m_Item.PlayerId : default(int); } }
        /// <summary>
        /// アイコンID
        /// </summary>
        public int IconId { get { return m_FromRoc != null ? m_FromRoc.IconId : m_Item != null ? m_Item.IconId : default(int); } }
        /// <summary>
        /// プレイヤー名
        /// </summary>
        public string PlayerName { get { return m_FromRoc != null ? m_FromRoc.PlayerName : m_Item != null ? m_Item.PlayerName : string.Empty; } }
        /// <summary>
        /// プレイヤーレベル
        /// </summary>
        public int PlayerLevel { get { return m_FromRoc != null ? m_FromRoc.PlayerLevel : m_Item != null ? m_Item.PlayerLevel : default(int); } }
        /// <summary>
        /// フレンドの数
        /// </summary>
        public int FriendNum { get { return m_FromRoc != null ? m_FromRoc.FriendNum : m_Item != null ? m_Item.FriendNum : default(int); } }
        /// <summary>
        /// 文章
        /// </summary>
        public string Message
        {
            get { return m_FromRoc != null ? m_FromRoc.Message : m_Item != null ? m_Item.Message : string.Empty; }
        }

        /// <summary>
        /// 新着詳細情報を取得しているか
        /// </summary>
        public bool isNew { get { return m_FromRoc != null ? m_FromRoc.isNew : m_Item != null ? m_Item.isNew : default(bool); } }
        /// <summary>
        /// 現在の状態
        /// </summary>
        public EState State { get { return m_FromRoc != null ? m_FromRoc.State : m_Item != null ? m_Item.State : default(EState); } }
        /// <summary>
        /// 申請した日時[min]
        /// </summary>
        public ulong RegisterDate { get { return m_FromRoc != null ? m_FromRoc.RegisterDate : m_Item != null ? m_Item.RegisterDate : default(ulong); } }
        /// <summary>
        /// フレンド成立した日時[min]
        /// </summary>
        public ulong CompletionDate { get { return m_FromRoc != null ? m_FromRoc.CompletionDate : m_Item != null ? m_Item.CompletionDate : default(ulong); } }

        /// <summary>
        /// Cheer values come only from the RocFriend source; item-based sources report false or 0.
        /// </summary>
        public bool isCheer { get { return m_FromRoc != null ? m_FromRoc.isCheer : default(bool); } }

        public bool isCheered { get { return m_FromRoc != null ? m_FromRoc.isCheered : default(bool); } }

        public int CheerCount { get { return m_FromRoc != null ? m_FromRoc.CheerCount : default(int); } }

        public int PresentHuntCount { get { return m_FromRoc != null ? m_FromRoc.PresentHuntCount : default(int); } }

        public void UpdateCheer(RocFriendCheerResult roc)
        {
            if (m_FromRoc != null)
            {
                // Ignored for item-based sources, which keep no cheer flag.
                m_FromRoc.UpdateCheer(roc);
            }
        }

        /// <summary>
        /// 友達か
        /// </summary>
        public bool isFriend { get { return State == EState.eFriend; } }
        /// <summary>
        /// 申請を受けている
        /// </summary>
        public bool isRequest { get { return State == EState.eRecieveApplied; } }
        /// <summary>
        /// 申請を送っている
        /// </summary>
        public bool isApplied { get { return State == EState.eSendApplied; } }
        #endregion

        /// <remarks>
        /// 20150722 Fromを別クラスに
        /// </remarks>
        public bool SetRocFriendResult(RocFriendResult rocResult)
        {
            // 準備不足
            if (rocResult == null || rocResult.TargetPlayerId != PlayerId)
            {
                return false;
            }

            // Null and other players' results were rejected above, so the sources never see null.
            // Whichever source exists decides, and false means it rejected the result.
            if (m_FromRoc != null && m_FromRoc.SetRocFriendResult(rocResult)) { return true; }
            if (m_Item != null && m_Item.SetResult(rocResult)) { return true; }

            return false;
        }

        private EState GetState(int friendState)
        {
            switch ((ServerDefine)friendState)
            {
                case ServerDefine.PLAYER_INVALID_ID:
                default:
                    return EState.eInvalid;
                case ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
                    return EState.eSendApplied;
                case ServerDefine.ACCOUNT_STATUS_DENIED:
                    return EState.eRecieveApplied;
                case ServerDefine.ACCOUNT_STATUS_TRANSFER:
                    return EState.eFriend;
            }
        }

        /// <summary>
        /// Disposes whichever source is held and drops it; afterwards every getter returns its
        /// default.
        /// </summary>
        public void Dispose()
        {
            if (m_FromRoc != null)
            {
                m_FromRoc.Dispose();

                m_FromRoc = null;
            }
            if (m_Item != null)
            { 
                m_Item.Dispose(); 
                m_Item = null;
            }

        }
    }
}
