using static BattleDefine;

using System;
using UnityEngine;


/// <summary>
/// 演出管理/3D演出管理
/// </summary>
public class BattleEffectMng : MonoBehaviour
{
  [SerializeField]
  private bool DEBUG_INIT             = false;
  [SerializeField]
  private bool DEBUG_DISP             = false;
  [SerializeField]
  private bool DEBUG_CREATE_EFFECT    = false;
  [SerializeField]
  private int  DEBUG_CREATE_ID        = 0;
  [SerializeField]
  private EEffectPos DEBUG_PLAYER_POS;
  [SerializeField]
  private bool DEBUG_IS_SKIP          = false;
  [SerializeField]
  private int DEBUG_PLAY_COUNT;
  [SerializeField]
  private bool DBEUG_CREATE_ENHANCE   = false;
  [SerializeField]
  private EBattleEnhanceTypeId     DEBUG_ENHANCE_TYPE;
  [SerializeField]
  private EBattleEnhanceTextId     DEBUG_ENHANCE_TXT1;
  [SerializeField]
  private EBattleEnhanceTextId     DEBUG_ENHANCE_TXT2 = EBattleEnhanceTextId.eNone;
  /// <summary>
  /// 高速演出時の倍率
  /// </summary>
  public float FAST_SPEED_RATE = Mathf.Clamp( 2f, 1f, 3.4028234663852886E+38f );

  private BattleEffectHolder      m_Effect3D;
  private BattleEffectTextCreator m_Text2D;
  private BattleEffectConfigMng   m_Config;
  private BattleEffectStack       m_EffectStack   = new BattleEffectStack();
  private Reaction                m_Reaction      = new Reaction();
  private BattleEffectStackInfo   m_LateTextInfo;
  private int                     m_EffectCount   = 0;
  private bool                    m_isInit        = false;

  [SerializeField]
  private bool                    RES_ALL_LOAD    = false;
  private int                     m_LastFXId;


  /// <summary>
  /// Reports ready only once InnerInit has run and the holder has finished loading; false while
  /// m_Effect3D is still null.
  /// </summary>
  public bool isInit { get{ return this.m_Effect3D == null? false: this.m_isInit && !this.m_Effect3D.isLoad; } }
  public bool isAnim { get; private set; }
  public bool isReaction { get { return m_Reaction.isReaction; } }
  public bool isMask { get { return m_Reaction.isMask; } }
  public bool isFlush { get { return m_Reaction.isFlush; } }
  public bool isStealth { get { return m_Reaction.isStealth; } }
  public Reaction ReactionFlg { get { return m_Reaction; } }
  public EffectConfigInfo LastFXConfig { get { return m_Config.GetInfo( m_LastFXId ); } }

  public BattleEffectConfigMng Config { get { return m_Config; } }


  public bool isAlive
  {
    get
    {
      // Counts live BattleEffect3D components under this object, so it stays true until every
      // spawned 3D effect has been destroyed.
      var comList = transform.GetComponentsInChildren<BattleEffect3D>();

      return comList != null && comList.Length > 0;
    }
  }


  // =========================================================== //
  //
  //      MonoBehaviour
  //
  // =========================================================== //

  // Use this for initialization
  void Start()
  {
  }
  // Update is called once per frame
  void Update()
  {
    // Only one queued request starts per frame, and only when nothing is playing, so requests
    // never overlap.
    if( m_EffectCount == 0 && m_EffectStack.isContains )
    {
      // The reaction is cleared before each new request so flags from the previous effect do not
      // carry over.
      this.m_Reaction    = new Reaction();
      PopEffect();
    }
    isAnim = m_EffectCount > 0;
    // Flags set through OnReaction last only while an effect is counted as playing.
    if( !isAnim ) m_Reaction = new Reaction();
  }

  //-----------------------------------------------------------//
  //
  //      呼び出し関数
  //
  //-----------------------------------------------------------//

  /// <summary>
  /// 初期化処理
  /// コンストラクタの代わりに直接実行
  /// </summary>
  public void Init()
  {
    // 既に初期化しているなら行わない
    if ( m_Effect3D != null && m_Text2D != null )
    {
      // Both handlers are assigned together in InnerInit, so seeing both set means a second Init
      // call would only add another config component.
      return;
    }

    this.m_isInit = false;
    isAnim        = false;
    // InnerInit runs only when the config finishes loading; until then m_Effect3D stays null and
    // the Start methods return false.
    m_Config      = this.gameObject.AddComponent<BattleEffectConfigMng>();
    m_Config.DidLoadComplete = InnerInit;
    m_Config.Init();
  }

  /// <summary>
  /// 破棄時処理
  /// ※シーン終了時に実行してください
  /// </summary>
  public void Dispose()
  {
    // Assumes Init has completed; m_Effect3D is null before InnerInit runs.
    m_Config.Dispose();
    m_Effect3D.Dispose();
    m_EffectStack.Release();
  }

  /// <summary>
  /// エフェクト追加
  /// </summary>
  /// <param name="effectId"></param>
  /// <param name="bSkip"></param>
  public void AddEffect3D( int effectId, EBattlePlayer player, bool bSkip, int playCount )
  {
    if ( player == EBattlePlayer.P1 )
    AddEffect3D( effectId, EEffectPos.ePlayer1, bSkip, playCount );
    else 
    AddEffect3D( effectId, EEffectPos.ePlayer2, bSkip, playCount );
  }

  /// <summary>
  /// エフェクト追加
  /// </summary>
  /// <param name="effectId"></param>
  /// <param name="pos"></param>
  /// <param name="bSkip"></param>
  public void AddEffect3D( int effectId, EEffectPos pos, bool bSkip, int playCount )
  {
    // The stack is last in, first out, so of several requests pushed before Update runs, the last
    // one pushed plays first.
    m_EffectStack.Push( new BattleEffectStackInfo( effectId, pos, bSkip , playCount) );
  }

  /// <summary>
  /// 強化演出追加
  /// </summary>
  /// <param name="type"></param>
  /// <param name="text1"></param>
  /// <param name="text2"></param>
  /// <param name="bSkip"></param>
  public void AddEffectEnhance( EBattleEnhanceTypeId type, EBattleEnhanceTextId text1, EBattleEnhanceTextId text2, EBattlePlayer pos, bool bSkip, int effectId = -1 , bool isDisp2D = true )
  {
    //仕様変更で1011対応
    m_EffectStack.Push( new BattleEffectStackInfo( type, text1, text2, pos, bSkip , effectId , isDisp2D , 0 ) );
  }

  /// <summary>
  /// 再生開始
  /// ★実験実装　3D演出の再生を手動でも走らせたいのでこっちは採用
  /// </summary>
  /// <param name="effectId"></param>
  /// <param name="bSkip"></param>
  public bool StartEffect3D( int effectId, EBattlePlayer pos, bool bSkip, int playCount )
  {
    if ( pos == EBattlePlayer.P1 )
      StartEffect3D( effectId, EEffectPos.ePlayer1, bSkip , playCount );
    else
      StartEffect3D( effectId, EEffectPos.ePlayer2, bSkip , playCount );
    return true;
  }

  /// <summary>
  /// 再生開始
  /// </summary>
  /// <param name="effectId"></param>
  /// <param name="pos"></param>
  /// <param name="bSkip"></param>
  public bool StartEffect3D( int effectId, EEffectPos pos, bool bSkip, int playCount )
  {
    // 3d演出のパフォーマンスで落ちていたので、初期化の有無を確認するのに変更。
    if ( m_Effect3D == null )
    {
      return false;
    }
    // Incremented before the animation is created; onEffectAnimEnd decrements it, and Update
    // blocks the queue until it returns to zero.
    m_EffectCount++;
    m_Effect3D.FastSpeedRate = FAST_SPEED_RATE;
    m_Effect3D.CreateAnimation( effectId, pos, bSkip, playCount, false );
    return true;
  }
  
  /// <summary>
  /// 再生開始
  /// </summary>
  /// <param name="type"></param>
  /// <param name="pos"></param>
  /// <param name="bSkip"></param>
  public bool StartEffect2D( EEffect2DType type, EBattlePlayer pos, bool bSkip, int effectId )
  {
    // Text creation does not touch m_EffectCount, so 2D text alone does not hold back the queue.
    m_Text2D.FastTimeRate = FAST_SPEED_RATE;
    m_Text2D.CreateText( type, pos, bSkip, effectId );
    return true;
  }

  /// <summary>
  /// 強化演出の再生開始
  /// </summary>
  /// <param name="type"></param>
  /// <param name="text1"></param>
  /// <param name="text2"></param>
  /// <param name="pos"></param>
  /// <param name="bSkip"></param>
  public bool StartEffectEnhance( EBattleEnhanceTypeId type, EBattleEnhanceTextId text1, EBattleEnhanceTextId text2, EBattlePlayer pos, bool bSkip, int effectId , int playCount , bool isLateEff = false )
  {
    // 3d演出のパフォーマンスで落ちていたので、初期化の有無を確認するのに変更。
    if ( m_Effect3D == null )
    {
      return false;
    }

    // エフェクトID = -1なら
    // 演出を固定化する
    if ( effectId == -1 )
    {
      // With effectId -1 the 3D animation is chosen by direction: id 2 for eUp, id 3 for
      // everything else.
      if ( type == EBattleEnhanceTypeId.eUp )
      {
        StartEffect3D( 2, pos, bSkip, playCount );
      }
      else
      {
        StartEffect3D( 3, pos, bSkip, playCount );
      }
    }
    // それ以外は単体で呼びたいので
    // エフェクトIDで判定
    else
    {
      StartEffect3D( effectId, pos, bSkip , playCount );
    }


    // When no deferred entry is pending, the text is created at once. With a pending entry, text
    // is created only if its isCreate2D flag is set; otherwise the entry is kept for
    // StartLateEffect.
    if ( m_LateTextInfo == null )
    {
      m_Text2D.FastTimeRate = FAST_SPEED_RATE;
      m_Text2D.CreateText( type, text1, text2, pos, bSkip, isLateEff );
    }
    else if ( m_LateTextInfo.isCreate2D )
    {
      // The pending entry is cleared before creating the text so the same text is never created
      // twice.
      m_LateTextInfo    = null;
      m_Text2D.FastTimeRate = FAST_SPEED_RATE;
      m_Text2D.CreateText( type, text1, text2, pos, bSkip, isLateEff );
    }
    return true;
  }

  /// <summary>
  /// SE再生
  /// </summary>
  /// <param name="effectId"></param>
  public bool StartSound( int effectId, bool bSkip )
  {
    EffectConfigInfo configInfo = m_Config.GetInfo( effectId );

    // エフェクトIDから取得できなかった場合は再生しません
    if( configInfo == null )
    {
      return false;
    }

    // Skip mode uses the quick label Q1 and normal mode uses N1; the second labels are not played
    // here.
    string soundName = string.Empty;
    if( bSkip == true )
    {
      soundName = configInfo.PlaySELabelQ1;
    }
    else
    {
      soundName = configInfo.PlaySELabelN1;
    }

    // サウンド名が空の場合は再生しません
    if( soundName.Equals( string.Empty ) == true )
    {
      return false;
    }

    // Enum.Parse throws if the label is not a SoundDefine.SE member name.
    SoundMng.Inst.SE.Play( (SoundDefine.SE)(int)Enum.Parse( typeof( SoundDefine.SE ), soundName ), false, false );
    return true;
  }

  /// <summary>
  /// 遅延起動タイプの
  /// エフェクト起動
  /// </summary>
  public void StartLateEffect()
  {
    if ( m_LateTextInfo == null )
    {
      return;
    }

    // Setting isCreate2D makes StartEffectEnhance take the branch that creates the deferred text.
    m_LateTextInfo.isCreate2D = true;
    // int.MaxValue is passed as the effect id, so the 3D effect played is whatever CreateAnimation
    // does with that id, not the fixed id 2 or 3.
    StartEffectEnhance( m_LateTextInfo.Enhance_Type, m_LateTextInfo.Enhance_Text1, m_LateTextInfo.Enhance_Text2, (EBattlePlayer)m_LateTextInfo.Pos,
                      m_LateTextInfo.isSkip, int.MaxValue, m_LateTextInfo.PlayCount, true );
    // Cleared again in case StartEffectEnhance returned early because m_Effect3D was null.
    m_LateTextInfo    = null;
  }

  // =========================================================== //
  //
  //      （Private）初期化設定
  //
  // =========================================================== //

  private void InnerInit()
  {
    // エフェクトアニメーションマネージャー初期化処理
    m_Effect3D = transform.GetComponentInChildren<BattleEffectHolder>();
    // Both handlers call back onEffectAnimEnd by name, so renaming that method stops the queue
    // from ever advancing.
    m_Effect3D.Init( this, "onEffectAnimEnd", m_Config , RES_ALL_LOAD );


    // エフェクトテキストマネージャー初期化処理
    m_Text2D = transform.GetComponentInChildren<BattleEffectTextCreator>();
    m_Text2D.Init( this, "onEffectAnimEnd" );
    // Set last so that isInit never reports ready while a handler is still unassigned.
    m_isInit = true;
  }


  // =========================================================== //
  //
  //      （Private）EffectStack関連処理
  //
  // =========================================================== //

  /// <summary>
  /// 保留中演出立ち上げ
  /// </summary>
  private void PopEffect()
  {
    // ここではEffectListは空ではない...はず
    BattleEffectStackInfo config = m_EffectStack.Pop();
    // Defensive check; Update only calls this method while the stack has entries.
    if( config == null )
    {
      return;
    }

    // エフェクト最優先
    if ( config.is3DEffect == true )
    {
      StartEffect3D( config.Eff3D_EffectId, config.Pos, config.isSkip , config.PlayCount );
    }
    // それ以外なら
    // 強化とか
    else
    {
      // Storing the entry before the call makes StartEffectEnhance decide text creation from its
      // isCreate2D flag.
      m_LateTextInfo    = config;
      StartEffectEnhance( config.Enhance_Type, config.Enhance_Text1, config.Enhance_Text2, (EBattlePlayer)config.Pos, config.isSkip, config.Eff3D_EffectId, config.PlayCount, false );
    }
    //１０月仕様変更で必要な情報は保持しておく事にした
    m_LastFXId = config.Eff3D_EffectId;
  }

  public void onEffectAnimEnd()
  {
    // Floored at zero so an extra end callback cannot drive the count negative and block Update.
    if( m_EffectCount > 0 )
      m_EffectCount--;
  }

  public void OnReaction( Reaction reaction )
  {
    m_Reaction = reaction;
  }

  /// <summary>
  /// Immutable set of flags; replace the whole object to change any of them.
  /// </summary>
  public class Reaction
  {
    public Reaction() : this( false, false, false, false )
    {
    }
    
    public Reaction( bool bReaction, bool bMask, bool bFlush, bool bStealth )
    {
      isReaction  = bReaction;
      isMask      = bMask;
      isFlush     = bFlush;
      isStealth   = bStealth;
    }

    public bool isReaction { get; private set; }
    public bool isMask { get; private set; }
    public bool isFlush { get; private set; }
    public bool isStealth { get; private set; }
  }
}
