/*
 * Opens jingle objects (start, wave, clear, failure) at a point taken from the UI camera, forwards
 * their completion callbacks, shows a timed damage overlay, and moves the main camera for the
 * wave-end walk. Each Ready-style method opens a jingle and keeps a reference to it. The paired
 * method plays that jingle's finish, or calls the callback at once when nothing is stored, so a
 * waiting sequence is never left hanging.
 */
using System;
using UnityEngine;

/// <summary>
/// 開始演出ビュー
/// </summary>
public class UIMHViewEffectView : MonoBehaviour
{
  [SerializeField]
  private UIRed _DamageEffect;

  //リザルトカメラ動作用
  private Camera _MainCamera;
  private Vector3 _BaseCameraPos = new Vector3(0, 0, 0);

  //Component
  private MHJingleStart _ComStart;
  private MHJingleWave _ComWave;
  private MHJingleComplate _ComClear;
  private MHJingleFailed _ComFailure;

  //演出位置
  private Vector3 _EffectPos = Vector3.zero;

  /// <summary>
  /// 初期化
  /// </summary>
  public void Init(Camera uiCamera, Camera mainCamera)
  {
    // The jingles share the UI camera's x and y, with z fixed at -0.5.
    _EffectPos = uiCamera.transform.position;
    _EffectPos.z = -0.5f;
    _MainCamera = mainCamera;
    // The base position is captured once here, and ShowWaveEnd offsets from it.
    _BaseCameraPos = _MainCamera.transform.localPosition;
    _DamageEffect.Init();
  }

  /// <summary>
  /// 破棄用
  /// </summary>
  public void Dispose()
  {
    //連続してきた場合残ったままになるので、ここで消しておく
    _ComStart = null;
    _ComWave = null;
    _ComClear = null;
    _ComFailure = null;
    // FindObjectOfType searches the whole scene, and each block destroys only the first object of
    // that type it finds.
    var findStart = FindObjectOfType<MHJingleStart>();
    if( findStart != null ){
      Destroy( findStart.gameObject );
    }
    var findWave = FindObjectOfType<MHJingleWave>();
    if (findWave != null)
    {
      Destroy(findWave.gameObject);
    }
    var findClear = FindObjectOfType<MHJingleComplate>();
    if( findClear != null ){
      Destroy( findClear.gameObject );
    }
    var findFailure = FindObjectOfType<MHJingleFailed>();
    if( findFailure != null ){
      Destroy( findFailure.gameObject );
    }
  }


  /// <summary>
  /// プレイヤーダメージエフェクト
  /// </summary>
  public void ShowDamage(System.Action didEnd)
  {
    //SE
    SoundMng.Inst.SE.Play(SoundDefine.SE.SND4003);
    _DamageEffect.Visible();

    // Passes didEnd through the string overload of StartCoroutine.
    StartCoroutine("CheckDamageEffect", didEnd);
  }

  /// <summary>
  /// ゲームスタート演出
  /// </summary>
  public void ShowGameReady(Action didEnd)
  {
    _ComStart = MHJingleStart.Open();
    _ComStart.EntryDidEnd(didEnd);
    // The position is set after Open returns, so the jingle is moved onto the effect point once it
    // exists.
    _ComStart.transform.position = _EffectPos;
  }

  /// <summary>
  /// ゲームスタート演出
  /// </summary>
  public void ShowGameStart(Action didEnd)
  {
    if (_ComStart == null)
    {
      // With no stored jingle the callback fires immediately, so the caller's wait loop still
      // ends.
      if (didEnd != null) { didEnd(); }
    }
    else
    {
      _ComStart.PlayFinish(didEnd);
    }
  }
  /// <summary>
  /// ゲームウェーブ開始演出　
  /// </summary>
  public void ShowWaveReady(int max, int now, Action didEnd)
  {
    _ComWave = MHJingleWave.Open(max, now);
    _ComWave.EntryDidEnd(didEnd);
    _ComWave.transform.position = _EffectPos;
  }

  /// <summary>
  /// ゲームウェーブ終了演出　
  /// </summary>
  public void ShowWaveStart(Action didEnd)
  {
    if (_ComWave == null)
    {
      if (didEnd != null) { didEnd(); }
    }
    else
    {
      _ComWave.PlayFinish(didEnd);
    }
  }

  /// <summary>
  /// ウェーブ終了演出　カメラ演出
  /// </summary>
  public void ShowWaveEnd( float posY ,float posZ)
  {
    // Example: base (0, 2, -10) with posY 0.1 and posZ 1.5 gives (0, 2.1, 1.5). Y is added to the
    // base, while Z replaces the base z.
    _MainCamera.transform.localPosition = 
        new Vector3(_BaseCameraPos.x, _BaseCameraPos.y + posY, posZ);
  }

  /// <summary>
  /// クリア・ゲームオーバー演出
  /// </summary>
  public void ShowGameeClearReady(Action didEnd)
  {
    // The clear jingle takes its ready callback in Open, whereas start and wave register theirs
    // with EntryDidEnd.
    _ComClear = MHJingleComplate.Open(didEnd);
    _ComClear.transform.position = _EffectPos;
  }
  /// <summary>
  /// クリア演出
  /// </summary>
  public void ShowGameClear(Action didEnd)
  {
    if (_ComClear == null)
    {
      if (didEnd != null) { didEnd(); }
    }
    else
    {
      _ComClear.PlayFinish(didEnd);
    }
  }

  /// <summary>
  /// クリア・ゲームオーバー演出
  /// </summary>
  public void ShowGameFailureReady(Action didEnd)
  {
    _ComFailure = MHJingleFailed.Open(didEnd);
    _ComFailure.transform.position = _EffectPos;
  }

  /// <summary>
  /// ゲームオーバー演出
  /// </summary>
  public void ShowGameFailure(Action didEnd)
  {
    if (_ComFailure == null)
    {
      if (didEnd != null) { didEnd(); }
    }
    else
    {
      _ComFailure.PlayFinish(didEnd);
    }
  }

  //---------------------------------------------
  // 内部実装
  //---------------------------------------------
  private System.Collections.IEnumerator CheckDamageEffect(System.Action didEnd)
  {
    // The callback runs 0.05 s after the overlay appears, and the overlay hides 0.9 s after that,
    // about 0.95 s in total.
    yield return new WaitForSeconds(0.05f);

    if (didEnd != null) { didEnd(); }

    yield return new WaitForSeconds(0.9f);

    _DamageEffect.Invisible();
  }
}
