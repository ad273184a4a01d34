/*
 * Holds one party member's display data: name, icon, player ID, and leader and rank flags. Both
 * filling constructors set MyselfFlag by comparing the player ID with the local player's ID from
 * GameMng; the copying constructor recomputes it rather than copying it. DummyInit fills
 * placeholder values from an index.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;



public class MultiPlayMemberInfo {

    public MultiPlayMemberInfo(string playerName, int iconID, int playerID ,bool isLeader,bool isDeathRank) {
        m_MemberName = playerName;
        m_IconID = iconID;
        m_PlayerId = playerID;
        m_MyselfFlag = (GameMng.Inst.PlayerInfo.PlayerID == playerID);
        m_LeaderFlag = isLeader;
        m_DeathLank = isDeathRank;

    }

    public MultiPlayMemberInfo(MultiPlayMemberInfo player)
    {
        m_MemberName = player.MemberName;
        m_IconID = player.IconID;
        m_PlayerId = player.PlayerId;
        m_MyselfFlag = (GameMng.Inst.PlayerInfo.PlayerID == player.PlayerId);
        m_LeaderFlag = player.LeaderFlag;
        m_DeathLank = player.DeathLank;

    }

    public MultiPlayMemberInfo() { }

    public string MemberName { get { return this.m_MemberName; } }
    public int PlayerId { get { return this.m_PlayerId; } }
    public int IconID { get { return this.m_IconID; } }
    public bool LeaderFlag{ get{ return this.m_LeaderFlag ; } }
    public bool MyselfFlag{ get{ return this.m_MyselfFlag; } }
    public bool DeathLank{ get{ return this.m_DeathLank; } }

    private string m_MemberName = null;
    private int m_PlayerId;
    private int m_IconID;
    private bool m_LeaderFlag = false;
    private bool m_MyselfFlag = false;
    private bool m_DeathLank = false;

    private int m_index;

    public void DummyInit(int Index) {

        m_index = Index;
        m_MemberName = "MemberName" + Index.ToString();

        m_IconID = 251658256 + m_index;

        // Only indices leaving remainder 2 when divided by 4 (2, 6, 10 and so on) become the local
        // player, and the same ones become leader.
        if (Index%4 == 2) {
            m_MyselfFlag = true;
        }
        else {
            m_MyselfFlag = false;
        }

        if (Index%4 == 2) {
            m_LeaderFlag = true;
        }
        else {
            m_LeaderFlag = false;
        }

        // For the local-player slot, the placeholder name and icon are replaced by the real
        // player's.
        if (m_MyselfFlag) {
            m_MemberName = GameMng.Inst.PlayerInfo.Name;
            m_IconID = GameMng.Inst.PlayerInfo.PlayerIcon;
        }

    }

}
