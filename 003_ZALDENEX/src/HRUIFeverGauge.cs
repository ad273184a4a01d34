/*
 * Animates the hunt-result fever gauge as a timed state machine driven by Update. Init reads the
 * gauge values from before and after the hunt, draws the gauge at the old value and picks one of
 * two paths. The normal path spawns one flying star per rank-3 and rank-4 card, moves the bar
 * toward the new value and finishes in endStar. The fever-change path plays the rare-5 break
 * effect through three timed states. m_startTime is reset at each timed state change, so every
 * duration counts from the latest transition; both paths end in endProcess, which calls the
 * callback given to setDidEnd, and SkipDirection cuts the star phase short or slides the gauge
 * out.
 */
using UnityEngine;
using System;

public class HRUIFeverGauge : MonoBehaviour
{
    /// <summary>
    /// Phases of the animation. Init and Wait do nothing in Update, Start is the star path, and the
    /// Break states run in this order on the fever-change path.
    /// </summary>
    private enum State
    {
        Init,
        Start,
        Gauge,
        Wait,
        BreakStart,
        BreakShootStar,
        BreakGaugeDispWait,
        BreakWait,
        End
    }

    [SerializeField]
    private UIProbabilityGaugeView	m_GaugeView = null;
    [SerializeField]
    private GameObject              m_effectPointRare3 = null;
    [SerializeField]
    private GameObject              m_effectPointRare4 = null;
    [SerializeField]
    private GameObject              m_effectPointRare5 = null;
    [SerializeField]
    private GameObject              m_skipField = null;
    [SerializeField]
    private GameObject              m_honeycomb = null;
    [SerializeField]
    private GameObject              m_feverChangeEff = null;
    [SerializeField]
    private GameObject              m_ProgressBar = null;

    private HuntStageInfo           m_stageInfo                 = null;
    /// <summary>
    /// Gauge progress before and after the hunt, as returned by GetProgressDirectly. The bar is
    /// drawn between these two values and clamped at 1.
    /// </summary>
    private float                   m_gaugeStart                = 0.0f;
    private float                   m_gaugeEnd                  = 0.0f;

    private State                   m_state                     = State.Init;
    /// <summary>
    /// Time.time when the current phase began; Update measures passedTime from it.
    /// </summary>
    private float                   m_startTime                 = -1.0f;
    private System.Action           m_DidEnd;

    /// <summary>
    /// Star path timings in seconds. The bar waits GAUGETIME before the first star, stars launch
    /// STARSPANTIME apart, each reaches the bar after STARTIME, and the phase lasts until the last
    /// star has lived STARLIFETIME.
    /// </summary>
    public float                    GAUGETIME                   = 0.5f;
    public float                    STARSPANTIME                = 0.5f;
    public float                    STARTIME                    = 0.5f;
    public float                    STARLIFETIME                = 0.8f;
    /// <summary>
    /// Break path delays: BREAKGAUGETIME before the rare-5 effect, then BREAKGAUGEDISPOFFTIME until
    /// the gauge is hidden, then BREAKENDWAITTIME until the end callback.
    /// </summary>
    public float                    BREAKGAUGETIME              = 0.5f;
    public float                    BREAKSTARTIME               = 1.5f;
    public float                    BREAKGAUGEDISPOFFTIME       = 0.5f;
    public float                    BREAKENDWAITTIME            = 1.5f;

    [SerializeField]
    private Animation               m_breakAnim                 = null;
    [SerializeField]
    private TweenPosition           m_gaugeInTween              = null;
    [SerializeField]
    private TweenAlpha              m_gaugeLight                = null;
    [SerializeField]
    private TweenAlpha              m_gaugeBgFadeOff            = null;

    private bool                    m_slideOutStarted           = false;
    /// <summary>
    /// Star counts by rank: the first m_starNum3 stars use the rank-3 effect and the rest use
    /// rank-4. m_starCount counts the stars spawned so far and indexes the two parallel arrays
    /// below.
    /// </summary>
    private int                     m_starNum3                  = 0;
    private int                     m_starNum4                  = 0;
    private int                     m_starCount                 = 0;
    private GameObject[]            m_starObject                = null;
    private float[]                 m_starStartTime             = null;

    [SerializeField]
    private float[]                 BreakSoundTime              = null;
    private float                   m_soundTimer                = 0;
    private enum BreakSoundStep
    {
        Start,
        Fly,
        Star,
        Max,
    }
    private BreakSoundStep 			m_soundStep					= BreakSoundStep.Start;
    /// <summary>
    /// Sounds played in order during the break, indexed by BreakSoundStep.
    /// </summary>
    private SoundDefine.SE[]        SoundCode                   = {	SoundDefine.SE.SND1027,
																	SoundDefine.SE.SND1023,
																	SoundDefine.SE.SND1017  };

    /// <summary>
    /// Current tip of the filled bar, used as the point the star tweens fly to.
    /// </summary>
    private Vector3                 ProgressBarPosition;

    /// <summary>
    /// m_CardCount is indexed by CardDefine.ERank, so the array must reach eRank4. Any fever status
    /// other than CHANGE runs the star path with one slot per rank-3 and rank-4 card; CHANGE runs
    /// the break path with a single slot for the rare-5 effect.
    /// </summary>
    public void Init( HuntStageInfo stageInfo, int[] m_CardCount )
    {
        int huntFeverGaugeBefore = GameMng.Inst.HuntInfo.HuntEndHuntfeverGaugeBefore;
        int huntFeverGaugeNow = GameMng.Inst.HuntInfo.HuntEndHuntfeverGaugeAfter;

        m_stageInfo = stageInfo;
        m_gaugeStart = stageInfo.Fever.GetProgressDirectly( huntFeverGaugeBefore );
        m_gaugeEnd 	= stageInfo.Fever.GetProgressDirectly( huntFeverGaugeNow );

        m_GaugeView.Init( m_stageInfo );
        // The gauge is drawn at the old value first. The star path then grows only the bar, and
        // endStar redraws the whole gauge at the new value.
        m_GaugeView.LayoutGaugeDirectly(huntFeverGaugeBefore, false);

        m_skipField.SetActive( true );
        m_honeycomb.SetActive( true );

        if( GameMng.Inst.HuntInfo.HuntEndHuntfeverStatus != EStatusFlag.CHANGE )
        {
            m_starCount = 0;

            m_starNum3 = m_CardCount[(int)CardDefine.ERank.eRank3];
            m_starNum4 = m_CardCount[(int)CardDefine.ERank.eRank4];

            // A slot start time of -1 marks a star that has not been spawned yet.
            m_starObject = new GameObject[m_starNum3 + m_starNum4];
            m_starStartTime = new float[m_starNum3 + m_starNum4];
            for( int i = 0; i < ( m_starNum3 + m_starNum4 ); i++ )
            {
                m_starObject[i] = null;
                m_starStartTime[i] = -1;
            }

            m_state = State.Start;
        }
        else
        {
            m_starCount = 0;

            m_starObject = new GameObject[1];
            m_starStartTime = new float[1];
            for( int i = 0; i < 1; i++ )
            {
                m_starObject[i] = null;
                m_starStartTime[i] = -1;
            }

            m_state = State.BreakStart;
        }

        m_startTime = Time.time;

        m_soundTimer = Time.time;
    }

    public void setDidEnd( System.Action did )
    {
        m_DidEnd = did;
    }

    /// <summary>
    /// Runs the end callback at most once, because it is cleared after the call. If no callback was
    /// set, nothing happens and the object stays active.
    /// </summary>
    private void endProcess()
    {
        if( m_DidEnd != null )
        {
            m_DidEnd();
            gameObject.SetActive( false );
            m_DidEnd = null;
        }
    }

    private void Update()
    {
        float passedTime	= Time.time - m_startTime;

        // Plays at most one break sound per frame, each once its delay has passed. The step stops
        // at Max, so SoundCode and BreakSoundTime are never read past their third entry.
        if( m_state == State.BreakGaugeDispWait || m_state == State.BreakWait )
        {
            if( m_soundStep != BreakSoundStep.Max
                && ( Time.time - m_soundTimer ) > BreakSoundTime[ (int)m_soundStep ] )
            {
                SoundMng.Inst.SE.Play(SoundCode[(int)m_soundStep], false, false);
                m_soundStep++;
            }
        }

        switch( m_state )
        {
            // 演出生成待ち
            case State.Init:
            case State.Wait:
                break;

            // 演出終了待ち
            case State.Start:
                {
                    // The star phase lasts GAUGETIME + (stars - 1) * STARSPANTIME + STARLIFETIME.
                    // With the default timings and 3 stars that is 0.5 + 2 * 0.5 + 0.8 = 2.3 s.
                    // With no stars it lasts 0.8 s and the bar never moves here, because the bar
                    // only moves after GAUGETIME + STARTIME = 1.0 s; endStar then draws the final
                    // value.
                    if( passedTime < ( GAUGETIME + ( ( m_starNum3 + m_starNum4 - 1) * STARSPANTIME ) + STARLIFETIME ) )
                    {
                        float addPars = m_gaugeStart;
                        if( passedTime > ( GAUGETIME + STARTIME ) )
                        {
                            // The bar moves linearly from the first star's arrival to the end of
                            // the phase. With the defaults and 3 stars, d = 2 * 0.5 + 0.8 - 0.5 =
                            // 1.3. At passedTime 1.65, t = 0.65 and rt = 0.5, so the bar is
                            // halfway between the old and new progress.
                            float t		= passedTime - GAUGETIME - STARTIME;
                            float d		= ( ( m_starNum3 + m_starNum4 - 1 ) * STARSPANTIME ) + STARLIFETIME - STARTIME;
                            float rt	= t / d;
                            float add	= ( m_gaugeEnd - m_gaugeStart ) * rt;
                            addPars		= add + m_gaugeStart;
                            if( addPars > 1 )
                            {
                                addPars = 1;
                            }
                            m_GaugeView.UpdateProgressOnlyBar( addPars );
                        }

						// Adds the local positions of the bar and its two parents to place the bar
						// in the space above its grandparent. This treats those transforms as
						// unscaled and unrotated.
						ProgressBarPosition = 
							m_ProgressBar.transform.localPosition +
							m_ProgressBar.transform.parent.localPosition + 
							m_ProgressBar.transform.parent.parent.localPosition;

						// Moves the point to the bar's bottom edge and to the filled tip, using
						// the bar's scale as its size.
						ProgressBarPosition.y -= ( m_ProgressBar.transform.localScale.y /2 );
						ProgressBarPosition.x += ( m_ProgressBar.transform.localScale.x * addPars );

                        // Spawns the next star once its launch time, GAUGETIME + index *
                        // STARSPANTIME, has passed. At most one star spawns per frame.
                        if( passedTime > ( GAUGETIME + ( m_starCount * STARSPANTIME ) ) && m_starCount < ( m_starNum3 + m_starNum4 ) )
                        {
                            GameObject	Eff;
							
                            if( m_starCount < m_starNum3 )
							{
								Eff		= GameObject.Instantiate( MCSceneAssets.Load( "HuntResult/GaugeUpRare3" ) ) as GameObject;
	                            Eff.transform.parent	= m_effectPointRare3.transform;
	                            Eff.transform.localPosition	= Vector3.zero;
	                            TweenPosition pos = Eff.GetComponent<TweenPosition>();
	                            // Subtracting the effect point's local position and its parent's
	                            // converts the target into the effect point's space, so the star
	                            // lands on the bar tip.
	                            pos.to = ProgressBarPosition - m_effectPointRare3.transform.localPosition - m_effectPointRare3.transform.parent.localPosition;
	                            Eff.SetActive( true );
							}
							else
							{
								Eff		= GameObject.Instantiate( MCSceneAssets.Load( "HuntResult/GaugeUpRare4" ) ) as GameObject;
	                            Eff.transform.parent	= m_effectPointRare4.transform;
	                            Eff.transform.localPosition	= Vector3.zero;
	                            TweenPosition pos = Eff.GetComponent<TweenPosition>();
	                            pos.to = ProgressBarPosition - m_effectPointRare4.transform.localPosition - m_effectPointRare4.transform.parent.localPosition;
	                            Eff.SetActive( true );
							}
							
                            m_starObject[m_starCount] = Eff;
                            m_starStartTime[m_starCount] = Time.time;

                            SoundMng.Inst.SE.Play( SoundDefine.SE.SND1023, false, false );

                            m_starCount++;
                        }

                        // A star that has flown for STARTIME counts as arrived. The gauge light
                        // flashes from full to clear and the star is hidden, so each star triggers
                        // the flash once.
                        for( int i = 0; i < m_starCount; i++ )
                        {
                            if( m_starStartTime[i] != -1 )
                            {
                                if( ( Time.time - m_starStartTime[i] ) > STARTIME )
                                {
                                    if( m_starObject[i] != null )
                                    {
                                        if( m_starObject[i].activeSelf == true )
                                        {
                                            m_gaugeLight.from = 1.0f;
                                            m_gaugeLight.to = 0.0f;
                                            m_gaugeLight.Reset();
                                            m_gaugeLight.Play(true);
                                            m_gaugeLight.enabled = true;
                                            m_gaugeLight.gameObject.SetActive( true );
                                            m_starObject[i].SetActive( false );
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The phase is over; endStar finishes any stars still in flight.
                        endStar();
                    }
                }
                break;

            // 演出終了待ち
            case State.BreakStart:
                {
                    // After BREAKGAUGETIME, spawns the rare-5 effect and starts the break
                    // animation and background fade. Both timers restart, so the next delay and
                    // the sound offsets count from here.
                    if( passedTime > BREAKGAUGETIME )
                    {
                        GameObject	Eff		= GameObject.Instantiate( MCSceneAssets.Load( "HuntResult/GaugeUpRare5" ) ) as GameObject;
                        Eff.transform.parent	= m_effectPointRare5.transform;
                        Eff.transform.localPosition	= Vector3.zero;
                        m_starObject[0] = Eff;
                        m_breakAnim.gameObject.SetActive(true);
                        m_gaugeBgFadeOff.enabled = true;
                        m_state = State.BreakGaugeDispWait;
                        m_startTime = Time.time;

                        m_soundTimer = Time.time;
                    }
                }
                break;

            case State.BreakGaugeDispWait:
                {
                    // Hides the gauge once BREAKGAUGEDISPOFFTIME has passed, then waits
                    // BREAKENDWAITTIME before ending.
                    if( passedTime > BREAKGAUGEDISPOFFTIME )
                    {
                        m_gaugeInTween.gameObject.SetActive( false );
                        m_state = State.BreakWait;
                        m_startTime = Time.time;
                    }
                }
                break;

            case State.BreakWait:
                {
                    if( passedTime > BREAKENDWAITTIME )
                    {
                        endProcess();
                    }
                }
                break;
        }
    }

    private void endSlideIn()
    {
    }

    /// <summary>
    /// Called by name when the reversed slide tween set up in SkipDirection finishes.
    /// </summary>
    private void endSlideOut()
    {
        endProcess();
    }

    /// <summary>
    /// Completes the star phase at once, whether its time ran out or the player skipped. Stars
    /// still shown are hidden with a gauge flash, the state moves to Wait and the gauge is redrawn
    /// at the new value. If GetTmHuntFeverGauge maps the before and after values to different
    /// stages, the redraw gets true and the fever-change effect and sound play.
    /// </summary>
    private void endStar()
    {
        for( int i = 0; i < m_starCount; i++ )
        {
            if( m_starObject[i] != null )
            {
                if( m_starObject[i].activeSelf == true )
                {
                    m_gaugeLight.from = 1.0f;
                    m_gaugeLight.to = 0.0f;
                    m_gaugeLight.Reset();
                    m_gaugeLight.Play(true);
                    m_gaugeLight.enabled = true;
                    m_gaugeLight.gameObject.SetActive( true );
                    m_starObject[i].SetActive( false );
                }
            }
        }

        m_state = State.Wait;

        int huntFeverGaugeBefore = GameMng.Inst.HuntInfo.HuntEndHuntfeverGaugeBefore;
        int huntFeverGaugeNow = GameMng.Inst.HuntInfo.HuntEndHuntfeverGaugeAfter;
        var beforeCurrentStageOrder = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntFeverGauge( huntFeverGaugeBefore );
        var nowCurrentStageOrder = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntFeverGauge( huntFeverGaugeNow );

        if( beforeCurrentStageOrder != nowCurrentStageOrder )
        {
            m_GaugeView.LayoutGaugeDirectly( GameMng.Inst.HuntInfo.HuntEndHuntfeverGaugeAfter, true );
            m_feverChangeEff.SetActive(true);
            SoundMng.Inst.SE.Play( SoundDefine.SE.SND1024, false, false );
        }
        else
        {
            m_GaugeView.LayoutGaugeDirectly( GameMng.Inst.HuntInfo.HuntEndHuntfeverGaugeAfter, false );
        }
    }

    /// <summary>
    /// A press during the star phase jumps to its end. A press in Wait plays the slide-in tween
    /// backwards to slide the gauge out, which ends the display through endSlideOut.
    /// m_slideOutStarted stops later presses from reversing the tween again, and presses in Init or
    /// the break states do nothing.
    /// </summary>
    public void SkipDirection()
    {
        if( m_state == State.Start )
        {
            endStar();
        }
        else if( m_state == State.Wait )
        {
            if( m_slideOutStarted == true )
            {
                return;
            }

            // スキップが押された時に呼ばれるはず
            Vector3	pos			= m_gaugeInTween.to;
            m_gaugeInTween.to	= m_gaugeInTween.from;
            m_gaugeInTween.from	= pos;
            m_gaugeInTween.callWhenFinished = "endSlideOut";
            m_gaugeInTween.Reset();
            m_gaugeInTween.enabled	= true;
            m_slideOutStarted	= true;
        }
    }
}
