/*
 * Runs the hunting HUD's ammo display. Init picks the left or right bullet row and shoot button
 * from the configured position, hides the other pair, caches the shot effect's tween and base
 * scale, and fills the magazine. UseBullet hides a round and plays a shrinking flash.
 * LoadingBullet restores rounds as reload time passes. LoadBullet and DispReloading switch between
 * the loaded and reloading states, toggling the reloading text, the shoot button and the rifle
 * animation. Init must run before the other methods because they use the chosen row and button.
 */
using UnityEngine;

public class UIBulletMng : MonoBehaviour
{
    private const int BULLET_NUM = 5;

    //---------------------------------------------------------------------------------------
    // Member

    // 汎用
    private int m_Counter;                  //弾のリロードカウンター
    /// <summary>
    /// When true, DispReloading returns early, and SetDispRifle stops the rifle even when asked to
    /// show it.
    /// </summary>
    private bool m_Lock = false;

    // Object Parts
    [SerializeField]
    private UISprite m_UISprite_Scoop_main;
    [SerializeField]
    private UISlicedSprite m_UISlicedSprite_Reloading;      //リロード文字
    [SerializeField]
    private UIRifle m_Rifle;                                //ライフルUI

    [SerializeField]
    private UIBullet m_UIBulletL;
    /// <summary>
    /// Chosen in Init; Bullet and Button return null before that.
    /// </summary>
    private UIBullet m_UIBullet;

    [SerializeField]
    private UIBullet m_UIBulletR;

    [SerializeField]
    private UIHuntButton m_ButtonL;
    private UIHuntButton m_HuntButton;

    [SerializeField]
    private UIHuntButton m_ButtonR;

    public UIBullet Bullet
    {
        get { return m_UIBullet; }
    }
    public UIHuntButton Button
    {
        get { return m_HuntButton; }
    }
    public UISprite MainScoop
    {
        get { return m_UISprite_Scoop_main; }
    }


    [SerializeField]
    private GameObject m_ShotEffectObj;
    private TweenScale m_TweenScale_ShotEffect;
    private Vector3 m_ShotEffectBaseScale = new Vector3();

    //---------------------------------------------------------------------------------------
    // Operation

    ///
    /// リセット
    /// 
    public void Init()
    {
        m_Rifle.Init();

        // Requires ZALDENEXApp.SharedInstance to exist.
        if (ZALDENEXApp.SharedInstance.LocalData.Config.Position == GameDefine.EConfigPos.eLeft)
        {
            m_UIBullet = m_UIBulletL;
            m_UIBulletR.SetDispBullet(false);

            m_HuntButton = m_ButtonL;
            m_ButtonR.SetDispShootBtn(false);

        }
        else
        {
            m_UIBullet = m_UIBulletR;
            m_UIBulletL.SetDispBullet(false);

            m_HuntButton = m_ButtonR;
            m_ButtonL.SetDispShootBtn(false);
        }

        m_UIBullet.Init();
        m_HuntButton.Init();

        // m_ShotEffectObj needs a TweenScale component, which UseBullet drives.
        m_TweenScale_ShotEffect = m_ShotEffectObj.GetComponent<TweenScale>();
        m_ShotEffectBaseScale = m_ShotEffectObj.transform.localScale;
        SetDispShotEffect(false);

        // Starts with a full magazine, hidden reloading text and an enabled shoot button.
        LoadBullet();
    }

    public void SetLock( bool isLock )
    {
        m_Lock = isLock;
    }

    public void Exec()
    {
        if (m_UISlicedSprite_Reloading.enabled)
        {
            Color c = m_UISlicedSprite_Reloading.color;
            // Alpha is |sin(5t)|, so it ranges from 0 to 1 and repeats every π/5 seconds, about
            // 0.63 s.
            c.a = Mathf.Abs(Mathf.Sin(Time.time * 5f));
            m_UISlicedSprite_Reloading.color = c;
        }
    }

    public void SetDispShotEffect(bool disp)
    {
        // A request to show an effect that is already active is ignored.
        if (disp && m_ShotEffectObj.activeSelf) { return; }
        
        m_ShotEffectObj.SetActive(disp);
    }

    public void UseBullet( int idx )
    {
        m_UIBullet.UseBullet(idx);


        // Shrinks the effect from its base scale to zero over 0.15 s; Reset and Play(true) restart
        // the tween forward on every shot.
        m_TweenScale_ShotEffect.from = m_ShotEffectBaseScale;
        m_TweenScale_ShotEffect.to = Vector3.zero;
        m_TweenScale_ShotEffect.duration = 0.15f;
        m_TweenScale_ShotEffect.enabled = true;
        m_TweenScale_ShotEffect.Reset();
        m_TweenScale_ShotEffect.Play(true);
    }
    /// <summary>
    /// 弾装填UI制御
    /// </summary>
    /// <param name="now">リロード開始からの経過時間</param>
    /// <param name="max">リロード完了までの時間</param>
    public void LoadingBullet( float now, float max, bool isQuick = false )
    {
        if (isQuick)
        {
            LoadingBulletQuick();
            return;
        }

        // The reload time is split into five equal steps. With max 2.5, rounds return at 0.5, 1.0,
        // 1.5, 2.0 and 2.5 s.
        float one = max / BULLET_NUM;
        float next = one * m_Counter + one;

        // At most one round is restored per call, even if now has crossed several boundaries.
        if (now >= next)
        {
            m_UIBullet.LoadingBullet();

            m_Counter++;
        }

        if (now >= max)
        {
            m_Counter = 0;
        }
    }
    /// <summary>
    /// Restores one round per call, with no timing.
    /// </summary>
    private void LoadingBulletQuick()
    {
        m_UIBullet.LoadingBullet();
    }

    /// <summary>
    /// 弾を装填する
    /// </summary>
    public void LoadBullet()
    {
        m_UIBullet.ChargeBulletMax();
        // Hides the reloading text and brightens and enables the shoot button.
        m_UISlicedSprite_Reloading.enabled = false;
        m_HuntButton.SetShootBullet(true);

        // ライフルUI停止
        m_Rifle.Stop();
    }

    /// <summary>
    /// リロード文字を表示する
    /// </summary>
    public void DispReloading()
    {
        // While locked, neither the text, the button nor the rifle changes.
        if (m_Lock) { return; }

        m_UISlicedSprite_Reloading.enabled = true;
        m_HuntButton.SetShootBullet(false);

        // ライフルUI再生
        m_Rifle.Play();
    }


    //装填中弾表示・非表示
    public void SetDispBullet(bool disp)
    {
        m_UIBullet.gameObject.SetActive(disp);
    }

    //ライフルUI表示・非表示
    public void SetDispRifle(bool disp)
    {
        if (disp && !m_Lock)
        {
            m_Rifle.Play();
        }
        else
        {
            m_Rifle.Stop();
        }
    }

    // AREA の場合は表示し続ける
    public void SetReloadingDisp( bool disp )
    {
        // Hiding text that is already hidden while locked returns early; otherwise visibility is
        // set directly.
        if ( !disp && m_Lock && !m_UISlicedSprite_Reloading.enabled ) { return; }
        m_UISlicedSprite_Reloading.enabled = disp;
    }

    //---------------------------------------------------------------------------------------
    // Private
    
    // Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// リロード文字
        if (m_UISlicedSprite_Reloading.enabled)
        {
            // Pulses the reloading text's alpha while it is shown, the same way as Exec.
            Color c = m_UISlicedSprite_Reloading.color;
            c.a = Mathf.Abs(Mathf.Sin(Time.time * 5f));
            m_UISlicedSprite_Reloading.color = c;
        }
	}
}
