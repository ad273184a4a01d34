/*
 * Plays up to two sound effects for one effect in each mode: normal labels N1 and N2, and quick
 * (skip) labels Q1 and Q2, taken from EffectConfigInfo. Init stores the config and the BFSound and
 * fills the name arrays, and Exec is then called every frame with the elapsed time. The config's
 * isPlayfromConf flag for the mode decides the trigger. The next sound plays either when the
 * accumulated time reaches the configured time for it, or when BFSound reports its beat. m_Counter
 * selects the next sound and only GetSoundName advances it, so each slot is used once.
 */
using System;
using static BattleDefine;
using UnityEngine;

public class BattleEffectSound
{
    // エフェクトコンフィグと同じ値にしている
    private const int SOUND_COUNT_MAX = 2;

    /// <summary>
    /// エフェクトのコンフィグ情報
    /// </summary>
    private EffectConfigInfo m_Config;

    /// <summary>
    /// エフェクトの拍リスト
    /// </summary>
    private BFSound m_Sound;

    /// <summary>
    /// SE再生タイマー
    /// </summary>
    private float m_Timer;

    /// <summary>
    /// SE再生回数カウンター
    /// </summary>
    private int m_Counter;
    /// <summary>
    /// Number of labels stored for each mode, 0, 1 or 2; the second label is stored only when the
    /// first is non-empty.
    /// </summary>
    private int m_NormalCountMax;
    private int m_QuickCountMax;

    private string[] m_SoundNameN   = new string[ SOUND_COUNT_MAX ];
    private string[] m_SoundNameQ   = new string[ SOUND_COUNT_MAX ];


    // =========================================================== //
    //
    //      初期化処理
    //
    // =========================================================== //

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="config"></param>
    /// <param name="sound"></param>
    public void Init( EffectConfigInfo config, BFSound sound )
    {
        m_Config = config;
        m_Sound  = sound;

        SetSoundCount();
    }

    // =========================================================== //
    //
    //      実行
    //
    // =========================================================== //

    /// <summary>
    /// 実行
    /// </summary>
    /// <param name="isSkip"></param>
    /// <param name="deltaTime"></param>
    public void Exec( bool isSkip, float deltaTime )
    {
        // The timer is never reset, so configured times are measured from the first Exec, not from
        // the previous sound.
        m_Timer += deltaTime;

        bool isConfig = IsUseConfig( isSkip );

        // コンフィグと拍パク情報の両方が存在する場合はコンフィグ優先で再生

        // コンフィグを使用する場合
        if( isConfig == true )
        {
            // Example: N1 at 0.2 and N2 at 0.5. The frame where the timer passes 0.2 plays N1 and
            // advances the counter, and the frame passing 0.5 plays N2. After that the time
            // returned is 0, so this check passes every frame, but GetSoundName returns empty and
            // nothing plays.
            if( m_Timer >= GetBeatSoundTime( isSkip ) )
            {
                // SEの名前を何も設定していない場合は再生しない
                string soundName = GetSoundName( isSkip );
                if( !string.IsNullOrEmpty( soundName ) )
                {
                    // Enum.Parse throws ArgumentException if the label is not a SoundDefine.SE
                    // member.
                    SoundMng.Inst.SE.Play( (SoundDefine.SE)(int)Enum.Parse( typeof( SoundDefine.SE ), soundName ), false, false );
                }
            }
        }
        // コンフィグを使用しない場合
        else
        {
            // 設定した拍パク情報で再生するSEの場合
            if( IsBeatSound( isSkip ) == true )
            {
                // SEの名前を何も設定していない場合は再生しない
                string soundName = GetSoundName( isSkip );
                if( !string.IsNullOrEmpty( soundName ) )
                {
                    SoundMng.Inst.SE.Play( (SoundDefine.SE)(int)Enum.Parse( typeof( SoundDefine.SE ), soundName ), false, false );
                }
            }
        }
    }


    // =========================================================== //
    //
    //      演出設定データ
    //
    // =========================================================== //

    /// <summary>
    /// SEカウンターを設定する
    /// </summary>
    private void SetSoundCount()
    {
        // 通常時
        if( !string.IsNullOrEmpty( m_Config.PlaySELabelN1 ) )
        {
            // Slots are filled in order, so slot 0 holds the first label and the count equals the
            // number of leading non-empty labels.
            m_NormalCountMax                   = 1;
            m_SoundNameN[ m_NormalCountMax -1 ] = m_Config.PlaySELabelN1;
        }
        else
        {
            m_NormalCountMax = 0;
            return;
        }

        if( !string.IsNullOrEmpty( m_Config.PlaySELabelN2 ) )
        {
            m_NormalCountMax                   = 2;
            m_SoundNameN[ m_NormalCountMax -1 ] = m_Config.PlaySELabelN2;
        }

        // 短縮モード時
        if( !string.IsNullOrEmpty( m_Config.PlaySELabelQ1 ) )
        {
            m_QuickCountMax                   = 1;
            m_SoundNameQ[ m_QuickCountMax -1 ] = m_Config.PlaySELabelQ1;
        }
        else
        {
            m_QuickCountMax = 0;
            return;
        }

        if( !string.IsNullOrEmpty( m_Config.PlaySELabelQ2 ) )
        {
            m_QuickCountMax                   = 2;
            m_SoundNameQ[ m_QuickCountMax -1 ] = m_Config.PlaySELabelQ2;
        }
    }



    /// <summary>
    /// 演出の設定値を使用するか
    /// </summary>
    /// <param name="isSkip"></param>
    /// <returns></returns>
    private bool IsUseConfig( bool isSkip )
    {
        bool ret = false;

        // 短縮モードの場合
        if( isSkip == true )
        {
            if( m_Config.isPlayfromConfQ == true )
            {
                ret = true;
            }
        }
        // 通常時の場合
        else
        {
            if( m_Config.isPlayfromConfN == true )
            {
                ret = true;
            }
        }

        return ret;
    }


    /// <summary>
    /// 演出の再生回数がオーバーしているか
    /// </summary>
    /// <returns></returns>
    private bool IsCounter()
    {
        // True while m_Counter is below the larger of the two counts. Neither count exceeds 2, so
        // m_Counter is at most 1 whenever this holds, which keeps the array reads in range. The
        // counter is shared by both modes, so a mode with fewer labels can reach a slot left null,
        // and Exec skips that slot through its IsNullOrEmpty check.
        if( m_NormalCountMax <= 0 && m_QuickCountMax <= 0 )
        {
            return false;
        }

        if( m_Counter >= m_NormalCountMax && m_Counter >= m_QuickCountMax )
        {
            return false;
        }

        return true;
    }


    // =========================================================== //
    //
    //      コンフィグから流れる情報
    //
    // =========================================================== //

    /// <summary>
    /// エフェクトコンフィグのSEを再生する時間を取得する
    /// </summary>
    /// <param name="isSkip"></param>
    /// <returns></returns>
    private float GetBeatSoundTime( bool isSkip )
    {
        float time = 0.0f;

        if( IsCounter() == false )
        {
            return time;
        }

        // 短縮モード
        if( isSkip == true )
        {
            if( m_Counter == 0 )
            {
                time = m_Config.PlaySETimeQ1;
            }
            else if( m_Counter == 1 )
            {
                time = m_Config.PlaySETimeQ2;
            }
        }
        // 通常時
        else
        {
            if( m_Counter == 0 )
            {
                time = m_Config.PlaySETimeN1;
            }
            else if( m_Counter == 1 )
            {
                time = m_Config.PlaySETimeN2;
            }
        }

        return time;
    }


    // =========================================================== //
    //
    //      BeatsExcelから流れる情報
    //
    // =========================================================== //

    /// <summary>
    /// 拍SEを再生するか
    /// </summary>
    /// <param name="isSkip"></param>
    /// <returns></returns>
    private bool IsBeatSound( bool isSkip )
    {
        bool isSound = false;

        if( IsCounter() == false )
        {
            return false;
        }

        // 短縮モード
        if( isSkip == true )
        {
            if( m_Counter == 0 )
            {
                // The current slot, m_Counter, picks which BFSound beat query is asked.
                isSound = m_Sound.IsSoundSEQ1();
            }
            else if( m_Counter == 1 )
            {
                isSound = m_Sound.IsSoundSEQ2();
            }
        }
        // 通常時
        else
        {
            if( m_Counter == 0 )
            {
                isSound = m_Sound.IsSoundSEN1();
            }
            else if( m_Counter == 1 )
            {
                isSound = m_Sound.IsSoundSEN2();
            }
        }

        return isSound;
    }
    
    /// <summary>
    /// 拍情報にあるSEの名前を取得する
    /// </summary>
    /// <param name="isSkip"></param>
    /// <returns></returns>
    private string GetSoundName( bool isSkip )
    {
        string soundName = string.Empty;

        if( IsCounter() == false )
        {
            return soundName;
        }

        // 短縮モード
        if( isSkip == true )
        {
            // The counter is advanced after the read, so a slot counts as used even when its name
            // is empty and nothing is played.
            soundName = m_SoundNameQ[ m_Counter ];
        }
        // 通常時
        else
        {
            soundName = m_SoundNameN[ m_Counter ];
        }

        // SEの再生回数を加算
        m_Counter++;

        return soundName;
    }
}
