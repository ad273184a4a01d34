/*
 * Drives a pitcher model that walks to the gimmick position, holds a BaseBallObj in its right hand
 * and throws it at the main camera. Init places the model and loads a ball prefab for an HP gauge
 * attachment. It then creates the ball and parents it to the hand through AttachThrowObj, and
 * starts the PlayThrow coroutine. PlayThrow waits on the card state and the move animation before
 * releasing the ball, and destroys the pitcher two seconds later.
 */
using UnityEngine;
using System.Collections;

public class HBallParkPitcher : GimmickModelBase {
	/**
	 * 種類.
	 */
	enum EAnim {
		eIdle,	// 構え.
		eMove,	// 移動.
		eThrow,	// 投げる.
	}

	//================================
	// 定数
	//================================
	private const string	    RIGHT_HAND_PATH		= "Root/tall/body/waist/chest/Rcolor/Rshoulder/Relbow/Rhand/Rweapon"; // ボールの親パス.
	/// <summary>
	/// Seconds between starting the throw animation and releasing the ball, measured in scaled
	/// time.
	/// </summary>
	private const float		    BASE_THROW_TIME		= 2.1f; // 投げる時間.

	//================================
	// メンバ変数
	//================================
	readonly string[] s_AnimName = new string[]{
		"en17p_idle05",		// 待機.
		"en17p_move07",		// ベースに向かう.
		"en17p_attack03",	// ボール投げる.
	};

	// 野球ボール.
	private BaseBallObj m_BallObj;

	// 変数.
	SceneHunt m_Scene;

	//================================
	// public関数
	//================================
	/**
	 * 初期化.
	 */
	public void Init(UIGimmickBallPark uigimmick, Camera mainCamera, HEnemyEmitter enemyEmitter, GimmickEmitter gimmickEmitter, int index, int huntCardIndex, Vector3 cameraForward){
		// A second Init returns early once m_Init is set, so no extra ball or coroutine is made.
		if (m_Init) {
			return;
		}
		// 基本クラスの初期化
		InitBase( mainCamera, enemyEmitter );

		// 変数.
		m_Scene = GameMng.Inst.ThisScene<SceneHunt>();

		// 移動アニメ再生
		m_Anim.Play (s_AnimName[(int)EAnim.eMove]);

		// ゲージのリソース読み込み.
		string stageNo = ((HuntDefine.EStage)GameMng.Inst.HuntInfo.StageGimmick).ToString();
		string strGimmickName = stageNo + HuntAssetDefine.BALLPARK_OBJ_NAME[(int)HuntAssetDefine.EBallParkObj.eBall];
		// The loaded object comes back through the callback; a null result skips the attachment.
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(0,strGimmickName, (( int index2, GameObject ballObj) =>{
			if (ballObj == null) {
				return;
			}
			// HPゲージ生成.
			HEnemyAttach.Create( gameObject, ballObj, HEnemyAttach.EParts.eHPGauge, 0.0f );
		}));

		// ボールを持つ場所の取得.
		GameObject ballRootPos = gimmickEmitter.GetGimmickPosition().gameObject;
		GameObject dustObj = uigimmick.CreateDust();

		transform.position = ballRootPos.transform.position;
		// The dust effect takes the emitter's world position as its local position.
		dustObj.transform.localPosition = ballRootPos.transform.position;
		
		// 方向を決める.
		SetDirectCamera();

		// 球を生成する.
		AttachThrowObj(uigimmick, index, huntCardIndex, cameraForward);
		
		StartCoroutine( "PlayThrow" );
	}
	
	//================================
	// private関数
	//================================
	/**
	 * 開始.
	 */
	void Start(){
	}

	/**
	 * 更新.
	 */
	void Update(){
	}

	/**
	 * ボールの生成.	
	 */
	private void AttachThrowObj(UIGimmickBallPark uigimmick, int index, int huntCardIndex, Vector3 cameraForward){
		// ボールを生成する.
		GameObject ballObj = uigimmick.CreateBall();

		// ボールを持たせる.
		GameObject rightHandObj = transform.FindChild( RIGHT_HAND_PATH ).gameObject;
		// If the created object has no BaseBallObj, it is neither initialised nor parented to the
		// hand.
		m_BallObj = ballObj.GetComponent<BaseBallObj>();
		if( m_BallObj != null ){
			m_BallObj.Init(uigimmick, m_MainCamera, index, huntCardIndex, cameraForward);
			ParentChild.MakeParentChild( rightHandObj, ballObj );
		}
	}

	/**
	 * 投げる動作.
	 */
	private IEnumerator PlayThrow(){
		// カードが引かれるのを待つ.
		do {
			// Both loops yield before testing, so each waits at least one frame; the first holds
			// while a card is being taken, and the second waits until the move animation stops.
			yield return null;
		} while ((m_Scene.IsCardGet));
		
		do {
			yield return null;
		} while( m_Anim.IsPlaying( s_AnimName[(int)EAnim.eMove] ) != false );

		// 投げる.
		m_Anim.Play( s_AnimName[(int)EAnim.eThrow] );

		// 投げるタイミングを調整.
		yield return new WaitForSeconds( BASE_THROW_TIME );

		// 効果音を鳴らす.
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2022, false, false);

		// ボールを投げる.
		m_BallObj.Throw( m_MainCamera.transform.position );
		// The reference is dropped after release, and from here the ball moves on its own.
		m_BallObj = null;

		// 待機時間.
		yield return new WaitForSeconds(2f);

		// 自分を削除.
		Destroy( gameObject );
	}
}
