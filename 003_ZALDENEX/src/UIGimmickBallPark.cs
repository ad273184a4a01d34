/*
 * Runs the ballpark gimmick: it queues pitcher cards, spawns one pitcher model at a time, and
 * plays hit follow-ups. Create instantiates a prefab that already carries this component and its
 * serialized sub-effects, and Init wires them to the UI cameras and map and then hides the object.
 * CreatePitcher(card) filters cards and adds them to m_PitcherArray. The private CreatePitcher
 * loads the model for the head card asynchronously, and Update starts the next load whenever no
 * model exists. ExecHitEvent plays the hit effect and, when it ends, runs the follow-up chosen by
 * the index.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ギミック：球場
/// </summary>
public class UIGimmickBallPark : MonoBehaviour
{
	[SerializeField]
	private UIBallParkDirection m_Direction;
	[SerializeField]
	private UIBallParkHitEffect m_HitEffect;
	[SerializeField]
	private UIBallParkExtraInning m_ExtraInning;
	[SerializeField]
	private UIBallParkPitching m_Pitching;
	[SerializeField]
	private UIBallParkHomeRun m_HomeRun;
	private UIMng m_UIMng;
	private Camera m_MainCamera = null;
	private Camera m_EffectCamera = null;
	private HEnemyEmitter m_EnemyEmitter = null;
	private GimmickEmitter m_GimmickEmmiter= null;
	private GameObject m_MapBase;
	private GameObject m_BulletPosObj;
	private GameObject m_PitcherModel = null;
	/// <summary>
	/// FIFO of HuntCardInfo waiting for a pitcher; index 0 is the card the pending or current model
	/// was built for.
	/// </summary>
	private ArrayList m_PitcherArray;
	private Vector3 m_MainCamForward = new Vector3();
	private bool m_Init = false;
	/// <summary>
	/// While set, Update starts no new pitcher loads; queued cards wait.
	/// </summary>
	private bool m_LockCreate = false;
	/// <summary>
	/// True from the start of a model load until its callback runs, which keeps two loads from
	/// running at once.
	/// </summary>
	private bool m_Loading = false;

	private int m_Index = 0;

	/// <summary>
	/// ステージ
	/// </summary>
	HuntDefine.EStage m_Stage = HuntDefine.EStage.eBallPark;

	public bool IsPlayEffect()
	{
		return m_HitEffect.IsPlaying();
	}

	public bool IsPlayExtraInnings()
	{
		return m_ExtraInning.IsPlayExtraInnings;
	}

	/// <summary>
	/// 土ぼこり生成
	/// </summary>
	public GameObject CreateDust()
	{
		return GameObject.Instantiate (MCSceneAssets.Load ("Hunt/Gimmick/BallPark/Dust_Effect")) as GameObject;
	}

	/// <summary>
	/// 球
	/// </summary>
	public GameObject CreateBall()
	{
		return GameObject.Instantiate (MCSceneAssets.Load ("Hunt/Gimmick/BallPark/BaseBall")) as GameObject;
	}

	/// <summary>
	/// 生成
	/// </summary>
	/// <param name="uimng">UIMng</param>
	/// <param name="enemyEmit">エネミー生成</param>
	/// <param name="gimmickEmit">ギミック生成</param>
	public static UIGimmickBallPark Create(UIMng uimng, HEnemyEmitter enemyEmit, GimmickEmitter gimmickEmit)
	{
		GameObject obj = GameObject.Instantiate (MCSceneAssets.Load ("Hunt/Gimmick/BallPark/UI_EntryPitcher")) as GameObject;

		// GetComponent instead of AddComponent: the prefab already holds this component with its
		// serialized references filled in.
		UIGimmickBallPark hpark = obj.GetComponent<UIGimmickBallPark>();
		hpark.Init(uimng, enemyEmit, gimmickEmit);
		return hpark;
	}

	/// <summary>
	/// 非表示
	/// </summary>
	public void InVisible()
	{
		gameObject.SetActive( false );
		m_HitEffect.InVisible();

		if( m_PitcherModel != null ){
			// Once destroyed, m_PitcherModel compares equal to null under Unity's equality, so
			// Update can load the next queued card.
			GameObject.Destroy( m_PitcherModel.gameObject );
		}
	}

	/// <summary>
	/// 投手生成
	/// </summary>
	public void CreatePitcher(HuntCardInfo cardInfo)
	{
		// The object is shown even when the card is rejected below.
		gameObject.SetActive( true );
		if (cardInfo == null) return;
		// Cards with a negative ExtendLotIndex or with DisableGimmick set never enter the queue.
		if (cardInfo.ExtendLotIndex < 0) return;

		if (cardInfo.DisableGimmick) return;

		if (m_PitcherModel != null)
		{
			m_PitcherArray.Add(cardInfo);
		}
		else
		{
			// The stage used for the model name is refreshed only when a new load is started from
			// here.
			m_Stage = (HuntDefine.EStage)GameMng.Inst.HuntInfo.StageGimmick;
			m_Direction.SetDispEntryPicher( false );
			m_PitcherArray.Add(cardInfo);
			CreatePitcher();
		}
	}

	public void SetLockCreatePitcher(bool isLock)
	{
		m_LockCreate = isLock;
	}

	/// <summary>
	/// 招集非表示
	/// </summary>
	public void InVisibleEntryPicher()
	{
		m_Direction.SetDispEntryPicher( false );
	}

	/// <summary>
	/// ギミック実行
	/// </summary>
	/// <param name="index">created</param>
	/// <param name="ballObj">ball</param>
	public void ExecHitEvent( int index, BaseBallObj ballObj ) {
		// m_Index is a field, and the DidEnd lambda reads it when the effect ends, not when it is
		// assigned, so a later call before the end changes the follow-up.
		m_Index = index;
		m_HitEffect.gameObject.SetActive(true);
		m_HitEffect.Play(m_Index, ballObj);
		m_HitEffect.DidEnd = () => {
			// 0 and any unlisted index have no follow-up, 1 plays extra innings, 2 the pitching
			// machine and 3 the home run.
			switch (m_Index ) {
			case 0:
				break;
			case 1:
				ExecExtraInning();
				break;
			case 2:
				ExecPitchingMachine();
				break;
			case 3:
				ExecHomeRun();
				break;
			default:
				break;	
			}
		};
		// The entry-pitcher prompt is hidden once no cards are waiting.
		if( m_PitcherArray.Count <= 0 ){
			m_Direction.SetDispEntryPicher( false );
		}
	}

	void Start ()
	{
	}

	void Update () 
	{
		if (!m_Init) {
			return;
		}

		if (m_LockCreate) {
			return;
		}

		// Waits for the model to be gone. Because the load is asynchronous, m_PitcherModel stays
		// null until its callback runs, so CreatePitcher skips while a load is pending.
		if (m_PitcherModel == null && m_PitcherArray.Count > 0) {
			CreatePitcher();
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="uimng">UIMng</param>
	/// <param name="enemyEmit">エネミー生成</param>
	/// <param name="gimmickEmit">ギミック生成</param>
	private void Init(UIMng uimng, HEnemyEmitter enemyEmit, GimmickEmitter gimmickEmit) {
		if (m_Init) {
			return;
		}
		

		m_UIMng = uimng;
		m_MainCamera = uimng.MapCamera;
		m_EffectCamera = uimng.Eff2DCamera;
		m_EnemyEmitter = enemyEmit;
		m_GimmickEmmiter = gimmickEmit;

		m_PitcherArray = new ArrayList();

		// Captured once here and passed unchanged to every pitcher created later.
		m_MainCamForward = m_MainCamera.transform.forward;

		m_MapBase = uimng.MapBase;
		m_BulletPosObj  = uimng.BulletShotPos;
		
		Camera mapCameraChild = m_MapBase.GetComponentInChildren<Camera>();

		m_HitEffect.Init(this, uimng, mapCameraChild, m_EffectCamera, m_MapBase);
		m_Direction.Init(m_UIMng);
		m_ExtraInning.Init(m_UIMng, m_Direction);
		m_Pitching.Init(m_UIMng, this, m_MainCamera, m_BulletPosObj);
		m_HomeRun.Init(m_UIMng);

		// The gimmick starts hidden, and CreatePitcher(card) shows it.
		InVisible();
		m_Init = true;
	}

	/// <summary>
	/// 延長戦
	/// </summary>
	private void ExecExtraInning()
	{
		m_ExtraInning.Play();
	}
	
	/// <summary>
	/// 擬似投手
	/// </summary>
	private void ExecPitchingMachine()
	{
		// The reload and rifle displays are hidden before the pitching-machine effect plays.
		m_UIMng.BulletMng.SetReloadingDisp(false);
		m_UIMng.BulletMng.SetDispRifle(false);
		m_Pitching.Play();
	}
	
	/// <summary>
	/// ホームラン
	/// </summary>
	private void ExecHomeRun()
	{
		m_HomeRun.Play();
	}

	/// <summary>
	/// 投手生成
	/// </summary>
	private void CreatePitcher()
	{
		m_Direction.SetDispEntryPicher(false);
		// A call made during a load returns here, and the card stays queued for Update to pick up
		// later.
		if (m_Loading) return;
		m_Loading = true;
		
		string modelName = m_Stage.ToString()+ HuntAssetDefine.BALLPARK_OBJ_NAME[1];
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab( 0, modelName, (int idx, GameObject modelObj) => {
			m_Loading = false;
			if( modelObj != null ){
				// The callback reads the queue head at load completion, and removes it only after
				// the pitcher is initialised.
				HuntCardInfo cardInfo = (HuntCardInfo)m_PitcherArray[0];
				int lotIndex = cardInfo.ExtendLotIndex;
				int enemyIndex = cardInfo.Index;
				// オブジェクトに起動シーケンスをいれる
				m_PitcherModel = GameObject.Instantiate<GameObject>(modelObj);
				HBallParkPitcher pitcher = m_PitcherModel.AddComponent<HBallParkPitcher>();
				pitcher.Init( this, m_MainCamera, m_EnemyEmitter,m_GimmickEmmiter, lotIndex, enemyIndex, m_MainCamForward );
				m_PitcherArray.RemoveAt(0);
			} else {
				// On a failed load the head card is not removed and a fatal error state is set.
				ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.Fatal );
			}
		});
	}
}
