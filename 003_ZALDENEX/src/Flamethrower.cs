/*
 * A projectile that places itself at the camera's muzzle point on Start and flies along the
 * camera-to-muzzle direction through its Rigidbody. Update counts elapsed time and destroys the
 * object once DEAD_TIME is exceeded. Any trigger callback passes the other collider to hitCalc,
 * which reports enemy hits to the manager from Init before destroying itself. Init must run before
 * the first enemy hit, because hitCalc dereferences that manager.
 */
using UnityEngine;


public class Flamethrower : MonoBehaviour {
	// ---------------------------------------------
	// Serialize 
	// ---------------------------------------------

	// ---------------------------------------------
	// public プロパティ
	// ---------------------------------------------

	// 火炎放射のダメージ計算
	public int				m_HitDamage		{ get; private set; }			// データ上の、ダメージの値

	// ---------------------------------------------
	// private 変数
	// ---------------------------------------------
	
	private FlamethrowerMng	m_FlamethrowerMng;
	public float SHOT_VELOCITY = 15.0f;   // 撃ち出す速度
	public int HIT_DAMAGE = 300;      // ヒット時の被ダメージ
	public float DEAD_TIME = 2;     // 存在時間
	private float m_time = 0.0f;

	// ---------------------------------------------
	// プロパティ
	// ---------------------------------------------


	// ---------------------------------------------
	// 公開メソッド
	// ---------------------------------------------
	public void Init(FlamethrowerMng flamethrowerMng) {
		m_FlamethrowerMng	= flamethrowerMng;
		// Gimmick parameter 2 is read in hundredths of a second, replacing the inspector value:
		// 250 would give 2.5 seconds of life.
		DEAD_TIME			= GameMng.Inst.HuntInfo.GetGimmickParam(2) / 100.0f;
	}

	public int GetHitDamage() { return m_HitDamage; }

	// ---------------------------------------------
	// メソッド
	// ---------------------------------------------
	// Use this for initialization
	void Start () {

		// ダメージの計算
		m_HitDamage = HIT_DAMAGE;
		// 経過時間の初期化
		m_time = 0.0f;

		// カメラを探して、そのMuzzle方向に向かって動き出す
		GameObject camera_go = GameObject.Find("Main Camera");
		GameObject muzzle_go = GameObject.Find("Main Camera/BulletShotPos");
		// If either object is missing, the projectile stays where it spawned with no velocity and
		// simply expires after DEAD_TIME.
		if(muzzle_go && camera_go) {
			gameObject.transform.position = muzzle_go.transform.position;
			// Camera-to-muzzle vector, normalised below, so the speed is SHOT_VELOCITY whatever
			// the muzzle offset is.
			Vector3 fly_vec = muzzle_go.transform.position - camera_go.transform.position;
			fly_vec.Normalize();
			gameObject.transform.forward = fly_vec;
			fly_vec *= SHOT_VELOCITY;
			gameObject.GetComponent<Rigidbody>().velocity = fly_vec;
		}


	}

	// Update is called once per frame
	void Update () {
		m_time += Time.deltaTime;
		// The comparison is strict, so with DEAD_TIME 2 the object survives the frame where m_time
		// is exactly 2.
		if(m_time > DEAD_TIME) {
			Object.Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Shared by enter, stay and exit so whichever callback fires first handles the hit; tags other
	/// than the two checked are ignored.
	/// </summary>
	void hitCalc(Collider other) {
		// ギミックを避ける
		if(other.tag.Equals("GimmickColi")) {
			// Gimmick colliders are skipped so the flame passes through them without being
			// consumed.
			return;
		}

		// 当たったら
		if(other.tag.Equals("EnemyColi")) {
			// 当たったフラグを立てる(消す)
			m_FlamethrowerMng.DeleteFlamethrower(this);
			// 消える
			Object.Destroy(this.gameObject);
		}
	}

	// 当たったら
	void OnTriggerEnter(Collider other) {
		hitCalc(other);
	}
	// 当たりっぱなし
	void OnTriggerStay(Collider other) {
		hitCalc(other);
	}
	// 離れたら
	void OnTriggerExit(Collider other) {
		hitCalc(other);
	}
}
