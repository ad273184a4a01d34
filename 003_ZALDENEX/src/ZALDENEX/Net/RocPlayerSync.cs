/*
 * Holds the synced player state: profile, progress, hit points with their recovery anchor, limits,
 * tickets and currencies. Parse decodes all of it from a 25-slot array, and every numeric value is
 * stored XOR-masked. Hit points recover one point per 180 seconds counted from HealingHpDate
 * against ZALDENEXNetManager.SharedInstance.ServerTime, and the stamina properties derive the
 * current points, the full-recovery time and the wait for the next point from those values. The
 * UpdateFrom overloads patch selected fields from other messages. Two static helpers convert a
 * player id to a search id and back.
 */
using UnityEngine;
using System;

namespace ZALDENEX.Net
{
public class RocPlayerSync : IMsgPack, ISendChangeEvent
{
    /// <summary>
    /// Static event shared by all instances. UpdateFromPointValueInfo, UpdateFromGainYPValue and
    /// the friend-info overload raise it; Parse and the other UpdateFrom overloads do not.
    /// </summary>
    static public event System.Action<RocPlayerSync> DidChangeEvent;

    protected const byte XOR_BIT8 = 0x7D;
    protected const ushort XOR_BIT16 = 0x7D7D;
    protected const uint XOR_BIT32 = 0x7D7D7D7D;
    protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

    private int _ClassCode;
    public int ClassCode
    {
        get { return _ClassCode ^ (int)XOR_BIT32; }
        set { _ClassCode = value ^ (int)XOR_BIT32; }
    }
    public string PlayerName { get; protected set; }
    private int _PlayerIcon;
    public int PlayerIcon
    {
        get { return _PlayerIcon ^ (int)XOR_BIT32; }
        set { _PlayerIcon = value ^ (int)XOR_BIT32; }
    }
    private int _TutorialCount;
    public int TutorialCount
    {
        get { return _TutorialCount ^ (int)XOR_BIT32; }
        set { _TutorialCount = value ^ (int)XOR_BIT32; }
    }
    private int _IsTutorialEnd;
    public int IsTutorialEnd
    {
        get { return _IsTutorialEnd ^ (int)XOR_BIT32; }
        set { _IsTutorialEnd = value ^ (int)XOR_BIT32; }
    }
    private int _Gp;
    public int Gp
    {
        get { return _Gp ^ (int)XOR_BIT32; }
        set { _Gp = value ^ (int)XOR_BIT32; }
    }
    private int _Level;
    public int Level
    {
        get { return _Level ^ (int)XOR_BIT32; }
        set { _Level = value ^ (int)XOR_BIT32; }
    }
    private int _Exp;
    public int Exp
    {
        get { return _Exp ^ (int)XOR_BIT32; }
        set { _Exp = value ^ (int)XOR_BIT32; }
    }
    private int _FameLevel;
    public int FameLevel
    {
        get { return _FameLevel ^ (int)XOR_BIT32; }
        set { _FameLevel = value ^ (int)XOR_BIT32; }
    }
    private int _FameExp;
    public int FameExp
    {
        get { return _FameExp ^ (int)XOR_BIT32; }
        set { _FameExp = value ^ (int)XOR_BIT32; }
    }
    private int _NowHp;
    public int NowHp
    {
        get { return _NowHp ^ (int)XOR_BIT32; }
        set { _NowHp = value ^ (int)XOR_BIT32; }
    }
    private int _MaxHp;
    public int MaxHp
    {
        get { return _MaxHp ^ (int)XOR_BIT32; }
        set { _MaxHp = value ^ (int)XOR_BIT32; }
    }
    private ulong _HealingHpDate;
    public ulong HealingHpDate
    {
        get { return _HealingHpDate ^ (ulong)XOR_BIT64; }
        set { _HealingHpDate = value ^ (ulong)XOR_BIT64; }
    }
    private int _MaxCard;
    public int MaxCard
    {
        get { return _MaxCard ^ (int)XOR_BIT32; }
        set { _MaxCard = value ^ (int)XOR_BIT32; }
    }
    private int _NowCard;
    public int NowCard
    {
        get { return _NowCard ^ (int)XOR_BIT32; }
        set { _NowCard = value ^ (int)XOR_BIT32; }
    }
    private int _NowFriend;
    public int NowFriend
    {
        get { return _NowFriend ^ (int)XOR_BIT32; }
        set { _NowFriend = value ^ (int)XOR_BIT32; }
    }
    private int _MaxFriend;
    public int MaxFriend
    {
        get { return _MaxFriend ^ (int)XOR_BIT32; }
        set { _MaxFriend = value ^ (int)XOR_BIT32; }
    }
    private int _NormalTicketCount;
    public int NormalTicketCount
    {
        get { return _NormalTicketCount ^ (int)XOR_BIT32; }
        set { _NormalTicketCount = value ^ (int)XOR_BIT32; }
    }
    private int _SpecialTicketCount;
    public int SpecialTicketCount
    {
        get { return _SpecialTicketCount ^ (int)XOR_BIT32; }
        set { _SpecialTicketCount = value ^ (int)XOR_BIT32; }
    }
    private int _ColosseumTicketCount;
    public int ColosseumTicketCount
    {
        get { return _ColosseumTicketCount ^ (int)XOR_BIT32; }
        set { _ColosseumTicketCount = value ^ (int)XOR_BIT32; }
    }
    private int _UrHuntMissedCount;
    public int UrHuntMissedCount
    {
        get { return _UrHuntMissedCount ^ (int)XOR_BIT32; }
        set { _UrHuntMissedCount = value ^ (int)XOR_BIT32; }
    }
    private int _Coin;
    public int Coin
    {
        get { return _Coin ^ (int)XOR_BIT32; }
        set { _Coin = value ^ (int)XOR_BIT32; }
    }
    private int _Medal;
    public int Medal
    {
        get { return _Medal ^ (int)XOR_BIT32; }
        set { _Medal = value ^ (int)XOR_BIT32; }
    }
    private int _CoinPresented;
    public int CoinPresented
    {
        get { return _CoinPresented ^ (int)XOR_BIT32; }
        set { _CoinPresented = value ^ (int)XOR_BIT32; }
    }
    private int _CoinPurchased;
    public int CoinPurchased
    {
        get { return _CoinPurchased ^ (int)XOR_BIT32; }
        set { _CoinPurchased = value ^ (int)XOR_BIT32; }
    }

    /// <summary>
    /// Slot order is the wire layout, with the name string in slot 1 and the only 64-bit value,
    /// HealingHpDate, in slot 12. A short or mistyped array throws partway through and leaves the
    /// earlier fields set. Listeners hear of a parse only if the caller then calls SendChangeEvent.
    /// </summary>
    public void Parse(object[] obj)
    {
        ClassCode = System.Convert.ToInt32(obj[0]);
        PlayerName = System.Text.Encoding.UTF8.GetString(obj[1] as byte[]);
        PlayerIcon = System.Convert.ToInt32(obj[2]);
        TutorialCount = System.Convert.ToInt32(obj[3]);
        IsTutorialEnd = System.Convert.ToInt32(obj[4]);
        Gp = System.Convert.ToInt32(obj[5]);
        Level = System.Convert.ToInt32(obj[6]);
        Exp = System.Convert.ToInt32(obj[7]);
        FameLevel = System.Convert.ToInt32(obj[8]);
        FameExp = System.Convert.ToInt32(obj[9]);
        NowHp = System.Convert.ToInt32(obj[10]);
        MaxHp = System.Convert.ToInt32(obj[11]);
        HealingHpDate = System.Convert.ToUInt64(obj[12]);
        MaxCard = System.Convert.ToInt32(obj[13]);
        NowCard = System.Convert.ToInt32(obj[14]);
        NowFriend = System.Convert.ToInt32(obj[15]);
        MaxFriend = System.Convert.ToInt32(obj[16]);
        NormalTicketCount = System.Convert.ToInt32(obj[17]);
        SpecialTicketCount = System.Convert.ToInt32(obj[18]);
        ColosseumTicketCount = System.Convert.ToInt32(obj[19]);
        UrHuntMissedCount = System.Convert.ToInt32(obj[20]);
        Coin = System.Convert.ToInt32(obj[21]);
        Medal = System.Convert.ToInt32(obj[22]);
        CoinPresented = System.Convert.ToInt32(obj[23]);
        CoinPurchased = System.Convert.ToInt32(obj[24]);
    }

    public void SendChangeEvent()
    {
        if (DidChangeEvent != null)
            DidChangeEvent(this);
    }

    
    #region MACRO MASK CALCULATION
    // ===================================
    //
    // == 検索ID計算のマスク table及び高速計算
    //
    // ==================================
    private static readonly ulong[] SearchCalcuMaskTable = {
            (ulong)0x00000000,
            (ulong)0x00000000,
            (ulong)0x00000000,
            (ulong)0x00000000,
            (ulong)0x00000000,
            (ulong)0x00000000,
            (ulong)0x00000000,
            (ulong)0x00000000,
            (ulong)0x00000000,
            (ulong)0x00000000,
            (ulong)0x00000000,
            (ulong)0x00000000
        };

    // PlayerIDからSearchIDの算出
    public static ulong PlayerIDToSearchID(int playerId)
    {
        // The id is shifted left four bits and XORed with three consecutive mask entries chosen by
        // its last decimal digit. It is then trimmed to 32 bits with the low nibble cleared, and a
        // permuted digit is placed in that nibble. For playerId 123, index is 3 and convList[3] is
        // 4, so the result ends in hex digit 4.
        ulong[] maskList = SearchCalcuMaskTable;
        uint[] convList = new uint[] { 1, 3, 9, 4, 2, 6, 7, 5, 8, 0 };
        // For a non-negative id, index is 0 to 9 and the reads go up to maskList[index + 2],
        // inside the 12-entry table. A negative id gives a negative remainder, and the array read
        // throws IndexOutOfRangeException.
        int index = playerId % 10;
        ulong result = (ulong)playerId << 4;
        result ^= maskList[index];
        result ^= maskList[index + 1];
        result ^= maskList[index + 2];
        // Clearing the low nibble drops whatever the masks put there, so adding a value below 10
        // sets that nibble exactly. Bits above 31 are dropped as well, so only the low 28 bits of
        // playerId survive.
        result &= 0xFFFFFFF0;
        result += convList[index];
        return (uint)result;
    }

    // SearchIDからPlayerIDの算出
    public static int SearchIDToPlayerID(ulong searchId)
    {
        ulong[] maskList = SearchCalcuMaskTable;
        // Inverse of the forward permutation: the forward table maps digit 3 to 4, and this one
        // maps 4 back to 3.
        uint[] convList = new uint[] { 9, 0, 4, 1, 3, 7, 5, 6, 8, 2 };

        uint index = (uint)searchId & 0xF;
        // A low nibble of 10 to 15 can never come from PlayerIDToSearchID, so such ids yield -1.
        if (index >= 10)
        {
            return -1;
        }
        index = convList[index];
        ulong result = searchId;
        // XORing the same three entries again cancels the forward masking, since the order of XORs
        // does not matter. After the 32-bit trim and the shift right by four, any id from 0 to
        // 2^28 - 1 comes back unchanged.
        result ^= maskList[index + 2];
        result ^= maskList[index + 1];
        result ^= maskList[index];
        result &= 0xFFFFFFFF;
        // The top four bits are always zero after the shift, so the int cast is never negative.
        uint playerId = (uint)(result >> 4);

        return (int)playerId;
    }

    #endregion

    #region スタミナ変換

    //! サーバ同期時刻から実体力を算出
    public int ActionPointWithRecovery
    {
        get
        {
            // Whole recovery steps since HealingHpDate: the ulong difference is cast to int before
            // the division, so 600 elapsed seconds give 3 steps.
            int restHealSec = (int)(ZALDENEXNetManager.SharedInstance.ServerTime - HealingHpDate) / 180;

            // At or below the cap, points grow by one per step and are clamped to 0..MaxHp: NowHp
            // 5, MaxHp 20 and 3 steps give 8, and 20 steps would stop at 20. Above the cap no
            // recovery is added, and the stored value is clamped to 0..999.
            if (NowHp <= MaxHp)
            {
                return Mathf.Clamp(NowHp + restHealSec, 0, MaxHp);
            }
            else
            {
                return Mathf.Clamp(NowHp, 0, 999);
            }
        }
    }

    //! 実体力が全回復する時刻[Sec]
    public ulong FullRecoveryTimeOfActionPoint
    {
        get
        {
            // Missing points times 180 seconds, added to the anchor: MaxHp 20 and NowHp 5 give
            // 2700 seconds after HealingHpDate. It uses the stored NowHp, so the result is
            // measured from the anchor rather than from now.
            ulong recoveryContainSec = (ulong)((MaxHp - NowHp) * 180);
            return (HealingHpDate + recoveryContainSec);
        }
    }

    //! 体力の最大値を持ってるか
    public bool IsFullRecoveryOfActionPoint
    {
        get
        {
            // Compares stored values only, so it stays false while time-based recovery has already
            // reached the cap but NowHp has not yet been updated.
            return (NowHp >= MaxHp);
        }
    }
    //! 体力の1ロート回復にかかる秒数。
    public float RestRecoverySec
    {
        get
        {
            ulong fullRecoveryTime = FullRecoveryTimeOfActionPoint;
            ulong currentTime = ZALDENEXNetManager.SharedInstance.ServerTime;
            if (fullRecoveryTime < currentTime)
            {
                return 0;
            }
            // Time left until full, taken modulo one 180-second step, is the wait for the next
            // point: full at 1000 and now at 730 leave 270, so 90 is returned.
            long a = (long)(((long)fullRecoveryTime - (long)currentTime));
            long b = a % 180;
            
            return b;
        }
    }

    //! 復帰開始時間を強制的に更新する
    public void ResetHealingActionTime()
    {
        // Moves the anchor forward by whole elapsed steps only and keeps the partial step: an
        // anchor of 1000 and a server time of 1400 give 2 steps, so the anchor becomes 1360 and 40
        // seconds still count toward the next point.
        int healingCount = (int)(ZALDENEXNetManager.SharedInstance.ServerTime - HealingHpDate) / 180;
        this.HealingHpDate += (ulong)healingCount * 180;
    }
    #endregion

    public void UpdateFrom(RocPlayerHp rocPlayerHp)
    {
        // Replaces all three stamina values together so the recovery math sees a matching anchor;
        // the int HealingHpDate from RocPlayerHp is widened to ulong. No event is raised.
        this.NowHp = rocPlayerHp.NowHp;
        this.MaxHp = rocPlayerHp.MaxHp;
        this.HealingHpDate = (ulong)rocPlayerHp.HealingHpDate;
    }

    public void UpdateFrom(RocMissionStep rocMissionStep)
    {
        // Takes stamina, card and friend limits from a mission step without raising
        // DidChangeEvent; NowCard and NowFriend are left unchanged.
        this.NowHp = rocMissionStep.NowHp;
        this.MaxHp = rocMissionStep.NowMaxHp;
        this.HealingHpDate = rocMissionStep.HealingHpDate;

        this.MaxCard = rocMissionStep.NowMaxCard;
        this.MaxFriend = rocMissionStep.NowMaxFriend;
    }

    public void UpdateFrom(RocPointInfo ro)
    {
        this.UpdateFromPointValueInfo(ro.Type, ro.NowPoint, ro.OldPoint);
    }

    public void UpdateFrom(RocValueInfo ro)
    {
        this.UpdateFromPointValueInfo(ro.Type, ro.NowValue, ro.OldValue);
    }

    /// <summary>
    /// Only the NowHp point type is applied; any other type is logged as an error and ignored.
    /// DidChangeEvent fires in both cases.
    /// </summary>
    private void UpdateFromPointValueInfo(int type, int nowPoint, int oldPoint)
    {
        switch (type)
        {
            case (int)eRocPlayerPoint.NowHp:
                // Advancing the anchor first means steps that elapsed before this update are not
                // added on top of the new NowHp by ActionPointWithRecovery.
                this.ResetHealingActionTime();
                this.NowHp = nowPoint;
                break;
            default:
                Debug.LogError("未知の値：" + type);
                break;
        }
        this.SendChangeEvent();
    }

    public void UpdateFrom(RocGainPresentInfo ro)
    {
    }

    public void UpdateFromGainYPValue(int gainYP)
    {
        this.SendChangeEvent();
    }

    public void UpdateFrom(NetCommand cmd, RocFriendInfo ro)
    {
        this.SendChangeEvent();
    }

    public void UpdateFromCommand(NetCommand cmd)
    {
    }

}
}
