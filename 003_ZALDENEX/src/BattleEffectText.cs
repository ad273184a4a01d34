/*
 * Animates one line of stat-change text. It picks the sprite for the type and stat, places the
 * line vertically within its group, fades it in, then fades it out and raises isAnimEnd. Calls go
 * in order: Init, then SetConfig, which adds the TweenAlpha to the Enhance_Text child, then
 * SetTweenAlpha, which starts the fade-in. The fade-in's finish callback only sets a flag. The
 * next Update reuses the same TweenAlpha for the fade-out with the stored delay and duration, and
 * that tween's finish callback sets isAnimEnd.
 */
using static BattleDefine;
using UnityEngine;


public class BattleEffectText : MonoBehaviour
{
    /// <summary>
    /// テキストの
    /// 1テキストの分のサイズ
    /// </summary>
    Vector3 TEXT_BASE_SCALE = new Vector3( 400.0f, 105.0f, 0.0f );

    /// <summary>
    /// 相対的な座標位置
    /// </summary>
    private int                 m_TextIdx;


    /// <summary>
    /// TweenAlphaのFadeOut用のコンフィグ
    /// </summary>
    private float               m_fFadeOutDuration;
    private float               m_fFadeOutDelay;

    // =========================================================== //
    //
    //      演出設定用
    //
    // =========================================================== //

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The fade-out is set up here, on a frame after the fade-in's callback, rather than inside
        // that callback.
        if( isSetFadeOut == true )
        {
            SetFadeOutAnim();
            isSetFadeOut = false;
        }
    }

    // =========================================================== //
    //
    //      初期化処理
    //
    // =========================================================== //

    public void Init( int textIdx, GameObject animEndReserver, string funcName )
    {
        m_TextIdx    = textIdx;
        isAnimEnd    = false;
        isSetFadeOut = false;
    }

    // =========================================================== //
    //
    //      演出開始処理
    //
    // =========================================================== //
    
    public void SetConfig( EBattleEnhanceTypeId typeId, EBattleEnhanceTextId textId, EBattlePlayer pos, int num )
    {
        GameObject gameObject = transform.FindChild( "Enhance_Text" ).gameObject;
        UISprite sprite = gameObject.GetComponent<UISprite>();

        sprite.spriteName = GetSpliteName( typeId, textId );
        sprite.MakePixelPerfect();

        // SetTweenAlpha and SetFadeOutAnim fetch this TweenAlpha, so SetConfig has to run before
        // them.
        TweenAlpha alpha = gameObject.AddComponent<TweenAlpha>();
        alpha.from = 0.0f;
        alpha.to   = 1.0f;

        float pos_y = GetStartPos( typeId, num );
        transform.localPosition = new Vector3( 0.0f, pos_y, 0 );
    }

    public void SetTweenPos( Vector3 fromPos, Vector3 toPos, float duration, float deray )
    {	
    }
    
    public void SetTweenAlpha( float appearTime, float appearDelay, float outTime, float outDelay )
    {
        TweenAlpha alpha      = transform.FindChild( "Enhance_Text" ).gameObject.GetComponent<TweenAlpha>();
        alpha.delay           = appearDelay;
        alpha.duration        = appearTime;
        alpha.eventReceiver   = gameObject;
        alpha.callWhenFinished = "onEndAlphaAnim";
        alpha.Reset();
        alpha.Play( true );

        m_fFadeOutDuration      = outTime;
        m_fFadeOutDelay         = outDelay;
    }

    /// <summary>
    /// Any type other than eUp uses the Down sprites, and a text id with no case, such as eNone,
    /// falls back to the ATK up sprite.
    /// </summary>
    private string GetSpliteName( EBattleEnhanceTypeId typeId, EBattleEnhanceTextId textId )
    {
        if( typeId == EBattleEnhanceTypeId.eUp )
        {
            switch( textId )
            {
            case EBattleEnhanceTextId.eATK: return "A10_ATK_UP";
            case EBattleEnhanceTextId.eDEF: return "D10_DEF_Up";
            case EBattleEnhanceTextId.eINT: return "I10_INT_Up";
            case EBattleEnhanceTextId.eSPD: return "S10_SPD_Up";
            case EBattleEnhanceTextId.eALL: return "AL10_ALL_UP";
            }
        }
        else
        {
            switch( textId )
            {
            case EBattleEnhanceTextId.eATK: return "A10_ATK_Down";
            case EBattleEnhanceTextId.eDEF: return "D10_DEF_Down";
            case EBattleEnhanceTextId.eINT: return "I10_INT_Down";
            case EBattleEnhanceTextId.eSPD: return "S10_SPD_Down";
            case EBattleEnhanceTextId.eALL: return "AL10_ALL_Down";
            }
        }

        // +ATKをデフォルト値にする
        return "A10_ATK_UP";
    }

    private float GetStartPos( EBattleEnhanceTypeId typeId, int textNum )
    {
        float startPos = 0.0f;

        if( typeId == EBattleEnhanceTypeId.eUp )
        {
            startPos = -70.0f;
        }

        // Example with eUp and textNum 2: rate is 52.5, so index 1 sits at -70 + 52.5 = -17.5 and
        // index 2 at -17.5 - 105 = -122.5. Rows are 105 apart and, with indices 1 to textNum,
        // centred on the base of -70 for eUp or 0 otherwise.
        float rate = ( TEXT_BASE_SCALE.y * 0.5f ) * ( textNum - 1);

        startPos += rate - ( ( m_TextIdx - 1 ) * TEXT_BASE_SCALE.y );

        return startPos;
    }

    /// <summary>
    /// フェードアウトアニメーションセットアップ
    /// </summary>
    private void SetFadeOutAnim()
    {
        TweenAlpha alpha    = transform.FindChild( "Enhance_Text" ).GetComponent<TweenAlpha>();
        alpha.from          = 1.0f;
        alpha.to            = 0.0f;
        alpha.delay         = m_fFadeOutDelay;
        alpha.duration      = m_fFadeOutDuration;
        // Only the callback changes, so the event receiver set in SetTweenAlpha still gets this
        // call.
        alpha.callWhenFinished = "onEndAlphaFadeOut";
        alpha.Reset();
        alpha.Play( true );
    }

    // =========================================================== //
    //
    //      演出終了後処理
    //
    // =========================================================== //

    public void onEndAlphaAnim()
    {
        isSetFadeOut = true;
    }

    public void onEndAlphaFadeOut()
    {
        isAnimEnd = true;
    }

    // =========================================================== //
    //
    //      演出設定データ取得、設定
    //
    // =========================================================== //

    public bool isAnimEnd { get; private set; }
    /// <summary>
    /// Set by onEndAlphaAnim and cleared by Update once the fade-out is set up.
    /// </summary>
    private bool isSetFadeOut { get; set; }
}
