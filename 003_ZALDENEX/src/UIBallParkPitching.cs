/*
 * Runs the pitching-machine mode. Init picks the left or right tank and button from the position
 * setting. Play starts a white flash that Update fades in over one second. A coroutine then fills
 * the normal bullets, swaps in the pitching UI and waits until the tank's balls are used up. A
 * second fade follows, then the normal UI returns. Each shot from onBtnPitching hits the target or
 * creates a missed ball, spends a tank ball, and holds the button off briefly.
 */
using System.Collections;
using UnityEngine;

public class UIBallParkPitching : UIBallParkBase
{
	/// <summary>
	/// Seconds of the opening fade.
	/// </summary>
	private const float FADE_START_TIME = 1.0f;
	/// <summary>
	/// Seconds of the closing fade.
	/// </summary>
	private const float FADE_END_TIME = 0.8f;
	[SerializeField]
	private UISprite m_PitingScoop = null;
	[SerializeField]
	private UISprite m_WhiteFlame = null;
	[SerializeField]
	private UIAnchor m_AnchorL = null;
	[SerializeField]
	private UIAnchor m_AnchorR = null;
	[SerializeField]
	private UIBallParkTank m_TankL = null;
	[SerializeField]
	private UIBallParkTank m_TankR = null;
	[SerializeField]
	private UIBallParkButton m_ButtonL = null;
	[SerializeField]
	private UIBallParkButton m_ButtonR = null;

	private UIBallParkTank m_Tank;
	private UIBallParkButton m_Button;

	private enum EStep
	{
		eWait,
		eStart,
		eEnd,
	}
	private UIGimmickBallPark m_UIGimmick;
	private Camera m_MainCamera;
	private GameObject m_ShotPosObj;
	/// <summary>
	/// eWait does nothing each frame; eStart and eEnd run one fade step per Update.
	/// </summary>
	private EStep m_Step = EStep.eWait;
	/// <summary>
	/// True during the 0.3-second cooldown after each shot.
	/// </summary>
	private bool m_IsDisableBtn = false;
	public void Init(UIMng uimng,UIGimmickBallPark uigimmick,Camera mainCamera,GameObject shotPosObj)
	{
		// Later calls return at once, so the first call's side and references stay in place.
		if(m_Init)
		{
			return;
		}
		// Only the chosen side's anchor gets the UI camera, and the other side's tank and button
		// are hidden for good.
		if(ZALDENEXApp.SharedInstance.LocalData.Config.Position == GameDefine.EConfigPos.eLeft)
		{
			m_AnchorL.uiCamera = uimng.UICamera;
			m_Tank = m_TankL;
			m_Button = m_ButtonL;
			m_TankR.SetDisp(false);
			m_ButtonR.SetDisp(false);
		}
		else
		{
			m_AnchorR.uiCamera = uimng.UICamera;
			m_Tank = m_TankR;
			m_Button = m_ButtonR;
			m_TankL.SetDisp(false);
			m_ButtonL.SetDisp(false);
		}
		InitBase(uimng);
		m_Tank.Init();
		m_Button.Init();
		m_Tank.SetDisp(false);
		m_Button.SetDisp(false);
		m_PitingScoop.enabled = false;
		m_WhiteFlame.enabled = false;
		m_UIGimmick = uigimmick;
		m_MainCamera = mainCamera;
		m_ShotPosObj = shotPosObj;
		PSP2KeyInputHelper.AttachHuntShootButtonMessage(m_Button.GetComponent<UIButtonMessage>());
		m_Init = true;
	}

	public void Play()
	{
		m_WhiteFlame.enabled = true;
		m_Time = 0.0f;
		m_Step = EStep.eStart;
	}

	private void Start()
	{
	}

	private void Update()
	{
		switch(m_Step)
		{
			case EStep.eWait:
				break;
			case EStep.eStart:
				StartPitching();
				break;
			case EStep.eEnd:
				EndPitching();
				break;
		}
	}

	private IEnumerator ButtonWaitInterval()
	{
		// The cooldown uses scaled WaitForSeconds, so it stretches when the time scale drops.
		m_IsDisableBtn = true;
		m_Button.SetShootBall(false);
		yield return new WaitForSeconds(0.3f);
		m_Button.SetShootBall(true);
		m_IsDisableBtn = false;
	}

	private IEnumerator WatchFinishPitchingMachine()
	{
		// Normal bullets are filled to the maximum before the pitching UI replaces them.
		m_Scene.BulletMng.ChargeBulletMax();
		SetDispPitcingmachine(true);
		m_WhiteFlame.enabled = false;
		//使い終わるまでしばし待機
		do
		{
			// Polls once per frame; shots in onBtnPitching advance the tank until it reports its
			// maximum.
			yield return null;
		} while(!m_Tank.IsUseShotMax());
		//使い終わったらER終了
		m_WhiteFlame.enabled = true;
		m_Time = 0.0f;
		m_Step = EStep.eEnd;
	}

	private void SetDispPitcingmachine(bool isDisplay)
	{
		// Each normal bullet element gets the opposite of isDisplay, so the normal and pitching
		// UIs are never shown together.
		m_UIMng.BulletMng.Bullet.SetDispBullet(!isDisplay);
		m_UIMng.BulletMng.Button.SetDispShootBtn(!isDisplay);
		m_UIMng.BulletMng.MainScoop.enabled = !isDisplay;
		m_PitingScoop.enabled = isDisplay;
		m_Tank.SetDisp(isDisplay);
		m_Button.SetDisp(isDisplay);
	}

	private void StartPitching()
	{
		m_Time += AppMng.DeltaTime;
		if(m_Time >= FADE_START_TIME)
		{
			// Forces alpha to 1 so the last partial step doesn't leave the flash short of full.
			var color = m_WhiteFlame.color;
			m_WhiteFlame.color = new Color(color.r,color.g,color.b,1.0f);
			StartCoroutine("WatchFinishPitchingMachine");
			m_Time = 0.0f;
			m_Step = EStep.eWait;
			return;
		}

		// Alpha follows elapsed time: for example, 0.25 seconds gives 0.25, and 0.5 seconds gives
		// 0.5.
		float alpha = m_Time / FADE_START_TIME;
		{
			var color = m_WhiteFlame.color;
			m_WhiteFlame.color = new Color(color.r,color.g,color.b,alpha);
		}
	}

	private void EndPitching()
	{
		m_Time += AppMng.DeltaTime;
		if(m_Time >= FADE_END_TIME)
		{
			// Once 0.8 seconds have passed, the pitching UI is removed and the flash is hidden
			// while still near full alpha.
			SetDispPitcingmachine(false);
			m_WhiteFlame.enabled = false;
			m_Step = EStep.eWait;
			return;
		}

		// Alpha rises here as well: for example, 0.4 seconds gives 0.4 / 0.8 = 0.5.
		float alpha = m_Time / FADE_END_TIME;
		{
			var color = m_WhiteFlame.color;
			m_WhiteFlame.color = new Color(color.r,color.g,color.b,alpha);
		}
	}

	private void onBtnPitching()
	{
		//ER中やリザルト中は押せない
		if(m_UIGimmick.IsPlayExtraInnings())
		{
			return;
		}
		if(m_UIGimmick.IsPlayEffect())
		{
			return;
		}
		if(m_Scene.IsCardGet)
		{
			return;
		}
		//終わってたら動かない
		if(m_UIMng.Timer.IsEnd(false))
		{
			return;
		}
		//ボタンが無効化されてるか、残弾が無かったら動かない
		if(m_IsDisableBtn || m_Tank.IsUseShotMax())
		{
			return;
		}
		bool isShake = true;
		ThrowBase.EType throw_type = ThrowBase.EType.eThrow;
		// A hit takes its effect from the type of the collider under the target. A gimmick may
		// turn off the shake, and a thrown object sets the sound type.
		if(m_UIMng.Target.IsTarget == true)
		{
			switch(m_UIMng.Target.HitColi)
			{
				case HuntDefine.EHitColi.eEnemy:
					var colis = m_UIMng.Target.HitInfo.collider.GetComponent<HEnemyColi>();
					if(colis != null)
					{
						colis.HitCalc(colis.GetComponent<Collider>(),m_UIMng.Target.HitInfo.point);
					}
					break;
				case HuntDefine.EHitColi.eGimmick:
					var gimmick = m_UIMng.Target.HitInfo.collider.GetComponent<GimmickBase>();
					if(gimmick != null)
					{
						gimmick.HitCalc();
						isShake = gimmick.IsShake;
					}
					break;
				case HuntDefine.EHitColi.eThrow:
					var throw_base = m_UIMng.Target.HitInfo.collider.GetComponent<ThrowBase>();
					if(throw_base != null)
					{
						throw_base.HitCalc(m_UIMng.Target.HitInfo.point);
						throw_type = throw_base.Type;
					}
					break;
			}
		}
		else
		{
			//外したボールをここで生み出す
			GameObject ball = m_UIGimmick.CreateBall();
			BaseBallObj ballObj = ball.GetComponent<BaseBallObj>();
			if(ballObj != null)
			{
				ballObj.Init(m_UIGimmick);
				ballObj.PlayMissShot(m_MainCamera,m_ShotPosObj.transform.position);
			}
			m_Scene.HitUI(false);
		}
		//弾数減らして
		m_Tank.UseShotBall();
		//画面揺らして
		if(isShake)
		{
			m_Scene.Shake(SceneHunt.EShake.eShoot);
		}
		//音を鳴らして
		if(throw_type == ThrowBase.EType.eBall)
		{
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND2024);
		}
		else
		{
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND2020);
		}
		StartCoroutine("ButtonWaitInterval");
	}
}
