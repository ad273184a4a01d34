/*
 * Prison stage gimmick that queues dog house cards and spawns dog houses one at a time. When the
 * dog button is used, it stuns the in-view enemy nearest the screen origin and spawns a dog model
 * aimed at it. m_IsUseGimmick blocks further dog houses until the dog effect's counter ends and
 * CreateDogHouse is called again. m_LockCreate blocks repeated CreateDog presses until
 * SetLockCreateDog(false) is called. Build it through Create, because Init is private and sets the
 * UI manager, emitter and card list.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 刑務所ギミック
/// </summary>
public class UIGimmickPrison : MonoBehaviour
{
	//------------------------------------------------------------
	//
	//------------------------------------------------------------

	[SerializeField]
	private UIPrisonGetDogEffect	m_DogEffect;

	[SerializeField]
	public float	ANIM_WALK_SPEED = 1f;
	[SerializeField]
	public float	ANIM_TOP_SPEED = 2f;

	[SerializeField]
	public float	BASE_WALK_TIME = 0.1f;

	[SerializeField]
	public float	BASE_TOP_TIME = 0.5f;

	//-- ボタン
	[SerializeField]
	private UIButtonMessage	gimmickUseButtonL;
	[SerializeField]
	private UIButtonMessage	gimmickUseButtonR;

	private	UIMng							m_UIMng;
	private Camera							m_MainCamera;
	private	HEnemyEmitter					m_EnemyEmitter;

	// モデル
	private GameObject						m_DogModel = null;			// 犬
	private GameObject						m_DogHouseModel = null;		// 犬小屋

	// 小屋の呼び出しフラグ
	private bool							m_Init = false;
	/// <summary>
	/// Set by CreateDog and cleared through SetLockCreateDog; while it is set, CreateDog returns at
	/// once.
	/// </summary>
	private bool							m_LockCreate = false;
	private bool							m_IsUseGimmick = false;

	/// <summary>
	/// Index of the last played dog effect; it selects the dog model name and the sound set.
	/// </summary>
	private int								m_EffectID = 0;

	private HuntDefine.EStage				m_Stage = HuntDefine.EStage.eMax;

	// 獲得した犬リスト
	private ArrayList						m_HuntCardList = null;

	/// <summary>
	/// アクティブ状態
	/// </summary>
	public bool IsAliveDogModel
	{
		get { return (m_DogModel != null); }
	}

	/// <summary>
	/// 生成
	/// </summary>
	/// <param name="uimng"></param>
	/// <param name="enemyEmit"></param>
	/// <returns></returns>
	public static UIGimmickPrison Create( UIMng uimng, HEnemyEmitter enemyEmit )
	{
		GameObject work = Object.Instantiate( MCSceneAssets.Load("Hunt/Gimmick/Prison/UI_Prison") ) as GameObject;
		UIGimmickPrison unit = work.GetComponent<UIGimmickPrison>();
		unit.Init( uimng, enemyEmit );
		return unit;
	}


	//----------------------------------------------
	/// <summary>
	/// 非表示
	/// </summary>
	public void InVisible()
	{
		// ゲームオブジェクトを非アクティブしておく
		gameObject.SetActive( false );

		// 犬小屋破棄
		if( m_DogHouseModel != null )
		{
			Destroy( m_DogHouseModel );
			m_DogHouseModel = null;
		}

		// 犬破棄
		if( m_DogModel != null )
		{
			Destroy( m_DogModel );
			m_DogModel = null;
		}
	}

	/// <summary>
	/// 犬獲得演出を再生
	/// </summary>
	public void PlayGetDogEffect( int effectID, int counter )
	{
		// Reactivates the object if InVisible or CreateDogHouse hid it, before the effect starts.
		if( gameObject.activeSelf == false )
		{
			gameObject.SetActive( true );
		}

		m_EffectID = effectID;
		m_DogEffect.PlayEffect( effectID, counter );
	}

	public void CreateDogHouse( HuntCardInfo cardInfo )
	{
		// Once the visible effect's counter has ended, the bullet UI and dog button come back, the
		// gimmick hides, and the busy flag clears so a queued card can proceed.
		if( gameObject.activeSelf == true && m_DogEffect.Counter.IsEnd() == true )
		{
			m_UIMng.BulletMng.Bullet.SetDispBullet( true );
			m_UIMng.BulletMng.Button.SetDispShootBtn( true );

			m_DogEffect.Button.SetDogButton( true );

			gameObject.SetActive( false );

			m_IsUseGimmick = false;
		}

		// Cards with a negative ExtendLotIndex are not queued, but the call can still release an
		// earlier queued card.
		if( 0 <= cardInfo.ExtendLotIndex )
		{
			m_HuntCardList.Add( cardInfo );
		}

		if( 0 < m_HuntCardList.Count )
		{
			if( m_IsUseGimmick == true )
			{
				// 演出が終了していないので、一旦保存しておく
				return;
			}

			// First in, first out: with two cards queued while busy, each later call that finds
			// the gimmick free spawns one dog house from the front.
			HuntCardInfo info = (HuntCardInfo)m_HuntCardList[0];

			// 実際に使用するので、ローカルで抽選
			GameMng.Inst.QuestMng.HuntQuestMng.Add_LotIndex( info.Index );

			// 犬なし
			DogHouse.Create( (HuntDefine.EStage)GameMng.Inst.HuntInfo.StageGimmick, info, this, ( GameObject obj ) =>
				{
					m_DogHouseModel = obj;
				}
			);
			m_HuntCardList.RemoveAt( 0 );
			m_IsUseGimmick = true;
		}
	}

	/// <summary>
	/// UIロックセット
	/// </summary>
	/// <param name="bLock"></param>
	public void SetLockCreateDog(bool bLock)
	{
		m_LockCreate = bLock;
		// The UI lock is released on both lock and unlock; CreateDog sets it again only when it
		// finds a target.
		m_UIMng.Locked = false;
	}

	public void CreateDog()
	{
		if(m_LockCreate)
		{
			return;
		}

		SetLockCreateDog(true);

		HEnemyBase[] enemies = m_EnemyEmitter.GetEnemyInViewList();
		// With no enemy in view the press counts as a miss: the miss sound plays and the button is
		// re-enabled.
		if(enemies == null || enemies.Length <= 0)
		{
			ExecDogButtonSound(true);

			SetLockCreateDog( false );
			m_DogEffect.Button.SetDogButton(true);

			return;
		}

		m_UIMng.Locked = true;
		m_UIMng.Timer.Stop();

		HEnemyBase enemy = GetNearEnemy(enemies);

		// The chosen enemy is stunned for 5 seconds and later passed to the dog as its target.
		enemy.SetStun(5f, true);

		m_DogEffect.Counter.UpdateCount();

		// The model name joins the stage enum name and the PRISON_OBJ_NAME entry for the last
		// effect ID. The model loads asynchronously, and the dog is built in the callback.
		string objName = m_Stage.ToString() + HuntAssetDefine.PRISON_OBJ_NAME[m_EffectID];
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab( 0 , objName, ( int idx, GameObject modelObj ) =>
			{
				if( modelObj != null )
				{
					m_DogModel = GameObject.Instantiate<GameObject>(modelObj);
					HPrisonDog o = m_DogModel.AddComponent<HPrisonDog>();
					o.Init( this, m_MainCamera, m_EnemyEmitter, enemy );

					ExecDogButtonSound( false );
				}
			}

		);
	}

	//============================================================
    //  Private functions
    //============================================================

	/// Use this for initialization
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	private void Init( UIMng uimng, HEnemyEmitter enemyEmitter )
	{
		if(m_Init)
		{
			return;
		}

		m_Stage = (HuntDefine.EStage)GameMng.Inst.HuntInfo.StageGimmick;

		m_UIMng = uimng;
		m_MainCamera = uimng.MapCamera;
		m_EnemyEmitter = enemyEmitter;
		m_HuntCardList = new ArrayList();
		m_IsUseGimmick = false;

		// 犬演出処理
		m_DogEffect.Init( m_UIMng, this );

		// 犬の出現ボタン
		PSP2KeyInputHelper.AttachHuntShootButtonMessage( gimmickUseButtonL );
		PSP2KeyInputHelper.AttachHuntShootButtonMessage( gimmickUseButtonR );

		// 犬ギミック初期化
		InVisible();

		m_Init = true;
	}

	private void ExecDogButtonSound( bool isMiss = false )
	{
		// Effect types other than normal and special play no sound.
		switch( (HuntAssetDefine.EGPrison)m_EffectID )
		{
		case HuntAssetDefine.EGPrison.eDogNormal:
			if( !isMiss )
			{
				// 前
				SoundMng.Inst.SE.Play( SoundDefine.SE.SND2031, false );
			}
			else
			{
				// [すんっ]
				SoundMng.Inst.SE.Play( SoundDefine.SE.SND2032, false );
			}
			break;

		case HuntAssetDefine.EGPrison.eDogSpecial:
			if( !isMiss )
			{
				// たまや
				SoundMng.Inst.SE.Play( SoundDefine.SE.SND2033, false );
			}
			else
			{
				// はずしたー
				SoundMng.Inst.SE.Play( SoundDefine.SE.SND2034, false );
			}
			break;

		default:
			break;
		}
	}

	//------------------------------------------------------------
	/// <summary>
	/// 中心に近い敵を算出
	/// </summary>
	/// <param name="enemyList"></param>
	/// <returns></returns>
	private HEnemyBase GetNearEnemy(HEnemyBase[] enemyList)
	{
		// The caller passes a non-empty array; a single enemy is returned directly.
		if(enemyList.Length <= 1)
		{
			return enemyList[0];
		}

		HEnemyBase retEnemy = enemyList[0];
		// Distance is measured from the screen-space point (0,0,0), the bottom-left corner at zero
		// depth, so each enemy's z depth adds to its score. The strict > keeps the earliest enemy
		// on ties.
		float retLen = Vector3.Distance(Camera.main.WorldToScreenPoint(retEnemy.transform.position), Vector3.zero);
		foreach(HEnemyBase enemy in enemyList)
		{
			float len = Vector3.Distance(Camera.main.WorldToScreenPoint(enemy.transform.position), Vector3.zero);
			if(retLen > len)
			{
				retEnemy = enemy;
				retLen = len;
			}
		}

		return retEnemy;
	}
}
