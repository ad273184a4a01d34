using UnityEngine;

/// <summary>
/// クエストタイマー制御用モデル
/// </summary>
public class UIMHTimerModel
{
    /// <summary>
    /// 5分(300秒)
    /// </summary>
    private const float MAX_TIME = 300.0f;
    //1秒のmsec
    private const float DITIG_CRTL = 1000.0f;
    //通算秒数（float）
    private float _NowTime;
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UIMHTimerModel()
    {
        // Start stopped and not ended, but force the full 300 seconds so RestTime and the slider
        // read full before StartTimer is called.
        IsValid = true;
        IsTimerStart = false;
        IsEndTime = false;
        SetTime(MAX_TIME, true);
    }
    /// <summary>
    /// タイマー制御が有効か取得・設定
    /// </summary>
    public bool IsValid { get; set; }
    /// <summary>
    /// タイマーが動作中かどうか
    /// </summary>
    public bool IsTimerStart { get; private set; }

    /// <summary>
    /// タイマーが終了しているかどうか
    /// </summary>
    public bool IsEndTime { get; private set; }

    /// <summary>
    /// 残り時間を取得する(msec)
    /// </summary>
    public int RestTime
    {
        // Rebuilt from the truncated parts, so 12.3456 s reads as 12*1000 + 345 = 12345 ms.
        get { return Sec * 1000 + Milliseconds; }
    }

    /// <summary>
    /// クリアした時間
    /// </summary>
    public int ClearTime { get { return (int)(MAX_TIME * 1000.0f) - RestTime; } }

    /// <summary>
    /// 秒を取得する
    /// </summary>
    public int Sec { get; private set; }

    /// <summary>
    /// ミリ秒を取得する
    /// </summary>
    public int Milliseconds { get; private set; }

    /// <summary>
    /// 自身のSliderValueの値を取得する
    /// </summary>
    public float SliderValue { get; private set; }

    /// <summary>
    /// 破棄用
    /// </summary>
    public void Dispose()
    {
    }
    /// <summary>
    /// 更新処理
    /// </summary>
    public void Update()
    {
        // Not forced, so the frame tick is ignored while stopped or after the end.
        SetTime(_NowTime - Time.deltaTime);
    }
    /// <summary>
    /// タイマーを開始する
    /// </summary>
    public void StartTimer()
    {
        StartTimer(MAX_TIME);
    }
    /// <summary>
    /// タイマーを指定した時間から開始する
    /// </summary>
    /// <param name="time">初期化値(sec)</param>
    public void StartTimer(float time)
    {
        IsTimerStart = true;
        IsEndTime = false;
        SetTime(time, false);
    }
    /// <summary>
    /// タイマーを再開する
    /// </summary>
    public void ResumeTimer()
    {
        IsTimerStart = true;
    }
    /// <summary>
    /// タイマーを止める
    /// </summary>
    public void StopTimer()
    {
        IsTimerStart = false;
    }
    /// <summary>
    /// 残り時間を指定した値に強制的に設定する
    /// </summary>
    /// <param name="time">設定する残り時間(msec)</param>
    public void ReviseTimer(int time)
    {
        // Forced, so this applies even when stopped or ended; 45500 ms becomes 45.5 s, clamped
        // into 0..300.
        SetTime(time / DITIG_CRTL, true);
    }

    /// <summary>
    /// クリア状態にする
    /// </summary>
    public void SetClear()
    {
        IsTimerStart = false;
        IsEndTime = true;
    }

    /// <summary>
    /// ダメージを設定する
    /// </summary>
    public void SetDamage(float damage)
    {
        // Damage is in seconds and, like Update, is dropped while stopped or ended.
        SetTime(_NowTime - damage);
    }

    /// <summary>
    /// 時間設定
    /// </summary>
    /// <param name="nowTime">残り時間</param>
    private void SetTime(float nowTime, bool isForce = false)
    {
        // Non-forced writes are dropped once ended or while stopped, so an ended timer stays ended
        // until StartTimer clears IsEndTime.
        if (isForce == false)
        {
            if ((IsEndTime == true) || (IsTimerStart == false))
            {
                return;
            }
        }
        // Clamp keeps negative results at 0 and anything above MAX_TIME at 300, so the slider
        // stays within 0..1.
        _NowTime = Mathf.Clamp(nowTime, 0, MAX_TIME);
        Sec = (int)_NowTime;
        // Fractional part in ms, e.g. 12.3456 s gives 345.
        Milliseconds = (int)((_NowTime * DITIG_CRTL) % DITIG_CRTL);
        SliderValue = (_NowTime / MAX_TIME);
        //タイマーが終了したら終了状態にする
        if (_NowTime <= 0.0f)
        {
            // Set only, never cleared here; reaching 0 through a forced write also ends the timer.
            IsEndTime = true;
        }
    }
}
