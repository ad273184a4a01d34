using UnityEngine;

/// <summary>
/// 開始演出モデル
/// </summary>
public class UIMHViewEffectModel
{
  /// <summary>
  /// コンストラクタ
  /// </summary>
  public UIMHViewEffectModel(bool isMaster)
  {
    IsMasterClient = isMaster;
    IsCompleteSync = false;
  }

  /// <summary>
  /// マスタークライアントかどうか
  /// </summary>
  public bool IsMasterClient { get; private set; }

  /// <summary>
  /// 終了演出描画が完了しているかどうか
  /// </summary>
  public bool IsCompleteSync { get; private set; }

  /// <summary>
  /// 移動距離
  /// </summary>
  public float MovePointbyFrameY { get; private set; }
  public float MovePointbyFrameZ { get; private set; }
  /// <summary>
  /// 破棄用
  /// </summary>
  public void Dispose()
  {
  }

  /// <summary>
  /// 描画終了を設定
  /// </summary>
  public void SetCompleteSync()
  {
    IsCompleteSync = true;
  }

  /// <summary>
  /// 描画終了を消去
  /// </summary>
  public void ResetCompleteSync()
  {
    IsCompleteSync = false;
  }
  /// <summary>
  /// プレイヤーが歩く時のカメラ動作計算
  /// </summary>
  public void CalcMoveDistance(float time,float height,float walk_Bounce_Rate,
                          float walkCount,float walkSpeed)
  {
    // Phase of the bounce; at walkCount 2 and time 1 it is 360*2*1/270*π, about 8.38 rad.
    float ang = 360f * walkCount * time / 270f * Mathf.PI;//進行角度 : 進行度 0.5m 　270f = 秒数
    // With the default height 100, sin(100π) is 0 up to float error, so the offset is about 0.
    float a = Mathf.Abs(Mathf.Sin(height * Mathf.PI));
    // -cos starts at -1, so the camera begins one bounce rate below base height and rises from
    // there.
    MovePointbyFrameY = (Mathf.Cos(ang) * -1.0f + a) * walk_Bounce_Rate;
    // Forward z grows linearly; at walkSpeed 3 it reaches 3 after one second.
    MovePointbyFrameZ = time * walkSpeed;
  }
}//class
