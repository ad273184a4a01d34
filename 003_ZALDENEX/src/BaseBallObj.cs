/*
 * A pitched baseball with two lives: carried toward a target, or turned into a physics ball once
 * struck. The second Init sets it up as a gravity-free trigger. Throw offsets the target, and
 * Update runs UpdateThrow each frame while m_Step is eThrow, damaging the player and destroying
 * the ball if it arrives. HitCalc acts only during eThrow: it switches on physics, reports m_Index
 * to the UI gimmick and launches the ball with a strength picked by m_Index. PlayMissShot instead
 * fires the ball away from the camera. Both paths end in an m_Time countdown that destroys the
 * object, and all of it pauses while the scene's IsCardGet is true.
 */
using UnityEngine;
using System;

public class BaseBallObj : ThrowBase {
	/// <summary>What a hit ball became (the index ExecHitEvent gets).</summary>
	public enum EHitRank
	{
		eGrounder	= 0,
		eHit,
		e2BaseHit,
		eHomeRun,
	}

	//================================
	// 定数
	//================================
	private const float _Heightate = 0.125f;		// 投げ入れ時の広さ高.
	/// <summary>
	/// The target offset made in Throw stays within ±_WidthRate sideways and ±_Heightate
	/// vertically.
	/// </summary>
	private const float _WidthRate = 0.25f;			// 投げ入れ時の広さ横.
	private const float HIT_BALL_SCALE = 3.0f;
	private const float MAGNITUDE = 25f;
	/// <summary>
	/// Lifetimes in seconds, counted down in m_Time: SHOT_TIME after a miss shot, FALL_TIME after a
	/// grounder.
	/// </summary>
	private const float SHOT_TIME = 2.5f;
	private const float FALL_TIME = 3.0f;
	private const string NOT_TAGGED = "Untagged";

	//================================
	// メンバ変数
	//================================
	private UIGimmickBallPark m_UIGimmick;

	private Camera m_MainCamera;
	private Vector3 m_CameraForward = new Vector3();

	/// <summary>
	/// Speed of a miss shot in units per second along the camera-to-ball direction; it can be
	/// edited in the inspector.
	/// </summary>
	[SerializeField]
	private float SHOT_VELOCITY = 70;

	/// <summary>
	/// Hit outcome fixed before the pitch: 0 grounder, 1 hit, 2 two-base hit, 3 home run, in the
	/// same order as EHitRank; any other value acts as a grounder with no hit event.
	/// </summary>
	private int m_Index;
	private int m_HuntCardIndex;

	/// <summary>
	/// Camera-to-ball distance, refreshed each Update except during a miss shot; ChangeBallSize
	/// reads it.
	/// </summary>
	private float m_Distance;

	#region プロパティ
	//================================
	// プロパティ
	//================================
	public float Distance { get{ return m_Distance; } }
	#endregion

	//================================
	// public関数
	//================================
	/**
	 * 初期化.
	 */
	public void Init(UIGimmickBallPark uigimmick){
		base.Init (ThrowBase.EType.eBall);

		// This overload makes a free physics ball, with a solid collider and gravity on.
		gameObject.GetComponent<Collider> ().isTrigger = false;
		gameObject.GetComponent<Rigidbody> ().useGravity = true;

		m_UIGimmick = uigimmick;
	}

	/**
	 * 初期化.
	 */
	public void Init(UIGimmickBallPark uigimmick, Camera mainCam, int index, int huntCardIndex, Vector3 cameraForward){
		base.Init (ThrowBase.EType.eBall);

		m_UIGimmick = uigimmick;
		m_MainCamera = mainCam;
		m_Index = index;
		m_HuntCardIndex = huntCardIndex;
		m_CameraForward = cameraForward;

		// A pitched ball is a gravity-free trigger, so only UpdateThrow moves it until HitCalc
		// turns physics on; the shared Unity random generator is then reseeded with the current
		// second (0–59), and Throw draws its offsets from it.
		gameObject.GetComponent<Collider> ().isTrigger = true;
		gameObject.GetComponent<Rigidbody> ().useGravity = false;

		// 乱数シードの設定(時間によって値を変更.
		UnityEngine.Random.seed = DateTime.Now.Second;
	}

	/**
	 * 投げる.
	 */
	public override void Throw(Vector3 tgtPos){
		base.Throw (tgtPos);

		// Two independent whole-degree angles in 0–359 set the vertical and horizontal offsets;
		// for example, 90° for the first gives a vertical offset of 1 × 0.125 = 0.125.
		float cos = Mathf.Sin (UnityEngine.Random.Range(0, 360) * (Mathf.PI / 180.0f) );
		float sin = Mathf.Cos (UnityEngine.Random.Range(0, 360) * (Mathf.PI / 180.0f) );

		// The offset changes world X and Y only; depth is left untouched.
		m_TgtPos += new Vector3( sin * _WidthRate, cos * _Heightate, 0 );
	}

	/**
	 * ミスショットの動き.
	 */
	public void PlayMissShot(Camera mainCamera, Vector3 shotPos){
		// 投げる位置の設定.
		transform.position = shotPos;

		// 目標地点.
		Vector3 direction = shotPos - mainCamera.transform.position;
		// The direction runs from the camera through the shot point, so the ball flies straight
		// away from the viewer.
		direction.Normalize();
		transform.forward = direction;

		// 投げるベクトル.
		direction = direction * SHOT_VELOCITY;

		// 力を加える.
		GetComponent<Rigidbody>().velocity = direction;

		// Untagging and turning physics back on hand the ball to gravity and collisions for its
		// last SHOT_TIME seconds; in this step Update skips the distance update and the scaling.
		gameObject.tag = NOT_TAGGED;
		gameObject.GetComponent<Collider>().isTrigger = false;
		gameObject.GetComponent<Rigidbody>().useGravity = true;

		m_Time = SHOT_TIME;
		m_Step = ThrowBase.EStep.eMissShot;
	}

	/**
	 * ヒットの判定側.
	 */
	public override void HitCalc(Vector3 velocity = new Vector3()){
		// Every case below moves m_Step to eGrounder, so a second call does nothing and the card
		// index is recorded only once.
		if (m_Step != ThrowBase.EStep.eThrow) return;

		// コリジョンの設定.
		gameObject.GetComponent<Collider>().isTrigger = false;
		gameObject.GetComponent<Rigidbody>().useGravity = true;
		gameObject.GetComponent<SphereCollider>().radius = 0.04f;

		// 共通処理.
		switch (m_Index){
		case 0:
			m_UIGimmick.InVisibleEntryPicher();
			m_UIGimmick.ExecHitEvent( m_Index, this );
			SetGrounder();
			break;
		case 1:
			m_UIGimmick.ExecHitEvent( m_Index, this );
			SetHit();
			break;
		case 2:
			m_UIGimmick.ExecHitEvent( m_Index, this );
			SetTwoBaseHit();
			break;
		case 3:
			m_UIGimmick.ExecHitEvent( m_Index, this );
			SetHomerun();
			break;
		default:
			m_UIGimmick.InVisibleEntryPicher();
			SetGrounder();
			break;
		}

		// 抽選済みのインデックスを格納しておく.
		GameMng.Inst.QuestMng.HuntQuestMng.Add_LotIndex(m_HuntCardIndex);
	}

	//================================
	// 継承関数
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
		// While a card is being taken, every step, timer and resize here is frozen.
		if (m_SceneHunt.IsCardGet){
			return;
		}

		// ボールの状態を格納.
		switch (m_Step) {
		case ThrowBase.EStep.eWait:
			break;
		case ThrowBase.EStep.eThrow:
			UpdateThrow();
			break;
		case ThrowBase.EStep.eMissShot:
			UpdateMissShot();
			break;
		case ThrowBase.EStep.eGrounder:
			UpdateGrounder ();
			break;
		}

		// A miss-shot ball keeps its size and does not update its distance.
		if (m_Step == ThrowBase.EStep.eMissShot) return;

		CalcDistance();

		// オプション更新.
		switch (m_Index) {
		case 0:
			break;
		case 1:
			ChangeBallSize(20f, HIT_BALL_SCALE);
			break;
		case 2:
			ChangeBallSize(20f, (HIT_BALL_SCALE + 1.0f));
			break;
		case 3:
			ChangeBallSize(40f, (HIT_BALL_SCALE + 7.0f));
			break;
		}
	}

	/**
	 * ゴロ打ち判定.
	 */
	private void SetGrounder(){
		// Grounder: a velocity change of 10 along the camera's current forward, removed after
		// FALL_TIME seconds.
		gameObject.GetComponent<Rigidbody> ().AddForce (m_MainCamera.gameObject.transform.forward * 10.0f, ForceMode.VelocityChange);
		m_Time = FALL_TIME;
		// Every hit type reuses eGrounder, so UpdateGrounder destroys the ball when its m_Time
		// runs out.
		m_Step = ThrowBase.EStep.eGrounder;
	}

	/**
	 * ヒット判定.
	 */
	private void SetHit(){
		gameObject.transform.localScale = new Vector3 (HIT_BALL_SCALE, HIT_BALL_SCALE, HIT_BALL_SCALE);
		// For a unit-length forward, the launch is 1/0.6 × 9 = 15 forward and 9 up, and the ball
		// lasts 6 seconds.
		gameObject.GetComponent<Rigidbody> ().AddForce ((m_CameraForward / 0.6f + Vector3.up) * 9f, ForceMode.VelocityChange);
		m_Time = 6;
		m_Step = ThrowBase.EStep.eGrounder;
	}

	/**
	 * 長打ヒット判定.
	 */
	private void SetTwoBaseHit(){
		gameObject.transform.localScale = new Vector3 (HIT_BALL_SCALE, HIT_BALL_SCALE, HIT_BALL_SCALE);
		// For a unit forward, the launch is about 24.3 forward and 17 up, lasting 9 seconds.
		gameObject.GetComponent<Rigidbody> ().AddForce ((m_CameraForward / 0.7f + Vector3.up) * 17, ForceMode.VelocityChange);
		m_Time = 9;
		m_Step = ThrowBase.EStep.eGrounder;
	}

	/**
	 * ホームラン判定.
	 */
	private void SetHomerun(){
		gameObject.transform.localScale = new Vector3 (HIT_BALL_SCALE, HIT_BALL_SCALE, HIT_BALL_SCALE);
		// For a unit forward, the launch is about 31.1 forward and 28 up, the strongest of the
		// three.
		gameObject.GetComponent<Rigidbody> ().AddForce ((m_CameraForward / 0.9f + Vector3.up) * 28, ForceMode.VelocityChange);
		m_Time = 9;
		m_Step = ThrowBase.EStep.eGrounder;
	}

	/**
	 * カメラとの距離を計算する.
	 */
	private void CalcDistance(){
		// 指定座標をY軸だけ合わせる.
		Vector3 ballPos = gameObject.transform.position;
		ballPos.y = m_MainCamera.transform.position.y;
		
		// ボールとカメラの距離を求める.
		m_Distance = Vector3.Distance( m_MainCamera.transform.position, gameObject.transform.position );
	}

	/**
	 * ボールの大きさを変える.
	 */
	private void ChangeBallSize(float dist = 20f, float ballSize = 4f){
		// This only grows the ball past the threshold and never shrinks it back; repeated calls
		// just reapply the same scale.
		if (m_Distance >= dist) {
			transform.localScale = new Vector3 (ballSize, ballSize, ballSize);
		}
	}

	/**
	 * 投げた時の挙動.
	 */
	protected override void UpdateThrow(){
		// 差分を求める.
		Vector3 diff	= GetDiff();

		// Travel is 10 units per second, about 0.167 per frame at 60 fps.
		float length	= 10 * Time.deltaTime;
		// The ball arrives once the remaining gap is no larger than one frame's travel, which
		// avoids overshooting. Arrival means it was not hit: it plays a sound, hides the entry
		// board, damages the player and is removed.
		if( diff.magnitude <= length ){
			// 到達地点.
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND4002, false, false);
			// 入場電板を見えなくする.
			m_UIGimmick.InVisibleEntryPicher();
			// 攻撃.
			m_SceneHunt.Attack(SceneHunt.EShake.eDamageL);
			// Leaving eThrow before the end-of-frame Destroy stops HitCalc from acting on this
			// ball for the rest of the frame.
			m_Step = EStep.eWait;

			// ボールを削除.
			Destroy(gameObject);
		}
		else {
			diff.Normalize();

			// 目標位置
			Vector3 moveVal	= diff * length;
			transform.position	+= moveVal;
		}
	}

	/**
	 * ミスショット時の挙動.
	 */
	private void UpdateMissShot(){
		// Counts down SHOT_TIME; the ball is removed on the first frame that m_Time drops below
		// zero.
		m_Time -= Time.deltaTime;

		if (m_Time < 0.0f) {
			// ボールを削除.
			Destroy(gameObject);
		}
	}

	/**
	 * ゴロ打ち以外の挙動.
	 */
	private void UpdateGrounder(){
		// The same countdown serves grounders and all hits, using whatever m_Time the Set methods
		// chose.
		m_Time -= Time.deltaTime;
		
		if (m_Time < 0.0f) {
			// ボールを削除.
			Destroy(gameObject);
		}
	}
}
