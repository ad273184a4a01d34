/*
 * Runs the carrier air-support sequence. Play stops the UI timer, locks shooting, opens the
 * transceiver view and loads the air-support model through a callback that parents and hides it
 * and starts the steps. Update waits for the transceiver to end, plays the helicopter sound, shows
 * the air support and marks live enemies. It then settles the kills in AirSupportCalc and finally
 * disposes both views and unlocks shooting.
 */
using UnityEngine;

public class UIGimmickCarrier : MonoBehaviour
{
	private enum EStep
	{
		eWait = 0,
		eGetItem,
		eSoundHeli,
		eWaitAnim,
		eTransceiver,
		eAirSupport,
		eEnd,
	};

	private bool m_Init;
	private EStep m_Step;
	private int m_CardGetCount;
	private float m_Time;
	private SceneHunt m_Scene;
	private HEnemyEmitter m_EnemyEmitter;
	private VibrationControl m_Vibration;
	private UIMng m_UIMng;
	private UICarrierGetTransceiver m_UITrans;
	private UICarrierAirSupport m_UIAirSupport;

	// Use this for initialization
	public static UIGimmickCarrier Create(UIMng uimng, HEnemyEmitter enemyEmit)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Hunt/Gimmick/Carrier/UI_Carrier")) as GameObject;
		// This uses GetComponent, not AddComponent, so the prefab must already carry this
		// component.
		UIGimmickCarrier carrierView = obj.GetComponent<UIGimmickCarrier>();
		
		carrierView.Init( uimng, enemyEmit );	
		return carrierView;
	}

	public void Play(int cardGetCount)
	{
		m_CardGetCount = cardGetCount;

		//----------------
		// ヘリ画像がエフェクトあり
		// パスと生成処理あり
		//-----------------
		m_UIMng.Timer.Stop();
		m_UIMng.BulletMng.Button.SetShootBullet(false, true);
		// Shooting stays locked until eEnd restores it.
		m_UIMng.BulletMng.Button.SetLockShoot(true);
		m_UITrans = UICarrierGetTransceiver.Create(m_UIMng);
		string objName = HuntDefine.EStage.eCarrier.ToString () + HuntAssetDefine.CARRIER_OBJ_NAME[2];
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab( 0, objName, delegate(int idx, GameObject obj)
		{
			if( obj != null )
			{
				GameObject cloneObj = (GameObject)GameObject.Instantiate( obj );
				ParentChild.MakeParentChild( this.gameObject, cloneObj );
				
				m_UIAirSupport = cloneObj.AddComponent<UICarrierAirSupport>();
				m_UIAirSupport.Init();
				m_UIAirSupport.SetDisplay(false);
				
				// Only a non-null model moves the sequence to eGetItem; otherwise nothing here
				// advances it, and shooting stays locked.
				m_Step = EStep.eGetItem;
			}
		});

		m_Time = 0.0f;
		m_Step = EStep.eWait;
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!m_Init)
		{
			return;
		}
		switch (m_Step)
		{
		case EStep.eWait:
			break;
		case EStep.eGetItem:
			// アイテムGETが終わったか
			if (m_UITrans.IsEnd())
			{
				m_Time = 0.0f;
				m_Step = EStep.eSoundHeli;
			}
			break;
		case EStep.eSoundHeli:
			m_Time += Time.deltaTime;
			if (m_Time >= 0.5f)
			{
				SoundMng.Inst.SE.Play(SoundDefine.SE.SND2018, false, false);
				m_Step = EStep.eWaitAnim;
			}
			break;
		case EStep.eWaitAnim:
			// m_Time carries over from eSoundHeli, so this fires at 1.0 s in total, 0.5 s after
			// the helicopter sound.
			m_Time += Time.deltaTime;
			if (m_Time >= 1.0f)
			{
				SoundMng.Inst.SE.Play(SoundDefine.SE.SND2019, false, false);
				m_UIAirSupport.SetDisplay(true);
				SetHitEnemyAnim();
				m_Vibration.PlayVibration(3, true);
				m_Time = 0.0f;
				m_Step = EStep.eAirSupport;
			}
			break;
		case EStep.eAirSupport:
			m_Time += Time.deltaTime;
			// The air support shows for 3.0 s; both views then stay for 2.0 s more in eEnd before
			// disposal.
			if (m_Time >= 3.0f)
			{
				m_UIAirSupport.SetDisplay(false);
				AirSupportCalc();
				m_Time = 0.0f;
				m_Step = EStep.eEnd;
			}
			break;
		case EStep.eEnd:
			m_Time += Time.deltaTime;
			if (m_Time >= 2.0f)
			{
				m_UITrans.Dispose();
				m_UIAirSupport.Dispose();
				m_UIMng.BulletMng.Button.SetLockShoot(false);
				m_UIMng.BulletMng.Button.SetShootBullet(true, true);		
				m_Step = EStep.eWait;
			}
			break;
		}
	}

	private void Init(UIMng uimng, HEnemyEmitter enemyEmit)
	{
		if (m_Init)
		{
			return;
		}
		
		m_UIMng = uimng;
		m_Scene = GameMng.Inst.ThisScene<SceneHunt>();
		m_EnemyEmitter = enemyEmit;
		m_Vibration = VibrationControl.Open();
		m_Init = true;
	}

	private void SetHitEnemyAnim()
	{
		// Scans the scene for every HEnemyBase and skips dead ones.
		HEnemyBase[] enemys = FindObjectsOfType<HEnemyBase>();
		foreach (HEnemyBase enemy in enemys)
		{
			if (!enemy.IsDead())
			{
				enemy.SetAirSupport();
			}
		}
	}

	private void AirSupportCalc()
	{
		// まずは殺害処理
		int badCardNum = m_CardGetCount - m_EnemyEmitter.EnemyMax ;
		HuntCardInfo[] badCards = new HuntCardInfo[badCardNum];
		HEnemyBase[] enemys = FindObjectsOfType<HEnemyBase>();
		for (int i = 0; i < badCardNum; i++)
		{
			HuntCardInfo info = GameMng.Inst.HuntInfo.GetHuntCardInfo();
			if (info != null)
			{
				badCards[i] = info;
			}
		}
		foreach (HEnemyBase enemy in enemys)
		{
			if (!enemy.IsDead())
			{
				HEnemyParachute para = enemy.gameObject.GetComponent<HEnemyParachute>();
				if (para != null)
				{
					// Parachute enemies that are already falling get the ePara death; all other
					// live enemies get eAirSupport.
					if (para.IsFall())
					{
						enemy.CriticalCalc(HEnemyAnim.EDead.ePara, HuntDefine.EResType.eGimmick, false, false);
					}
					else
					{
						enemy.CriticalCalc(HEnemyAnim.EDead.eAirSupport, HuntDefine.EResType.eGimmick, false, false);
					}
				}
				else
				{
					enemy.CriticalCalc(HEnemyAnim.EDead.eAirSupport, HuntDefine.EResType.eGimmick, false, false);
				}
			}
		}

		// 上記で処理できなかったものは、カード獲得に変更
		for (int i = 0; i < badCardNum; i++)
		{
			// Null entries from fetches that returned nothing are skipped, and each remaining card
			// is granted to the scene as a gimmick card get.
			if (badCards[i] == null)
			{
				continue;
			}
			HuntCardGetInfo cardInfo = new HuntCardGetInfo(badCards[i], HuntDefine.EResType.eGimmick, 1);
			m_Scene.SetCardGet(cardInfo, false, false, Vector3.zero);
		}
	}
}
