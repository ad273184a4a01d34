/*
 * A detachable enemy part is kept hidden and without gravity until a hit knocks it off. The long
 * Init stores the linked body and the anchor. The short Init then gathers the child Rigidbodies
 * and Renderers, turns off their gravity and hides them. AssigneColi must also be called before a
 * loss, because Lost disables that object's collider and renderer. JudgeLost decides when a loss
 * happens, and Lost runs only once, guarded by m_LostFlag.
 */
using UnityEngine;

public class HEnemyLostPart : MonoBehaviour
{
	public GameObject LostEffect;

	GameObject m_LinkBody;
	GameObject m_LinkPosition;
	GameObject m_LostPart;

    Rigidbody[] m_Rigidbody;
    Renderer[] m_Renderer;

	float m_LostHPRate = 1.0f;
	float m_ExpScale = 10.0f;

	bool m_LostFlag;

	HEnemyColi m_EnemyColi;

	void Start()
	{
	}

	void Update()
	{
		CheckGround();
	}

    //ロスト処理
    void Lost(int damageValue, Vector3 expPos)
    {
        //ロスト中ならパスする
        if (m_LostFlag == true) return;
        //ロストTRUE
        m_LostFlag = true;
        //リンクオブジェクト非表示
        m_LinkBody.GetComponent<Renderer>().enabled = false;
        //ロストパーツを自分の位置に移動
        m_LostPart.transform.position = m_LinkPosition.transform.position;
        for (int i = 0; i < m_Rigidbody.Length; i++)
        {
            m_Rigidbody[i].useGravity = true;
        }
        for (int i = 0; i < m_Renderer.Length; i++)
        {
            m_Renderer[i].enabled = true;
        }
        m_EnemyColi.GetComponent<Collider>().enabled = false;
        m_EnemyColi.GetComponent<Renderer>().enabled = false;

        // The push scales with damage. With m_ExpScale 10 and damage 50, the part gets an
        // explosion force of 500 from expPos.
        float force = m_ExpScale * damageValue;
        m_LostPart.GetComponent<Rigidbody>().AddExplosionForce(force, expPos, 0.0f);

        GameObject obj = Instantiate(LostEffect);
        obj.transform.position = m_LinkPosition.transform.position;

        return;
    }

	//地面判定
	void CheckGround()
	{
        if (m_LostFlag==false)
            return;

	}

    public void Init()
    {
        m_Rigidbody = this.gameObject.GetComponentsInChildren<Rigidbody>();
        m_Renderer = this.gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < m_Rigidbody.Length; i++)
        {
            m_Rigidbody[i].useGravity = false;
        }
        for (int i = 0; i < m_Renderer.Length; i++)
        {
            m_Renderer[i].enabled = false;
            // Reading .material gives each renderer its own material instance, so blackening it
            // here changes only this part.
            m_Renderer[i].material.color = Color.black;
        }
        m_LostFlag = false;
    }

	//----------------
	//	初期化
	//----------------
	public void Init(float lostHPRate, float expScale, GameObject linkBody, GameObject linkPosition)
	{
		m_LostHPRate	= lostHPRate;
		m_ExpScale		= expScale;
		m_LinkBody		= linkBody;
		m_LinkPosition	= linkPosition;

		m_LostPart		= this.gameObject;

		Init();
	}

	//-------------------------
	//アサイン ENEMY_COLI
	//-------------------------
	public void AssigneColi( HEnemyColi enemyColi )
	{
		m_EnemyColi = enemyColi;
	}

	//----------------
	//	ロスト判定
	//----------------
	public void JudgeLost(
		int		damageValue,
		Vector3	expPos,
		float	hpRate,
		bool	hitPosCalc,
		Vector3	hitPos,
		Vector3	partPos
		)
	{
		// When hitPosCalc is false the distance stays 0, so only the damage and HP checks decide.
		float distance = 0.0f;
		if( hitPosCalc == true ){
			//距離
			distance = (hitPos - partPos).magnitude;
		}

		//ダメージから選択用の距離を割り出す
		float lostDistance = 0.01f * damageValue;

		// Damage 50 gives a lost distance of 0.5. A hit within 0.5 units drops the part when the
		// HP rate is at or below m_LostHPRate, which defaults to 1.0. Damage 0 never drops it,
		// because 0 < 0 fails.
		if( distance < lostDistance &&
			hpRate <= m_LostHPRate )
		{
			Lost( damageValue, expPos );
		}
	}
}
