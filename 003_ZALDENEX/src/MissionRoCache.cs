/*
 * Holds map communication responses in four first-in, first-out queues while caching is enabled,
 * so a consumer can pick them up later. Each Cache overload stores its response only while
 * isEnabled is true and returns that flag, so the caller learns whether the response was kept. The
 * constructor and Clear both empty every queue and switch caching off, so isEnabled must be set to
 * true again before anything is stored. GetMissionQ and GetPlayerQ then dequeue the stored
 * responses one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using ZALDENEX.Net;

public class MissionRoCache {

    Queue<RocMission> m_RoMissionQ = new Queue<RocMission>();
    Queue<RocMissionStep> m_RoStepQ = new Queue<RocMissionStep>();
    Queue<RocMissionHexinfo> m_RoHexInfoQ = new Queue<RocMissionHexinfo>();
    Queue<RocPlayerHp> m_RoPlayerHp = new Queue<RocPlayerHp>();

    public MissionRoCache() {
        Clear();
    }

    public bool isEnabled { get; set; }
    /// <summary>
    /// The player HP queue is not counted here, so a pending HP entry on its own reports false.
    /// </summary>
    public bool isContains { get { return isMissionQ == true || isStepQ == true || isHexInfoQ == true; } }
    public bool isMissionQ { get { return 0 < this.m_RoMissionQ.Count; } }
    public bool isStepQ { get { return 0 < this.m_RoStepQ.Count; } }
    public bool isHexInfoQ { get { return 0 < this.m_RoHexInfoQ.Count; } }
    public bool isPlayerHpQ { get { return 0 < this.m_RoPlayerHp.Count; } }

    /// <summary>
    /// マップ通信応答結果のキャッシュ
    /// </summary>
    public bool Cache(RocMissionStep ro) {
        if (isEnabled == true)
            m_RoStepQ.Enqueue(ro);
        return isEnabled;
    }
    public bool Cache(RocMissionHexinfo ro) {
        if (isEnabled == true)
            m_RoHexInfoQ.Enqueue(ro);
        return isEnabled;
    }
    public bool Cache(RocMission ro) {
        if (isEnabled == true)
            m_RoMissionQ.Enqueue(ro);
        return isEnabled;
    }
    public bool Cache(RocPlayerHp ro) {
        if (isEnabled== true) {
            // Emptying the queue before enqueueing keeps at most one HP entry, always the most
            // recent one.
            m_RoPlayerHp.Clear();
            m_RoPlayerHp.Enqueue(ro);
        }
        return isEnabled;
    }

    /// <summary>
    /// マップ通信応答結果キャッシュのClear
    /// </summary>
    public void Clear() {
        isEnabled = false;

        m_RoMissionQ.Clear();
        m_RoStepQ.Clear();
        m_RoHexInfoQ.Clear();
        m_RoPlayerHp.Clear();
    }

    /// <summary>
    /// マップ通信応答結果の取得
    /// AppMissionMapManager.Inst.PlayerReq
    /// </summary>
    public bool GetMissionQ(ref RocMission mission, ref RocMissionStep step, ref RocMissionHexinfo hexInfo) {
        bool ret = false;
        // Each argument works as a request flag: a slot is filled only when the caller passes a
        // non-null object and that queue has an entry, and null arguments leave their queue
        // untouched. The method returns true if at least one of the three was dequeued.
        if (mission != null && isMissionQ == true) {
            mission = m_RoMissionQ.Dequeue();
            ret = true;
        }
        if (step != null && isStepQ == true) {
            step = m_RoStepQ.Dequeue();
            ret = true;
        }
        if (hexInfo != null && isHexInfoQ == true) {
            hexInfo = m_RoHexInfoQ.Dequeue();
            ret = true;
        }
        return ret;
    }
    /// <summary>
    /// プレイヤー情報の取得
    /// AppMissionMapManager.Inst.PlayerReq
    /// </summary>
    public bool GetPlayerQ(ref RocPlayerHp player) {
        bool ret = false;

        // Unlike GetMissionQ, the variable may be null: SyncCache passes one to receive the HP.
        if (isPlayerHpQ == true) {
            player = m_RoPlayerHp.Dequeue();
            ret = true;
        }

        return ret;
    }

}
