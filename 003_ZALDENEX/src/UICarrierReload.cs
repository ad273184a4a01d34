/*
 * Carries out the auto-reload supply effect and its text pop-up. Init locks shooting,
 * quick-reloads and hides the reload and rifle displays. Update then fills the bullet gauge for
 * half a second, unlocks, charges the bullets to maximum and shows the text. The text stays up
 * until the shared timer reaches the base class's 3 seconds, and then the object destroys itself.
 */
using UnityEngine;

public class UICarrierReload : UICarrierBase
{
	private enum EStep
	{
		eWait,
		eReload,
		eTextAnim,
	}
		
	private const float RELOAD_TIME = 0.1f;

	/// <summary>
	/// Kept separate from the base class's private flag; this one guards the extra setup done here.
	/// </summary>
	private bool m_Init = false;
	private EStep m_Step = EStep.eWait;
	private GameObject m_AnimObj = null;
	
	public static UICarrierReload Create(UIMng uimng)
	{
		GameObject obj = GameObject.Instantiate (MCSceneAssets.Load ("Hunt/Gimmick/Carrier/Text_AutoReload")) as GameObject;
		UICarrierReload anim = obj.AddComponent<UICarrierReload>();
		anim.Init(uimng);
		return anim;
	}

	protected override void Init(UIMng uimng)
	{
		if (m_Init) return;
		base.Init(uimng);
		m_AnimObj = transform.FindChild("Text_AutoReload").gameObject;
		m_AnimObj.SetActive (false);

		m_Scene.BulletMng.SetBulletLock (true);
		m_Scene.BulletMng.QuickReload ();

		m_UIMng.BulletMng.SetReloadingDisp( false );
		m_UIMng.BulletMng.SetDispRifle(false);
		m_UIMng.BulletMng.Button.SetShootBullet(false, true);
		m_Step = EStep.eReload;
		m_Init = true;
	}
	
	private void Start()
	{

	}
	
	private void Update()
	{
		if( !m_Init ){
			return;
		}
		switch(m_Step) {
		case EStep.eWait:
			break;
		case EStep.eReload:
			m_Time += Time.deltaTime;
			m_UIMng.BulletMng.LoadingBullet( m_Time, RELOAD_TIME, true ); 
			// The lock is applied again every frame, so shooting stays blocked until the 0.5
			// second mark.
			m_Scene.BulletMng.SetBulletLock (true);
			// m_Time is not reset here, so the text step continues from about 0.5 s and lasts
			// about 2.5 s until IsAnimPlaying turns false at 3 s.
			if (m_Time >= 0.5f) {
				//再装着音
				ExecSound();
				m_UIMng.BulletMng.Button.SetShootBullet(true, true);
				m_Scene.BulletMng.SetBulletLock (false);
				m_Scene.BulletMng.ChargeBulletMax ();
				m_AnimObj.SetActive(true);
				m_Step = EStep.eTextAnim;
			}
			break;
		case EStep.eTextAnim:
			m_Time += Time.deltaTime;
			if (!IsAnimPlaying()) {
				m_Step = EStep.eWait;
				Dispose();
			}
			break;
		}
	}
}
