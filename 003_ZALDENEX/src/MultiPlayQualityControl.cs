/*
 * Tracks multiplayer hunt connection quality in a single GameObject that is kept across scene
 * loads. Callers bracket game phases with MeasurementStart or MeasurementTypeChange and
 * MeasurementEnd. Timed-out phases and disconnects become records in MultiPlayQualityData, and
 * Update samples the Photon ping once per second after PingStart. Send turns the records and the
 * ping average into short letter-coded strings and posts them to the server. The records are
 * cleared only after the server reports success. SendAndDispose sends once and then destroys the
 * instance, so the next access to Inst builds a fresh one.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiPlayQualityControl : MonoBehaviour
{
    /// <summary>
    /// Reading this goes through Inst, so it creates the singleton if there is none yet.
    /// </summary>
    static public MultiPlayQualityData QualityData { get { return Inst.m_QualityData; } }

    #region enum
    // クライアント切断理由
    public enum EDisconnectType
    { 
        /// <summary>
        /// Members hold character codes, so GetLossInfo can cast one to char to get its letter;
        /// None is 0 and is used on delay records.
        /// </summary>
        None,
        AttackToAlreadyDestroyedDM = 'Y',
        PopOverrap = 'Z',
        ExceptionOnConnect = 'A',                   // サーバに接続できないか、別の理由で接続失敗
        SecurityExceptionOnConnect = 'B',           // インターネット接続なしか、接続失敗
        DisconnectByClientTimeout = 'C',            // クライアント側のタイムアウト
        InternalReceiveException = 'D',             // 内部例外（サーバー）
        DisconnectByServerTimeout = 'E',            // サーバー側のタイムアウト
        DisconnectByServerLogic = 'F',              // サーバー側のロジック処理による切断
        DisconnectByServerUserLimit = 'G',          // サーバー側の理由による切断
        Exception = 'H',                            // 例外
        InvalidRegion = 'S',                                                        // 接続したRegionが解決に失敗した
        MaxCcuReached = 'T',                                                        // サーバー CCU 制限へ到達.
        InvalidAuthentication = 'U',                                                // Custom Authentication エラー (e.g. wrong id/code/etc).
        AuthenticationTicketExpired = 'V',                                          // 認証時に利用したクッキーの有効期限切れ
    };

    // マルチプレイ計測兼通信ログ種別
    public enum ELogType
    { 
        Disconnect,     // 切断ログ
        Delay,          // 遅延ログ
    };


    /// <summary>
    /// Each value is also an index into DMeasurementPtnString, which turns a pattern into its
    /// report letter; Max is an alias of HuntEnd.
    /// </summary>
    public enum EMeasurementPtn
    {
        None,           // 計測なしstart
        HuntStart,      // 1: HuntStart
        HuntNow,        // 2: HuntNow
        WaveChange,     // 3: WaveChange 
        PingLoss,       // 4: PingLoss
        HuntEnd,        // 5: HuntEnd
        Max = HuntEnd,
    };
    #endregion


    #region 構造体
    // 計測パターンの構造体
    public struct MultiPlayQualityDataStruct
    {
        public EMeasurementPtn  Ptn;                // 計測パターン
        public ELogType         LogType;            // ログ種別
        public EDisconnectType  DisconnectType;     // 切断種別(LogType＝切断ログの場合で有効値)
        public int              WaveCount;          // ウェーブ数

        public MultiPlayQualityDataStruct(EMeasurementPtn ptn, ELogType logType, EDisconnectType disconnectType,int waveCount)
        {
            Ptn = ptn;
            LogType = logType;
            DisconnectType = disconnectType;
            WaveCount=waveCount;
        }
    };
    #endregion

    #region 定数
    private const float DPingTimer = 1.0f;      // ping計測間隔（秒）
    private const int DPingSlow = 1000;         // ping平均がこれを超えると遅延と認める（ミリ秒）
    #region 計測時間
    private const float DHuntStartSlow = 10.0f; // 計測時間（秒）
    private const float DWaveChangeSlow = 8.0f; // 計測時間（秒)
    private const float DHuntEndSlow = 10.0f;   // 計測時間（秒）
    #endregion
    /// <summary>
    /// Index 0 (None) is a space, then HuntStart→A, HuntNow→B, WaveChange→C, PingLoss→P, HuntEnd→Z.
    /// </summary>
    private const string DMeasurementPtnString =" ABCPZ "; // パターン表示文字列
    #endregion



    #region メンバ変数
    
    // マルチプレイ品質管理データ
    public class MultiPlayQualityData
    {
        /// <summary>
        /// Update adds one sample per tick; Send divides PingTotal by PingCount to get the average.
        /// Success in Send does not reset these three.
        /// </summary>
        public int PingTotal;
        public int PingMax;
        public int PingCount;
        public List<MultiPlayQualityDataStruct> Data
        {
            get { return m_Data; }
        }
        private List<MultiPlayQualityDataStruct> m_Data;

        public MultiPlayQualityData()
        {
            m_Data = new List<MultiPlayQualityDataStruct>();
        }
        public void DataClear()
        {
            m_Data.Clear();
        }
    };
    private MultiPlayQualityData m_QualityData;

    private Timer m_PingTimer;                      // ping計測タイマー
    private EMeasurementPtn m_Ptn;                  // パターン
    /// <summary>
    /// Holds the DateTime.Now tick count from MeasurementStart, and 0 when no measurement is
    /// running; CheckLossTime subtracts it to get the elapsed time.
    /// </summary>
    private System.TimeSpan m_Span;                 // 経過時間計測用
    private bool m_isMeasurement;                   // 測定中かどうか
    /// <summary>
    /// Set by SendOnce and never cleared on this instance; only a new instance built after Dispose
    /// starts it as false again.
    /// </summary>
    private bool m_isOnceSendNow;                   // OnceSend実行中かどうか
    protected List<string> m_LogStock;

    /// <summary>
    /// Sent unchanged with Send's request; each stays 0 until SetOperationData is called.
    /// </summary>
    private int m_OperationId;
    private int m_LeaderId;
    private ulong m_StartTime;

    #endregion

    #region プロパティ
    // インスタンス取得
    static private MultiPlayQualityControl m_Inst=null;
    static public MultiPlayQualityControl Inst
    {
        get { return Create(); }
    }
    public bool isLogValid
    {
        // True when any record exists, or when the integer ping average is above 1000 ms, e.g.
        // total 5500 over 5 samples gives 1100.
        get { return QualityData.Data.Count != 0 || (m_QualityData.PingCount != 0 && m_QualityData.PingTotal/m_QualityData.PingCount>DPingSlow); }
    }
    #endregion

    #region メソッド群

    #region 初期化関連

    // インスタンス生成
    static private MultiPlayQualityControl Create()
    {
        if (m_Inst == null)
        {
            // Builds the instance on first access and runs Init on it once; later calls return the
            // cached component.
            GameObject prefab = Instantiate (MCSceneAssets.Load("MultiHunt/Hunt/MultiPlayQualityControl")) as GameObject;
            m_Inst = prefab.GetComponent<MultiPlayQualityControl>();
            m_Inst.Init();
        }
        return m_Inst;
    }

    // 初期化
    private void Init()
    {
        // Keeps the object across scene loads, so it lives until Dispose destroys it.
        DontDestroyOnLoad (gameObject);

        m_Ptn = EMeasurementPtn.None;
        m_isMeasurement = false;
        m_isOnceSendNow = false;
        m_LogStock = new List<string>();
        m_Span = new System.TimeSpan(0);
        m_QualityData = new MultiPlayQualityData();
    }
    #endregion

    /// <summary>
    /// Replaces any existing timer, which restarts the one-second sampling. Update takes no ping
    /// samples until this has been called.
    /// </summary>
    public void PingStart()
    {
        // ping計測開始
        m_PingTimer = new Timer(false);
        m_PingTimer.Set(DPingTimer);
    }

    public void SetOperationData( int operationId , int leaderId , ulong startTime )
    {
        m_OperationId = operationId;
        m_LeaderId = leaderId;
        m_StartTime = startTime;
    }

    public bool MeasurementStart(EMeasurementPtn ptn)
    {
        // Refuses a second start while a measurement is open, so the first start time is kept.
        if (m_isMeasurement)
        {
            Logging("マルチハント通信品質ログ：既に測定中");
            return false;
        }
        m_isMeasurement = true; // 測定フラグ
        // Stores the start as a raw tick count; CheckLossTime compares the current ticks against
        // it.
        m_Span = new System.TimeSpan(System.DateTime.Now.Ticks);// 計測開始時間記憶
        m_Ptn = ptn;
        Logging( "マルチハント通信品質ログ：測定開始 Type=" + DMeasurementPtnString.Substring( (int)ptn , 1 ) );
        return true;
    }
    
    /// <summary>
    /// Changes the pattern but not the start time, so the next CheckLossTime measures from the
    /// original start against the new pattern's limit. If no measurement is open, it starts one
    /// instead.
    /// </summary>
    public bool MeasurementTypeChange(EMeasurementPtn ptn)
    {
        if (!m_isMeasurement)
        {
            MeasurementStart (ptn);
            return true;
        }
        m_Ptn = ptn;
        Logging( "マルチハント通信品質ログ：測定タイプ変更 Type=" + DMeasurementPtnString.Substring( (int)ptn , 1 ) );
        return true;
    }

    // 計測終了
    public void MeasurementEnd(int waveCount, bool disconnected = false, DisconnectCause disCase = DisconnectCause.Exception)
    {
        // A disconnect is always recorded. A delay is recorded only when a timed pattern ran too
        // long. In every case the measurement state is reset, so another MeasurementStart can
        // follow.
        if (disconnected)
        {
            // A disconnect outside any measured phase is filed under HuntNow, which becomes letter
            // B in the report.
            EMeasurementPtn ptn = ( m_Ptn == EMeasurementPtn.None ? EMeasurementPtn.HuntNow : m_Ptn );
            MultiPlayQualityControl.EDisconnectType    type = GetDisconnectType(disCase);
            
            // 切断ログ記録
            m_QualityData.Data.Add( new MultiPlayQualityDataStruct( ptn , ELogType.Disconnect , type , waveCount ) );
        
            // ログ書き込み
            Logging("マルチハント通信品質ログ：切断ログ保存");
        }
        else if (m_Ptn == EMeasurementPtn.None)
        {
            Logging("マルチハント通信品質ログ：スタートが記録されていなません");         
        }
        else
        {
            // 計測ポイントが長いか最終判定し、記録する
            if (CheckLossTime())
            { // 超えていれば遅延ログを保存
                m_QualityData.Data.Add( new MultiPlayQualityDataStruct( m_Ptn , ELogType.Delay , EDisconnectType.None , waveCount ) );
                
                // ログ書き込み
                Logging("マルチハント通信品質ログ：遅延ログ保存");
            }
        }

        m_Ptn = EMeasurementPtn.None;    // パターン初期化
        m_Span = new System.TimeSpan(0);
        m_isMeasurement = false;    // 測定終了
        Logging("マルチハント通信品質ログ：測定終了");
    }

    /// <summary>
    /// Adds a Disconnect-type record with the caller's code but leaves the current measurement
    /// open.
    /// </summary>
    public void LogAbnormalFunction(int waveCount , EDisconnectType type )
    {
        EMeasurementPtn ptn = ( m_Ptn == EMeasurementPtn.None ? EMeasurementPtn.HuntNow : m_Ptn );
            
        // 切断ログ記録
        m_QualityData.Data.Add( new MultiPlayQualityDataStruct( ptn , ELogType.Disconnect , type , waveCount ) );
        
        // ログ書き込み
        Logging("マルチハント通信品質ログ：異常動作を記録");
    }
    
    // ハント終了時に遅延が発生していたらサーバへ送信
    public void SendOnce(System.Action didEnd)
    {
        // Guards against a second send from the same instance, for example when several
        // end-of-hunt paths each call this.
        if (!m_isOnceSendNow)
        {
            m_isOnceSendNow = true;
            Send (didEnd);
        }
    }

    public void Send(System.Action didEnd)
    {
        // 計測データ有りか？
        if ( isLogValid )
        {
            // Uses integer division and guards against a zero count, which gives 0 when no ping
            // was sampled.
            int nPingAve = m_QualityData.PingCount != 0 ? m_QualityData.PingTotal / m_QualityData.PingCount : 0; // ping平均計算
            // The PingLoss record has wave 0 and shows up as "P1" in the delay string.
            if (nPingAve > DPingSlow)
            {
                // ping超えていれば遅延ログを保存
                m_QualityData.Data.Add( new MultiPlayQualityDataStruct( EMeasurementPtn.PingLoss , ELogType.Delay , EDisconnectType.None , 0 ) );
            }
			
			// 遅延情報、切断情報を書式化
			string delayInfo = GetDelayInfo();
			string lossInfo = GetLossInfo();

            Logging("マルチハント通信品質ログ：送信遅延内容："+delayInfo);
            Logging("マルチハント通信品質ログ：送信切断内容："+lossInfo);

            //サーバへ送信
            ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayNetworkQa( m_OperationId, m_LeaderId, m_StartTime, nPingAve, m_QualityData.PingMax , delayInfo, lossInfo,
                ( isSuccess ) => {
                    // On success the records are cleared before didEnd runs, so a later Send with
                    // no new records and a low ping skips the server.
                    if (isSuccess){
                        // 成功時
                        m_QualityData.DataClear();
                        didEnd();
                    } else {
                        // 失敗時
                        ZALDENEXApp.SharedInstance.ConnectRetryCheck ( (bool isRetry)=>
                        {
                            // A retry goes through all of Send again. If the user declines the
                            // retry, didEnd is never called.
                            if (isRetry){
                                Send (didEnd);
                            }
                        } );
                    }
                }, null);
        }
        else
        { // 計測データ無し
            // With nothing to report, the callback runs at once and no request is made.
            didEnd();
        }
    }

    public void Logging( string log )
    {
        m_LogStock.Add(log);
    }

    /// <summary>
    /// Looks for an existing component instead of using Inst, so it never creates an instance just
    /// to send. Dispose runs before DidEnd only after SendOnce finishes.
    /// </summary>
    static public void SendAndDispose( System.Action DidEnd )
    {
        MultiPlayQualityControl qualityControl=null;
        if ((qualityControl = FindObjectOfType<MultiPlayQualityControl>()) != null)
        {
            qualityControl.SendOnce(()=>
            {
                Dispose();
                DidEnd();
            });
        }
        else
        {
            DidEnd();
        }
    }

    /// <summary>
    /// Flushes the log stock and clears the records before destroying the object. Nulling m_Inst
    /// lets the next Inst access build a new object.
    /// </summary>
    static public void Dispose()
    {
        if (m_Inst!=null)
        {
            m_Inst.dispLog();
            QualityData.DataClear();
            Destroy (m_Inst.gameObject);
            m_Inst=null;
        }
    }

    // 経過時間チェック
    private bool CheckLossTime()
    {
        // Example: a WaveChange measurement started 9 s ago gives 9000 ms, which is above 8 ×
        // 1000, so it counts as a delay.
        System.TimeSpan now = new System.TimeSpan(System.DateTime.Now.Ticks);  // 現在時刻
        System.TimeSpan span = now - m_Span;    // 経過時間計算
        float max;
        // 計測箇所により節目の経過時間チェック
        switch (m_Ptn)
        {
            case EMeasurementPtn.HuntStart:
                max = DHuntStartSlow;
                break;

            case EMeasurementPtn.WaveChange:
                max = DWaveChangeSlow;
                break;

            case EMeasurementPtn.HuntEnd:
                max = DHuntEndSlow;
                break;

            // HuntNow, PingLoss and None have no time limit and never count as a delay here.
            default:
                max = 0.0f;
                return false;
        }

        // 経過時間超えなら遅延と考える
        if (span.TotalMilliseconds > max*1000)
        {
            Logging("マルチハント通信品質ログ：遅延確認：計測時間msec="+span.TotalMilliseconds);
            return true;
        }
        else
        {
            Logging("マルチハント通信品質ログ：正常確認：計測時間msec="+span.TotalMilliseconds);
            return false;
        }
    }

    // 切断理由受取
    private MultiPlayQualityControl.EDisconnectType GetDisconnectType( DisconnectCause disCase )
    {
        MultiPlayQualityControl.EDisconnectType    type;
        // Maps Photon's disconnect cause to the report code: TimeoutDisconnect becomes a client
        // timeout, DisconnectByServer becomes a server timeout, and any unlisted cause becomes
        // Exception.
        switch (disCase)
        {   //･･･[Brief]Photon UnityNetwork 切断理由 （DisconnectCause）
            
            case DisconnectCause.ExceptionOnConnect:
                // サーバに接続できないか、別の理由で接続失敗
                type = EDisconnectType.ExceptionOnConnect;
                break;

            case DisconnectCause.SecurityExceptionOnConnect:
                // インターネット接続なしか、接続失敗
                type = EDisconnectType.SecurityExceptionOnConnect;
                break;

            case DisconnectCause.DisconnectByServerUserLimit:
                // サーバー側の理由による切断
                type = EDisconnectType.DisconnectByServerUserLimit;
                break;

            case DisconnectCause.InternalReceiveException:
                // 内部例外（サーバー）
                type = EDisconnectType.InternalReceiveException;
                break;


            case DisconnectCause.DisconnectByServerLogic:
                // サーバー側のロジック処理による切断
                type = EDisconnectType.DisconnectByServerLogic;
                break;
            
            case DisconnectCause.TimeoutDisconnect:
                // クライアント側のタイムアウト
                type = EDisconnectType.DisconnectByClientTimeout;
                break;

            case DisconnectCause.DisconnectByServer:
                // サーバー側のタイムアウト
                type = EDisconnectType.DisconnectByServerTimeout;
                break;

            case DisconnectCause.Exception:
                // 例外
                type = EDisconnectType.Exception;
                break;

            case DisconnectCause.InvalidRegion:
                // 接続したRegionが解決に失敗した
                type = EDisconnectType.InvalidRegion;
                break;

            case DisconnectCause.MaxCcuReached:
                // サーバー CCU 制限へ到達.
                type = EDisconnectType.MaxCcuReached;
                break;

            case DisconnectCause.InvalidAuthentication:
                //  Custom Authentication エラー (e.g. wrong id/code/etc).
                type = EDisconnectType.InvalidAuthentication;
                break;

            case DisconnectCause.AuthenticationTicketExpired:
                // 認証時に利用したクッキーの有効期限切れ
                type = EDisconnectType.AuthenticationTicketExpired;
                break;
            
            default:
                type = EDisconnectType.Exception;
                break;
        }
        return type;
    }


    private string GetDelayInfo()
    {
        string ret = string.Empty;
        // One counter for each pattern from HuntStart to HuntEnd, at index Ptn−1.
        int[] DelayArray={0,0,0,0,0};
        
        // 遅延数をカウント
        foreach (MultiPlayQualityDataStruct qdata in m_QualityData.Data)
        {
            if( qdata.LogType == ELogType.Delay)
            {
                DelayArray[((int)qdata.Ptn) -1]++;
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if( DelayArray[i] > 0)
            {
                if( ret.Length !=0) ret +=",";
                // Writes the pattern letter followed by its count, in pattern order, e.g. two
                // WaveChange delays and one PingLoss give "C2,P1".
                ret += DMeasurementPtnString.Substring( i+1 , 1 )+DelayArray[i].ToString();
            }
        }
        return ret;
    }

    private string GetLossInfo()
    {
        string ret = string.Empty;

        foreach (MultiPlayQualityDataStruct qdata in m_QualityData.Data)
        {
            if( qdata.LogType == ELogType.Disconnect )
            {
                if( ret.Length !=0) ret +=",";

                // Each disconnect becomes pattern letter, cause letter, then wave count; e.g.
                // HuntNow with a client timeout at wave 3 gives "BC3", and entries are joined with
                // commas.
                ret += DMeasurementPtnString.Substring( (int)qdata.Ptn , 1 );
                ret += System.Convert.ToString( (char)qdata.DisconnectType );
                ret += qdata.WaveCount.ToString();
                
            }
        }
        return ret;
    }



    /// <summary>
    /// When the timer fires and Photon is connected, it adds one ping sample and rearms the timer
    /// for one second. It then empties the log stock every frame.
    /// </summary>
    private void Update()
    {
        if (m_PingTimer != null)
        {
            // ping計測
            if (m_PingTimer.Update() && PhotonNetwork.connected) {
                int ping = PhotonNetwork.GetPing ();
                m_QualityData.PingTotal += ping; // ping合計
                if (m_QualityData.PingMax < ping)
                { // ping最大
                    m_QualityData.PingMax = ping;
                }
                ++m_QualityData.PingCount; // ping計測回数カウント

                Logging("マルチハント通信品質ログ：Ping="+ ping);
                m_PingTimer.Set(DPingTimer);    // タイマーリセット
            }
        }
        dispLog();
    }

    // 溜まっているログの出力
    private void dispLog()
    { // ログ書き出し
        // Joins the stocked lines with newlines, then clears the list so it does not grow from
        // frame to frame.
        if (m_LogStock.Count != 0)
        { // ログ内容をまとめる
            string strlog = string.Empty;
            foreach (string stlog in m_LogStock)
            {
                if (strlog.Length != 0) strlog += "\n";
                strlog += stlog;
            }

            // ログ内容のクリア
            m_LogStock.Clear();

        }
    }

    #endregion


}
