/*
 * Controls a particle effect parented under the camera's shot point and spawns gimmick objects
 * while it plays. Init loads the effect asynchronously, and Play, Stop, Reset and IsPlay then
 * drive it. Exec runs each frame with the current hit. On ground hits it periodically drops a
 * ground-effect object at the hit point. A two-state timer creates a new Flamethrower object at
 * most once per half-second and keeps it in the Flamethrower property.
 */
using System;
using UnityEngine;

/// <summary>
/// きるもん
/// </summary>
public class FlamethrowerMng
{
	//========================================================================//
	//	定数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	Private 定数
	//------------------------------------------------------------------------//
	/// <summary>
	/// 動作状態
	/// </summary>
	private enum EState
	{
		eEnableFlamethrower,	///< 発射可能
		eInterval,				///< インターバル
	};
	
	private GameObject m_MainCamera;
	private GameObject m_FlameShotPos;
	private GameObject m_ParticleObj;
	private SceneHunt m_Scene;

	/// <summary>
	/// きるもんエフェクト
	/// </summary>
	private ParticleSystem m_ParticleEffect;

	/// <summary>
	/// 火炎放射器
	/// </summary>
	public Flamethrower Flamethrower { get; private set; }

	/// <summary>
	/// 動作状態
	/// </summary>
	private EState m_State;
	private float m_Time;
	/// <summary>
	/// Seconds of playing-on-ground time since the last ground object was spawned; frames without a
	/// ground hit leave it unchanged.
	/// </summary>
	private float m_FlameInterval;

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void Init()
	{
		m_Scene = GameMng.Inst.ThisScene<SceneHunt>();
		m_MainCamera = GameObject.Find("Main Camera");

		m_FlameShotPos = GameObject.Find("Main Camera/FlameShotPos");

		m_Time = 0.0f;
		m_FlameInterval = 0.0f;

		//ハンターのみ
		string objName = HuntDefine.EStage.eJungle.ToString() + HuntAssetDefine.GRAVE_OBJ_NAME[0];
		//火炎放射詠唱
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(0, objName,
			delegate(int idx, GameObject obj) {
				GameObject createObj;
				// Exec, Play, IsPlay and Reset use m_ParticleEffect without a check, so they need
				// this callback to have run with a loaded prefab; only Stop checks first.
				if ( obj != null ) {
					createObj = UnityEngine.Object.Instantiate( obj ) as GameObject;
					GameObject parentTargetObj = GameObject.Find("First Person Controller/Main Camera/FlameShotPos");
					m_ParticleObj = createObj;
					ParentChild.MakeParentChild( parentTargetObj, m_ParticleObj );

					// きるもん設定
					m_ParticleEffect = m_ParticleObj.GetComponent<ParticleSystem>();
					// Stopped at once so nothing emits until Play is called.
					m_ParticleEffect.Stop();
				}
			}
		);
	}

	/// <summary>
	/// 実行処理
	/// </summary>
	/// <param name="hitColi"></param>
	/// <param name="raycastHit"></param>
	public void Exec( HuntDefine.EHitColi hitColi, RaycastHit raycastHit )
	{
		//きるもんが地面に当たったとき
		if ( hitColi == HuntDefine.EHitColi.eGround && m_ParticleEffect.isPlaying )
		{
			//きるもん持続時間カウント
			m_FlameInterval += Time.deltaTime;
			//きるもん持続確認
			float limit = GameMng.Inst.HuntInfo.GetGimmickParam( 3 ) / 100.0f;
			// The limit is gimmick parameter 3 divided by 100, in seconds. A parameter of 150
			// spawns one ground object after 1.5 s of accumulated time, then the count restarts
			// from zero.
			if ( limit < m_FlameInterval )
			{
				//地面に着弾しているきるもんエリアを生成
				GameObject flameGimmick = (GameObject)GameObject.Instantiate( m_Scene.FLAME_GIMMICK[3] );
				flameGimmick.transform.position = raycastHit.point;
				//エフェクト追加
				flameGimmick.AddComponent<FlameGroundEffect>();
				//カウントリセット
				m_FlameInterval = 0.0f;
			}
		}

		float dt = Time.deltaTime;
		switch ( m_State )
		{
		//きるもん発射可能
		case EState.eEnableFlamethrower:
			// The state moves to eInterval even when nothing is created, so after Play the first
			// creation can wait up to about half a second.
			if ( m_ParticleEffect.isPlaying )
			{
				CreateFlamethrower();
			}
			m_State = EState.eInterval;
			break;

		//インターバル
		case EState.eInterval:
			m_Time += dt;
			if ( m_Time > 0.5f )
			{
				m_Time = 0.0f;
				m_State = EState.eEnableFlamethrower;
			}
			break;
		}
	}

	/// <summary>
	/// 再生処理
	/// </summary>
	public void Play()
	{
		// Reactivated first because Stop deactivates the object.
		m_ParticleObj.SetActive( true );
		m_ParticleEffect.Play();
	}

	/// <summary>
	/// 再生中か取得
	/// </summary>
	/// <returns></returns>
	public bool IsPlay()
	{
		return m_ParticleEffect.isPlaying;
	}

	/// <summary>
	/// 停止処理
	/// </summary>
	public void Stop()
	{
		if ( m_ParticleObj == null )
			return;
	
		m_ParticleObj.SetActive( false );
		m_ParticleEffect.Stop();
	}

	/// <summary>
	/// リセット処理
	/// </summary>
	public void Reset()
	{
		m_ParticleEffect.Stop();
		// Clear also removes particles already emitted; the object stays active.
		m_ParticleEffect.Clear();
	}

	/// <summary>
	/// 自身の削除
	/// </summary>
	/// <param name="flamethrower"></param>
	public void DeleteFlamethrower( Flamethrower flamethrower )
	{
		// Compared by reference so that a call for an older object does not clear a newer one that
		// has since replaced it.
		if ( this.Flamethrower == flamethrower )
		{
			this.Flamethrower = null;
		}
	}

	/// <summary>
	/// エフェクトのセット
	/// </summary>
	private void InitFlame()
	{
		if ( m_MainCamera )
		{
			//きるもんエフェクトの角度をカメラに合わせる
			m_ParticleObj.transform.localEulerAngles = m_MainCamera.transform.localEulerAngles;
		}
	}

	/// <summary>
	/// 火炎放射器生成
	/// </summary>
	private void CreateFlamethrower()
	{
		// Each call overwrites Flamethrower with the new object's component.
		GameObject gimmickObj = (GameObject)GameObject.Instantiate( m_Scene.FLAME_GIMMICK[1] );
		//GetComponent<Flamethrower>型として遠距離用の弾のscriptを持った弾として生成される
		Flamethrower = gimmickObj.GetComponent<Flamethrower>();
		Flamethrower.Init( this );
	}

	/// <summary>
	/// 初期セットするきるもんの位置を取得
	/// </summary>
	private void SetFlamePosition()
	{
		if ( m_MainCamera && m_FlameShotPos )
		{
			m_ParticleObj.transform.localPosition = m_FlameShotPos.transform.position;
		}
	}

	/// <summary>
	/// きるもんの角度を取得
	/// </summary>
	private void SetFlameRotation()
	{
		if ( m_MainCamera )
		{
			//きるもんエフェクトの角度をカメラに合わせる
			m_ParticleObj.transform.localEulerAngles = m_MainCamera.transform.localEulerAngles;
		}
	}
}
