/*
 * Instantiates the effect prefab and runs each presentation sequence (game start, wave start,
 * wave-finish camera walk and game end) as a coroutine started by name. Each Set method stores its
 * callbacks in shared fields before starting its coroutine. The start and wave coroutines poll the
 * view's animation-finished flag and the model's sync flag, and report an error code every 10 s
 * while still waiting. Each coroutine then invokes the stored end callback once and clears it.
 * Because the callbacks live in shared fields, starting another sequence before one finishes
 * replaces them.
 */
using System;

using UnityEngine;

/// <summary>
/// ゲーム開始演出コントローラー
/// </summary>
public class UIMHViewEffectCtrl : MonoBehaviour
{
  /// <summary>
  /// 結果取得タイムアウト時間
  /// </summary>
  private const float WAIT_TIME_FOR_RESULT = 10.0f;

  [SerializeField]
  private UIMHViewEffectView _View;
  private UIMHViewEffectModel _Model;
  private SceneMultiHuntView _SceneView;

  private bool _IsSyncEnd;

  private int _WaveCount;
  private int _MaxWaveCount;

  /// <summary>
  /// These three public walk parameters are passed unchanged to the model's CalcMoveDistance on
  /// every frame of the wave-finish walk.
  /// </summary>
  public float Walk_Bounce_Rate = 0.098f;//バウンド量
  public float Walk_Count = 2.0f;//歩数
  public float Walk_Speed = 3f;//歩くスピード

  /// <summary>
  /// Walk_Time is both the fade-out duration and the length of the camera walk loop.
  /// </summary>
  private float Walk_Time = 1.0f;//時間
  private float Height = 100.0f;//1秒あたりの移動量

  /// <summary>
  /// _DidEnd is shared by the game-start, wave-start and wave-finish sequences. _DidError is used
  /// only while waiting for sync, and _DidEndWithAction only at game end.
  /// </summary>
  private Action _DidEnd;
  private Action<int> _DidError;
  private Action<Action> _DidEndWithAction;

  /// <summary>
  /// プログラム初期化
  /// </summary>
  public static UIMHViewEffectCtrl Open(SceneMultiHuntView SceneView, bool isMasterClient, Camera camera2D, Camera mainCamera)
  {
    //Prefab配置
    var obj = UnityEngine.Object.Instantiate(
			MCSceneAssets.Load("MultiHunt/UIMH_ViewEffect")) as GameObject;

    var result = obj.GetComponent<UIMHViewEffectCtrl>();
    // Init has to run before any Set method, because it creates _Model and initialises the view.
    result.Init(SceneView, isMasterClient, camera2D, mainCamera);

    //戻り値
    return result;
  }

  /// <summary>
  /// プログラム破棄用
  /// </summary>
  public void Dispose()
  {
    // Destroying the game object at the end also stops any coroutine still running on this
    // component.
    _DidEnd = null;

    if (_Model != null)
    {
      _Model.Dispose();
      _Model = null;
    }
    if (_View != null)
    {
      _View.Dispose();
      _View = null;
    }
    UnityEngine.Object.Destroy(this.gameObject);
  }

  /// <summary>
  /// プレイヤーダメージエフェクト
  /// </summary>
  public void SetDamage(Action didEnd)
  {
    _View.ShowDamage(didEnd);
  }

  /// <summary>
  /// 同期完了を設定します
  /// </summary>
  public void SetCompleteSync()
  {
    // Sets the flag that the game-start and wave-start waits need before they can end.
    _Model.SetCompleteSync();
  }
  /// <summary>
  /// 同期完了を解除します
  /// </summary>
  public void ResetCompleteSync()
  {
    // If this is not called before the next wave wait, the flag is still true from before and the
    // wait ends as soon as the animation does.
    _Model.ResetCompleteSync();
  }
  /// <summary>
  /// ゲーム開始演出
  /// </summary>
  public void SetGameStart(Action<int> didError, Action didEnd)
  {
    _IsSyncEnd = false;

    _DidEnd = didEnd;
    _DidError = didError;
    // The string overload looks the method up by name, so renaming the coroutine would stop it
    // from starting.
    StartCoroutine("ExecGameStart");
  }
  /// <summary>
  /// ウェーブ開始演出
  /// </summary>
  public void SetWaveStart(int waveCount, int maxWaveCount, Action<int> didError, Action didEnd)
  {
    _DidEnd = didEnd;
    _DidError = didError;
    _WaveCount = waveCount;
    _MaxWaveCount = maxWaveCount;
    StartCoroutine("ExecWaveStart");
  }
  /// <summary>
  /// ウェーブ終了演出
  /// </summary>
  public void SetWaveFinish(Action didEnd)
  {
    _DidEnd = didEnd;
    StartCoroutine("ExecWaveFinish");
  }

  /// <summary>
  /// ゲーム終了演出
  /// </summary>
  public void SetGameFinished(bool isClear, Action<Action> didEnd)
  {
    _DidEndWithAction = didEnd;
    // The string overload passes isClear as the coroutine's single argument.
    StartCoroutine("ExecGameFinish", isClear);
  }

  //---------------------------------------------
  // 内部実装
  //---------------------------------------------

  private void Init(SceneMultiHuntView SceneView, bool isMaster, Camera uiCamera, Camera mainCamera)
  {
    _Model = new UIMHViewEffectModel(isMaster);
    _View.Init(uiCamera, mainCamera);
    _SceneView = SceneView;
  }
  /// <summary>
  /// スタート演出コルーチン
  /// </summary>
  private System.Collections.IEnumerator ExecGameStart()
  {
    // Clears any previously received RPC flag first, so an old receipt cannot end this wait
    // immediately.
    _SceneView.ResetRecieveRPC();

    bool isAnimationEnd = false;
    // The lambda sets the local flag, which the loop below polls each frame.
    _View.ShowGameReady(() => isAnimationEnd = true);
    float time = 0;//タイマー
    // Keeps waiting until both the animation has ended and sync is complete, unless an RPC arrives
    // first.
    do
    {
      // Example: once 10 s have accumulated, code 9996 is reported and the timer resets, so
      // reports repeat every 10 s while waiting continues.
      if ((time >= WAIT_TIME_FOR_RESULT) && (_DidError != null))
      {
        _DidError(9996);
        time = 0;
      }
      // Uses AppMng.DeltaTime, whereas the finish coroutines use Time.deltaTime.
      time += AppMng.DeltaTime;
      // Receiving the RPC exits early, even if the animation or sync is unfinished.
      if (_SceneView.IsRecieveRPC())
      {
        break;
      }
      yield return null;
    } while (isAnimationEnd == false || _Model.IsCompleteSync == false);

    //マスター権利を渡したので永遠に来たらエラー。
    _DidError = null;

    // The local flag is reused for the second animation.
    isAnimationEnd = false;

    _View.ShowGameStart(() => isAnimationEnd = true);
    while (isAnimationEnd == false)
    {
      yield return null;
    }

    if (_DidEnd != null)
    {
      // Invoked and then cleared, so a sequence completes its callback at most once.
      _DidEnd();
      _DidEnd = null;
    }
  }

  /// <summary>
  /// ウェーブ開始演出コルーチン
  /// </summary>
  private System.Collections.IEnumerator ExecWaveStart()
  {
    bool isAnimationEnd = false;
    // Note the argument order: the maximum comes before the current wave.
    _View.ShowWaveReady(_MaxWaveCount, _WaveCount, () => isAnimationEnd = true);
    float time = 0;//タイマー
    do
    {
      if ((time >= WAIT_TIME_FOR_RESULT) && (_DidError != null))
      {
        _DidError(9997);
        time = 0;
      }
      time += AppMng.DeltaTime;
      // Unlike the game-start wait, there is no RPC exit here, only animation end plus sync.
      yield return null;
    } while (isAnimationEnd == false || _Model.IsCompleteSync == false);

    //マスター権利を渡したので永遠に来たらエラー。
    _DidError = null;

    isAnimationEnd = false;

    _View.ShowWaveStart(() => isAnimationEnd = true);
    while (isAnimationEnd == false)
    {
      yield return null;
    }

    if (_DidEnd != null)
    {
      _DidEnd();
      _DidEnd = null;
    }
  }

  /// <summary>
  /// ウェーブ終了演出
  /// </summary>
  private System.Collections.IEnumerator ExecWaveFinish()
  {
    // Pauses one second before the fade and the walk begin.
    yield return new WaitForSeconds(1.0f);//余韻
    GraphicsMng.Inst.Fade.Out(Walk_Time);
    SoundMng.Inst.SE.Play(SoundDefine.SE.SND1004);
    float timer = 0.0f;//タイマー
    do
    {
      // timer runs from 0 up to Walk_Time, and the model turns it into a vertical bob and a
      // forward Z position.
      _Model.CalcMoveDistance(timer, 
        Height, 
        Walk_Bounce_Rate,
        Walk_Count,
        Walk_Speed);
      // Y is applied as an offset from the camera's base position, while Z is applied as an
      // absolute local z.
      _View.ShowWaveEnd(_Model.MovePointbyFrameY,
        _Model.MovePointbyFrameZ
        );

      timer += Time.deltaTime;
      yield return null;
    } while (timer < Walk_Time);

    //時間が激しくかかるので残りHuntの終了後、このタイミングでガベージコレクター実行。
    System.GC.Collect(1);
    // A second one-second pause follows the walk, before completion is reported.
    yield return new WaitForSeconds(1.0f);//余韻

    if (_DidEnd != null)
    {
      // Puts the camera back to its base x and y with z set to 0, but only when a callback is
      // pending.
      _View.ShowWaveEnd(0,0);
      _DidEnd();
      _DidEnd = null;
    }
  }

  /// <summary>
  /// 終了演出コルーチン
  /// </summary>
  private System.Collections.IEnumerator ExecGameFinish(bool isClear)
  {
    float timer = 0.0f; // タイマー
    bool isAnimationEnd = false;

    if (isClear == true)
    {
      _View.ShowGameeClearReady(() => isAnimationEnd = true);
    }
    else
    {
      _View.ShowGameFailureReady(() => isAnimationEnd = true);
    }

    // Ends when the animation reports completion or after 10 s, whichever comes first. No error is
    // reported in this case.
    do
    {
      timer += Time.deltaTime;
      yield return null;
    } while (isAnimationEnd == false && timer <= WAIT_TIME_FOR_RESULT);

    if (_DidEndWithAction != null)
    {
      if (isClear == true)
      {
        // The caller receives an action that plays the final clear animation. The stored callback
        // is cleared only once that animation finishes, so it stays set if the caller never
        // invokes the action.
        _DidEndWithAction(() => _View.ShowGameClear(() => { _DidEndWithAction = null; }));
      }
      else
      {
        _DidEndWithAction(() => _View.ShowGameFailure(() => { _DidEndWithAction = null; }));
      }
    }
  }
}//class
