/*
 * Tracks the current and maximum wave numbers and the set of defeated enemy indices in the current
 * wave. From these it derives the remaining-gauge ratio and a 0 to 2 threshold tier, and it
 * returns a message id only on the call where the tier changes. Enemy counts, thresholds and
 * message ids come from the hunt's current wave info, captured in AddWave or fetched lazily while
 * it is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// WAVE表示モデル
/// </summary>
[System.Serializable]
public class UIMHWaveModel
{
  private int _MaxWave = 0;
  private int _WaveNum = 0;
  /// <summary>
  /// Only ClearKillCountInWave creates this list, so it must run before IncKillCountInWave,
  /// GetWaveProgress or CheckDivChangeMessageID.
  /// </summary>
  private List<byte> _KilledIndexAllay;

  //アレイのカウント時に参照する敵データ一覧はMultiPlayInfo.HuntInfo.CurrentWaveに参照する事に変更
  //疑似スポーン後にCurrentWaveの更新が入るのでアタッチのタイミングは注意。
  private MultiPlayWaveInfo _CurrentWaveInfo;
  /// <summary>
  /// Holds the tier returned on the previous check, so a change can be detected.
  /// </summary>
  private int _CurrentDiv = 0;              //情報を注視している減りにチェックしているDIV番号

  //-------------------------------------------------------------------
  //ゲッター
  //-------------------------------------------------------------------
  public int _maxWave { get { return _MaxWave; } private set { _MaxWave = value; } }
  public int _waveNum { get { return _WaveNum; } private set { _WaveNum = value; } }
  /// <summary>
  /// Becomes true once the wave number reaches or passes the maximum. Right after Init both are 0,
  /// so it is true.
  /// </summary>
  public bool _IsWaveEnd { get { return _WaveNum >= _MaxWave; } }

  public void Init()
  {
    _MaxWave = 0;
    _WaveNum = 0;

    // Init resets the tier but leaves the kill list and the wave info untouched.
    _CurrentDiv = 0;
  }

  /// <summary>
  /// 最大WAVE数を設定
  /// </summary>
  public void SetMaxWave(int maxWave)
  {
    _maxWave = maxWave;
  }

  /// <summary>
  /// WAVE進行
  /// </summary>
  public void AddWave( int waveCount )
  {
    // Stores an absolute wave number rather than adding to the current one.
    _waveNum = waveCount;
    
    //新しいWAVEに差し替わった時
    //カーソルKey配列更新
    _CurrentWaveInfo = GameMng.Inst.MultiPlayInfo.HuntInfo.CurrentWave;
  }

  /// <summary>
  /// 討伐した数
  /// </summary>
  public void IncKillCountInWave(Byte[] index)
  {
    // Indices already in the list are skipped, so repeated reports of the same enemy count once.
    // Byte keys allow at most 256 distinct entries.
    for (int i = 0; i < index.Length; ++i) {
      //重複しない形でKeyを入れる
      if (_KilledIndexAllay.Contains(index[i]) == false) {
        _KilledIndexAllay.Add(index[i]);
      }
    }
  }

  /// <summary>
  /// 討伐した数をクリア
  /// </summary>
  public void ClearKillCountInWave()
  {
    _KilledIndexAllay = new List<byte>();
    _KilledIndexAllay.Clear();
  }  

  /// <summary>
  /// 討伐した数
  /// </summary>
  public float GetWaveProgress()
  {
    // Fetched lazily here because the current wave info can still be null when AddWave runs.
    if (_CurrentWaveInfo == null)
    {
      _CurrentWaveInfo = GameMng.Inst.MultiPlayInfo.HuntInfo.CurrentWave;
    }

    //このタイミングで指定のDivに差し替わっている事を期待。
    if (_CurrentWaveInfo == null) { return 0.0f;}

    // A wave with zero enemies returns 0 instead of dividing by zero.
    if (_CurrentWaveInfo.EnemyCount == 0) { return 0.0f; }//0%回避(リトライ時に仕様が潜んでいる)
    //ゲージ計算
    float progress = (float)_KilledIndexAllay.Count;
    // Example: with 10 enemies and 3 defeated, the result is 1 - 3/10 = 0.7 of the gauge
    // remaining.
    progress = 1.0f - (progress / _CurrentWaveInfo.EnemyCount);
    return progress;
  }

  /// <summary>
  /// WAVE討伐進行で大量撃破があったらメッセージを出す為の情報チェック
  /// </summary>
  /// <returns>現在のWAVE討伐進行状態「0:通常状態、1:討伐数1到達、2:討伐数2到達」</returns>
  private int GetDivInWave()
  {
    if (_CurrentWaveInfo == null)
    {
      _CurrentWaveInfo = GameMng.Inst.MultiPlayInfo.HuntInfo.CurrentWave;
    }

    //このタイミングで指定のDivに差し替わっている事を期待。
    if (_CurrentWaveInfo == null) { return 0; }

    //データ上限値1(0指定の場合はDivが無いのでスルー)
    if (_CurrentWaveInfo.ConversionCount1 == 0) { return 0; }
    // A ConversionCount1 of 0 means there are no tiers, so the result stays 0.
    if (_KilledIndexAllay.Count < _CurrentWaveInfo.ConversionCount1) { return 0; }

    //データ上限値2
    if (_CurrentWaveInfo.ConversionCount2 == 0) { return 1; }//1-2で1にスルーチェンジ。
    // Example: with ConversionCount1 5 and ConversionCount2 8, 4 kills give 0, 5 to 7 kills give
    // 1, and 8 or more give 2.
    if (_KilledIndexAllay.Count < _CurrentWaveInfo.ConversionCount2) { return 1; }

    return 2;
  }

  /// <summary>
  /// WAVE討伐進行で大量撃破があったらメッセージを出す為の情報チェック
  /// </summary>
  /// <returns>ブレークしているメッセージ。なければ0</returns>
  public int CheckDivChangeMessageID()
  {
    //変更チェック
    var saveIndex = _CurrentDiv;//保存

    // The tier is updated on every call, so each milestone message is returned on only one call.
    _CurrentDiv = GetDivInWave();//獲得

    if (saveIndex != _CurrentDiv)
    {
      //出力防止ブレーク
      if( _CurrentDiv == 1 ){
        // A jump from 0 straight to 2 returns only MessageId2. A drop back to 0 after a clear
        // returns 0, which lets tier 1 fire again later.
        return _CurrentWaveInfo.MessageId1;
      }
      if (_CurrentDiv == 2)
      {
        return _CurrentWaveInfo.MessageId2;
      }
    }
    
    // Returns 0 when the tier is unchanged or has fallen back to 0.
    return 0;
  }  
}//class
