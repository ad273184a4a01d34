/*
 * Drives a download progress screen made of a slider, a percentage label, a remaining-file label
 * and an animated chick that walks along the bar. Init caches the child objects and hides the
 * whole view. DispProgressBar subscribes UpdateProgressBar to the data's change event; each update
 * shows the view, moves the chick and sets its walk speed from the recent download rate.
 * EndProgressBar shows the death-and-blood frame at the bar's right end. tapChick, jumpInEnd and
 * jumpOutEnd chain two position tweens into one jump.
 */
using UnityEngine;
using ZALDENEX;
using ZALDENEX.Net;

public class BootProgress : MCView
{
    private const float JUMP_HEIGHT = 40f;
    private const string LEFT_FILE_TEXT = "残りファイル数　";

    private UISlider m_progressBar;
    private DownloadingProgessData m_data;
    private Transform m_chickWalkObject;
    private Transform m_chickDeathObject;
    private Transform m_chickBloodObject;
    private ParticleSystem m_chickAnimeSystem;
    /// <summary>
    /// Bar width in local units, read from the background's x scale; a 0 to 1 progress value is
    /// multiplied by it to place the chick.
    /// </summary>
    private float m_progressBarWidth;
    private Vector3 m_chickStartPosition;
    /// <summary>
    /// Set once an update has shown the chick; EndProgressBar does nothing while this is false.
    /// </summary>
    private bool m_isChickDisped;
    /// <summary>
    /// Progress value and Time.time of the previous update, which together give the download rate
    /// for the walk speed.
    /// </summary>
    private float m_delayPercent;
    private float m_delayTime;
    /// <summary>
    /// Particle start lifetime as authored; the walk speed is set by dividing it by a ratio clamped
    /// to the range 0.5 to 1.
    /// </summary>
    private float m_animeSpeedBase;
    private TweenPosition m_jumpInTween;
    private TweenPosition m_jumpOutTween;
    private bool m_isJumping;

    public void Init()
    {
        InitInternalLabel();
        InitInternalSprite();

        RemoveSprite("Sprite_Black");

        m_progressBar = transform.FindChild( "Progress Bar" ).gameObject.GetComponent<UISlider>();
        m_progressBar.sliderValue = 0;

        m_chickWalkObject  = transform.FindChild("Tick_Walk_Anime");
        m_chickDeathObject = transform.FindChild("Tick_Death_Anime");
        m_chickBloodObject = transform.FindChild("Tick_Death_Blood");

        m_progressBarWidth = transform.FindChild("Progress Bar/Background").transform.localScale.x;
        m_chickStartPosition = m_chickWalkObject.localPosition;
        m_chickAnimeSystem = m_chickWalkObject.transform.FindChild("Tick_Walk").GetComponent<ParticleSystem>();
        m_animeSpeedBase = m_chickAnimeSystem.startLifetime;

        m_chickWalkObject.gameObject.SetActive(false);
        m_chickDeathObject.gameObject.SetActive(false);
        m_chickBloodObject.gameObject.SetActive(false);

        // ローカライズ
        this.Labels["Text_Download"].text = Localization.instance.Get("COMMON_DOWNLOADING");
        this.Labels["Text_WiFi"].text = Localization.Localize("COMMON_DOWNLOADING_02");

        // The walk object must carry two TweenPosition components: the one whose from.x is 0
        // becomes the upward jump and the other the downward one.
        TweenPosition[] tweenArray = m_chickWalkObject.GetComponents<TweenPosition>();

        if ( tweenArray[0].from.x == 0f ) 
        {
            this.m_jumpInTween = tweenArray[0];
            this.m_jumpOutTween = tweenArray[1];
        }
        else
        {
            this.m_jumpInTween = tweenArray[1];
            this.m_jumpOutTween = tweenArray[0];
        }

        // Only y is set here, up by JUMP_HEIGHT from the start height and back down; x is
        // rewritten on every progress update so the jump happens where the chick stands.
        this.m_jumpInTween.from.y = this.m_chickStartPosition.y;
        this.m_jumpInTween.to.y = this.m_chickStartPosition.y + JUMP_HEIGHT;

        this.m_jumpOutTween.from.y = this.m_chickStartPosition.y + JUMP_HEIGHT;
        this.m_jumpOutTween.to.y = this.m_chickStartPosition.y;

        this.m_jumpInTween.enabled = false;
        this.m_jumpOutTween.enabled = false;

        // The view stays hidden until the first progress update activates it.
        this.gameObject.SetActive(false);

        // Starting time for the first rate measurement; m_delayPercent starts at 0.
        this.m_delayTime = Time.time;
    }

    public static void SetDispError(System.Action didRetry)
    {
        // Runs the retry callback at once and shows nothing.
        didRetry();
    }

    public void DispProgressBar(DownloadingProgessData data)
    {
        m_data = data;
        // Subscribing first means every later change redraws the bar; an immediate draw happens
        // only when the data reports that a download is needed.
        m_data.DidChangeEvent += UpdateProgressBar;

        if( m_data.IsNeedDownlaoding )
        {
            UpdateProgressBar(m_data);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update() {
    }

    private void UpdateProgressBar(DownloadingProgessData data)
    {
        // A download that is already complete before the view was ever shown does not bring the
        // view up.
        if (!gameObject.activeSelf && data.ProgressValue == 1.0f)
        {
            return;
        }
        gameObject.SetActive(true);

        m_chickWalkObject.gameObject.SetActive(true);

        float progress = data.ProgressValue;
        // リトライ初回、残りダウンロード数が多い場合、
        // パーセンテージが動くように以下の計算
        if (AppMng.Inst.KeepedRadLeftFileNum < data.LeftFileNum)
        {
            AppMng.Inst.KeepedRadLeftFileNum = data.LeftFileNum;
        }
        else
        {
            progress = data.ProgressValueRetryed(AppMng.Inst.KeepedRadLeftFileNum);
        }

        m_progressBar.sliderValue = progress;

        progress *= 100;
        // Two decimal digits: progress 0.12345 becomes 12.345, then (int)1234.5 % 100 = 34, so the
        // label reads 12.34.
        int dotProgress = (int)(progress * 100) % 100;

        this.Labels["Label_Persent"].text = ((int)progress).ToString() + "." + dotProgress.ToString("00");
        this.Labels["Text_Download"].text = Localization.Localize("COMMON_DOWNLOADING_01", data.LeftFileNum.ToString());

        Vector3 LocalPosition = m_chickWalkObject.localPosition;
        // Chick x is the start x plus the bar width times the progress fraction; with a width of
        // 400 at 25% it sits 100 units right of the start.
        m_chickWalkObject.localPosition = new Vector3( m_chickStartPosition.x + m_progressBarWidth * (progress / 100), LocalPosition.y, LocalPosition.z) ;

        float diffT = Time.time - m_delayTime;
        float diffP = (data.ProgressValue - m_delayPercent) * 100.0f;
        // Rate is percentage points per second times 4, clamped to 0.5 to 1. For example, 1 point
        // in 2 s gives 2, clamped to 1, so the lifetime stays at base; 1 point in 8 s gives 0.5,
        // which doubles the lifetime and slows the animation. The rate uses the raw ProgressValue,
        // not the adjusted one.
        float ratio = (diffP / diffT) * 4.0f;

        if (ratio < 0.5f) ratio = 0.5f;
        if (ratio > 1.0f) ratio = 1.0f;
        m_chickAnimeSystem.startLifetime = m_animeSpeedBase / ratio;

        m_delayTime = Time.time;
        m_delayPercent = data.ProgressValue;

        // Both tweens are pinned to the chick's current x so a tap mid-download jumps in place.
        this.m_jumpInTween.from.x = m_chickStartPosition.x + m_progressBarWidth * (progress / 100);
        this.m_jumpInTween.to.x = m_chickStartPosition.x + m_progressBarWidth * (progress / 100);
        this.m_jumpOutTween.from.x = m_chickStartPosition.x + m_progressBarWidth * (progress / 100);
        this.m_jumpOutTween.to.x = m_chickStartPosition.x + m_progressBarWidth * (progress / 100);
        m_isChickDisped = true;
    }

    public void EndProgressBar()
    {
        // Only after an update has shown the chick; otherwise the bar is left untouched.
        if (m_isChickDisped)
        {
            m_progressBar.sliderValue = 1;
            this.Labels["Label_Persent"].text = "100.00";
            this.Labels["Text_Download"].text = Localization.Localize("COMMON_DOWNLOADING_01", "0");

            m_chickDeathObject.gameObject.SetActive(true);
            m_chickBloodObject.gameObject.SetActive(true);
            m_chickWalkObject.gameObject.SetActive(false);
            // The death frame goes to the full bar width at the chick's original height, and the
            // blood frame is placed on it.
            m_chickDeathObject.localPosition = new Vector3(m_chickStartPosition.x + m_progressBarWidth, m_chickStartPosition.y,m_chickStartPosition.z);
            m_chickBloodObject.localPosition = m_chickDeathObject.localPosition;

            SoundMng.Inst.SE.Play( SoundDefine.SE.SND2001, false, false );
        }
    }

    public void tapChick()
    {
        // m_isJumping blocks a new jump until jumpOutEnd clears it.
        if ( !this.m_isJumping )
        {
            this.m_jumpInTween.enabled = true;
            this.m_jumpInTween.Reset();
            this.m_jumpInTween.Play(true);
            this.m_isJumping = true;
        }
    }

    public void jumpInEnd()
    {
        this.m_jumpInTween.enabled = false;
        // Turns the upward tween off and plays the downward tween from its start.
        this.m_jumpOutTween.enabled = true;
        this.m_jumpOutTween.Reset();
        this.m_jumpOutTween.Play(true);
    }

    public void jumpOutEnd()
    {
        this.m_jumpOutTween.enabled = false;
        this.m_isJumping = false;
    }
}
