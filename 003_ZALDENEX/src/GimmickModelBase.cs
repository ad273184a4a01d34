/*
 * Base for gimmick models that move in the world. InitBase must run first: it stores the camera
 * and enemy emitter, finds a child Animation, attaches a shadow and sets m_Init. Derived classes
 * then call SetDirectCamera to turn toward the camera on the horizontal plane and MoveCalc to move
 * at m_MoveSpeed units per second. m_Time and m_MoveSpeed are left for derived classes to set.
 */
using UnityEngine;

public abstract class GimmickModelBase : MonoBehaviour
{
	// ---------------------------------------------
	// Serialize 
	// ---------------------------------------------

	// ---------------------------------------------
	// public プロパティ
	// ---------------------------------------------

	// ---------------------------------------------
	// private 変数
	// ---------------------------------------------
	protected bool				m_Init		= false;
	protected float				m_Time;
	protected float				m_MoveSpeed;

	protected Camera			m_MainCamera;
	protected HEnemyEmitter		m_EnemyEmitter;

	protected HEnemyShadow		m_Shadow;           // 影
	protected Animation			m_Anim;             // アニメーション

	// ---------------------------------------------
	// プロパティ
	// ---------------------------------------------


	// ---------------------------------------------
	// 公開メソッド
	// ---------------------------------------------

	public void InitBase(Camera mainCamera, HEnemyEmitter enemyEmitter) {
		m_MainCamera	= mainCamera;
		m_EnemyEmitter	= enemyEmitter;

		// Takes the first Animation on this object or its children, or null if there is none.
		m_Anim			= GetComponentInChildren<Animation>();

		// Must come after m_EnemyEmitter is assigned, because AttachShadow reads its SHADOW
		// prefab.
		AttachShadow();

		m_Init			= true;
	}

	// ---------------------------------------------
	// オーバーライド可能なメソッド
	// ---------------------------------------------
	

	// ---------------------------------------------
	// メソッド
	// ---------------------------------------------
	protected void SetDirectCamera() {
		Vector3 targetVec = this.m_MainCamera.transform.position - this.transform.position;
		// Dropping y makes the model only turn left and right, even when the camera is higher than
		// the model.
		targetVec.y = 0;
		targetVec.Normalize();
		this.transform.forward = targetVec;
	}

	protected void AttachShadow()
	{
		// nullのときは生成しない
		if(this.m_EnemyEmitter.SHADOW != null)
		{
			// 影生成
			var shadowGobj = GameObject.Instantiate(this.m_EnemyEmitter.SHADOW) as GameObject;
			this.m_Shadow = shadowGobj.AddComponent<HEnemyShadow>();
			// Expects a child named kage, which the shadow follows at scale 1.
			this.m_Shadow.Init(this.transform.FindChild("kage").gameObject, 1.0f);
		}
	}

	// 移動計算
	protected void MoveCalc(Vector3 walkForward, bool isUpdateGround = true) {

		// Passing false keeps the vertical part, so the model can climb or sink. The vector is
		// normalised, so only its direction matters: with speed 3 and a 0.02 s frame it moves 0.06
		// units.
		if(isUpdateGround) {
			walkForward.y	= 0;
		}
		walkForward.Normalize();
		this.transform.position	+= walkForward * (this.m_MoveSpeed * Time.deltaTime);
	}

	// ---------------------------------------------
	// コルーチン
	// ---------------------------------------------
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
