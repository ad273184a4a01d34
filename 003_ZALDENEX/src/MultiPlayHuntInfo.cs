/*
 * Holds the waves of one multiplayer hunt and hands them out one at a time. UpdateFrom (or
 * SetDummyData) fills a dictionary keyed by wave index from the parameter-table rows of an
 * operation. Each UpdateWaveInfo call then returns the next wave and advances WaveCounter, until
 * it returns null. MaxWaveCount and IsAllFinishWave read the same counter and dictionary, and
 * report 0 and true once Dispose has nulled the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;


public class MultiPlayHuntInfo
{
    /// <summary>
    /// Set by UpdateFrom or SetDummyData and used as the key for fetching that operation's wave
    /// table rows.
    /// </summary>
    private int _OperationID;
    private MultiPlayWaveInfo _CurrentWave;
    /// <summary>
    /// Keyed by wave_index; UpdateWaveInfo reads keys 0, 1, 2 and so on in order, using WaveCounter
    /// as the key.
    /// </summary>
    private Dictionary<int, MultiPlayWaveInfo> _WaveList;
    /// <summary>
    /// 現在のWaveカウンター
    /// </summary>
    /// <returns>The counter.</returns>
    public int WaveCounter { get; private set; }
    /// <summary>
    /// 現在のWaveInfo
    /// </summary>
    /// <returns>The current wave.</returns>
    public MultiPlayWaveInfo CurrentWave
    {
        get
        {
            return _CurrentWave;
        }
    }
    /// <summary>
    /// Waveの最大数
    /// </summary>
    /// <value>The max wave count.</value>
    public int MaxWaveCount
    {
        get
        {
            if (_WaveList == null)
            {
                return 0;
            }
            return _WaveList.Count;
        }
    }
    /// <summary>
    /// 全てのWaveが終了しているか
    /// </summary>
    /// <value><c>true</c> if all waves are finished; otherwise, <c>false</c>.</value>
    public bool IsAllFinishWave
    {
        get
        {
            if (_WaveList == null)
            {
                return true;
            }
            // With three waves, the counter reaches 3 after the third UpdateWaveInfo call, so this
            // becomes true.
            return WaveCounter >= _WaveList.Count;
        }
    }

    public MultiPlayHuntInfo()
    {
        WaveCounter = 0;
        _WaveList = new Dictionary<int, MultiPlayWaveInfo>();
        _WaveList.Clear();
    }

    public void Dispose()
    {
        WaveCounter = 0;
        _CurrentWave = null;
        if (_WaveList != null)
        {
            _WaveList.Clear();
            _WaveList = null;
        }
    }
    /// <summary>
    /// WaveInfoの更新
    /// </summary>
    /// <returns>The next wave info, or <c>null</c> if all waves are finished.</returns>
    public MultiPlayWaveInfo UpdateWaveInfo()
    {
        // The counter doubles as the dictionary key, so waves come out in key order starting at 0.
        if (WaveCounter >= _WaveList.Count)
        {
            return null;
        }
        // Post-increment reads the entry for the current counter and then advances it; with a
        // counter of 0 this returns wave 0 and leaves the counter at 1.
        _CurrentWave = _WaveList[WaveCounter++];
        return _CurrentWave;
    }

    public void UpdateFrom(int operationID, RocMultiplayWave[] roc)
    {
        _OperationID = operationID;

        // 全てのWaveInfo
        Tm_multiplay_wave_list[] waveInfos = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayWaveListArray(_OperationID);
        // Each server wave is compared with every table row that has the same wave_index. The
        // table row supplies the pattern id and the server wave supplies the enemies and drops.
        // Server waves with no matching row are skipped.
        foreach (RocMultiplayWave wave in roc)
        {
            for (int i = 0; i < waveInfos.Length; i++)
            {
                if (wave.WaveIndex != waveInfos[i].wave_index)
                {
                    continue;
                }
                // Dictionary.Add throws ArgumentException when the key already exists, so a wave
                // index matched twice, or a second call on a filled list, fails here.
                _WaveList.Add(wave.WaveIndex, new MultiPlayWaveInfo(waveInfos[i].wave_patern_id, wave.EnemyList, wave.DropRewardList));
            }
        }
    }

    public void SetDummyData()
    {
        // Builds every wave in this operation's table, with enemies and rewards generated locally
        // rather than taken from server data.
        _OperationID = 268436529;
        // 全てのWaveInfo
        Tm_multiplay_wave_list[] waveInfos = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayWaveListArray(_OperationID);
        for (int i = 0; i < waveInfos.Length; i++)
        {
            var param = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayWavePaternList(waveInfos[i].wave_patern_id);
            // 敵パーティの作成
            List<RocMultiplayEnemy> enemyList = new List<RocMultiplayEnemy>();
            int n = 0;
            // Creates enemy_cnt enemies with indexes 0 to enemy_cnt-1, all sharing the same enemy
            // id.
            for (int j = 0; j < param.enemy_cnt; j++)
            {
                RocMultiplayEnemy enemyParam = new RocMultiplayEnemy();
                enemyParam.EnemyIndex = n++;
                enemyParam.EnemyId = 855638032;
                enemyList.Add(enemyParam);
            }

            // ドロップ報酬の作成
            List<RocMultiplayReward> rewardList = new List<RocMultiplayReward>();
            n = 0;
            // Creates one reward per enemy, so rewards and enemies have equal counts and matching
            // indexes.
            for (int c = 0; c < param.enemy_cnt; c++)
            {
                RocMultiplayReward reward = new RocMultiplayReward();
                reward.RewardIndex = n++;
                // The int overload excludes the maximum, so rarity is 0, 1, 2 or 3.
                reward.Rarity = UnityEngine.Random.Range(0, 4);
                rewardList.Add(reward);
            }

            _WaveList.Add(waveInfos[i].wave_index, new MultiPlayWaveInfo(waveInfos[i].wave_patern_id, enemyList.ToArray(), rewardList.ToArray()));
        }
    }
}
