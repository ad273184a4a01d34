using System;
using UnityEngine;

/// <summary>
/// WAVE表示コントローラー
/// </summary>
public class UIMHWaveCtrl : MonoBehaviour
{
  [SerializeField]
  private UIMHWaveView _ViewL;
  [SerializeField]
  private UIMHWaveView _ViewR;

  private UIMHWaveView _View;
  /// <summary>
  /// Created with the instance, but its kill list exists only after ClearKillCountInWave.
  /// </summary>
  private UIMHWaveModel _Model = new UIMHWaveModel();

  /// <summary>
  /// コンストラクタ
  /// </summary>
  /// <param name="isRight">右に表示するか</param>
  /// <param name="camera2D">カメラ</param>
  /// <returns>自身のインスタンス</returns>
  public static UIMHWaveCtrl Open(bool isRight,Camera camera2D)
  {
    //Prefab取得
    var obj = UnityEngine.Object.Instantiate(
			MCSceneAssets.Load("MultiHunt/UIMH_Wave")) as GameObject;

    //Screenにセットしてコントローラーを取得
    UIMHWaveCtrl ctrl = obj.GetComponent<UIMHWaveCtrl>();
    // The prefab is not parented here; the caller places it.
    ctrl.Init(isRight, camera2D);

    return ctrl;
  }

  /// <summary>
  /// 破棄
  /// </summary>
  public void Dispose()
  {
    UnityEngine.Object.Destroy(gameObject);
  }

  //-------------------------------------------------------------------
  //以下、標準メソッド
  //-------------------------------------------------------------------

  /// <summary>
  /// 最大WAVE数を設定
  /// </summary>
  public void SetMaxWave(int maxWave)
  {
    _Model.SetMaxWave(maxWave);
    // Writes the label immediately; the shown count is not changed here.
    _View.dispUpdate(_Model);
  }

  //-------------------------------------------------------------------
  //以下、内部実装
  //-------------------------------------------------------------------
  /// <summary>
  /// 初期化
  /// </summary>
  /// <param name="isRight">右に表示するか</param>
  /// <param name="camera2D">カメラ</param>
  private void Init(bool isRight, Camera camera2D)
  {
    //モデル初期化
    _Model.Init();

    //右左のView切り替え
    _View = SwitchView(isRight);
    _View.Init(_Model, camera2D);
  }

  //-------------------------------------------------------------------
  /// <summary>
  /// 右左のViewを切り替え
  /// </summary>
  /// <param name="isRight">右がtrue</param>
  private UIMHWaveView SwitchView(bool isRight)
  {
    // Only the chosen side stays active; every later call goes to that one view.
    _ViewL.gameObject.SetActive(!isRight);
    _ViewR.gameObject.SetActive(isRight);

    var view = isRight ? _ViewR : _ViewL;
    return view;
  }

  //-------------------------------------------------------------------
  //以下、外部からのコール//

  /// <summary>
  /// 表示切り替え
  /// </summary>
  public void HideWave()
  {
    _View.Hide();
  }

  /// <summary>
  /// 表示切り替え
  /// </summary>
  public void DispWave()
  {
    _View.Disp();
  }

  /// <summary>
  /// WAVE進行
  /// </summary>
  public void AddWave( int waveCount )
  {
    _Model.AddWave(waveCount);
    _View.dispUpdate(_Model);
  }

  /// <summary>
  /// 現在のWaveを確認
  /// </summary>
  public int GetWave()
  {
    // Returns the value set by AddWave; it is not counted up.
    return _Model._waveNum;
  }

  /// <summary>
  /// 討伐した数
  /// </summary>
  public void IncKillCountInWave(Byte[] index)
  {
    // Throws if ClearKillCountInWave has not run first, because the list is created there.
    _Model.IncKillCountInWave(index);
  }

  /// <summary>
  /// 討伐した数
  /// </summary>
  public void ClearKillCountInWave()
  {
    _Model.ClearKillCountInWave();
    // Resets the gauge to full and hides the flash icon.
    _View.ProgressClear();
  }

  /// <summary>
  /// アップデート
  /// </summary>
  /// <returns>変更するメッセージのID0ならメッセージ表記しない</returns>
  public int ProgressUpdate()
  {
    //ゲージ値更新
    _View.ProgressUpdate(_Model.GetWaveProgress());

    //メッセージID取得
    int messageId = _Model.CheckDivChangeMessageID();

    return messageId;
  }
  //-------------------------------------------------------------------
  private void OnDestroy()
  { 
  }
}//class
