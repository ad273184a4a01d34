/*
 * Tracks one spawn point: whether an enemy is bound to it and whether it lies outside the camera's
 * view cone, so a caller can pick points that are both free and off to the side for spawning.
 */
using UnityEngine;

public class HEnemyEmitPos : MonoBehaviour {
	private const int INVALID_INDEX = -1;

	private bool m_FirstPoint;	//true:最初のポイントから登場させる
	private bool m_Enemy;
	private int m_PosIndex;
	private int m_EnemyIndex;
	private GameObject m_CamObj;
	private float m_Dot;

	//---------------------
	//	初期化
	//---------------------
	public void Init( GameObject camObj, float dot )
	{
		// -1 marks a point set up without a position index, and GetEmitPosIndex returns it
		// unchanged.
		m_PosIndex = INVALID_INDEX;
		m_CamObj = camObj;
		m_Dot = dot;
	}

	public void Init( int posIndex, GameObject camObj, float dot )
	{
		m_PosIndex = posIndex;
		m_CamObj = camObj;
		m_Dot = dot;
	}

	//---------------------
	//	出現可能
	//---------------------
	public bool IsEnableEmit()
	{
		//指定の敵がいる
		if( m_Enemy ){
			return false;
		}

		// Needs Init first, because m_CamObj is read here. Both vectors are unit length, so the
		// dot is the cosine of the angle off the camera's forward. With m_Dot 0.5, a point more
		// than 60 degrees off-axis qualifies. A point at the camera's own position normalizes to
		// zero and gives a dot of 0.
		Vector3 cForward = m_CamObj.transform.forward;
		cForward.Normalize();

		Vector3 enemyDir = this.transform.position - m_CamObj.transform.position;
		enemyDir.Normalize();

		if( Vector3.Dot( cForward, enemyDir ) < m_Dot ){
			return true;
		}

		return false;
	}

	//---------------------
	//	敵が出現しているか？
	//---------------------
	public bool GetEnemyActive()
	{
		return m_Enemy;
	}

	//---------------------
	//	出現位置を取得
	//---------------------
	public int GetEmitPosIndex()
	{
		return m_PosIndex;
	}

	//---------------------
	//	最初の位置か
	//---------------------
	public void SetFirstPoint( bool flag )
	{
		m_FirstPoint = flag;
	}

	public bool GetFirstPoint()
	{
		return m_FirstPoint;
	}

	//---------------------
	//	敵: セットアンセット
	//---------------------
	public bool IsMatchEnemyIndex( int enemyIndex)
	{
		return ( m_EnemyIndex == enemyIndex );
	}

	//敵のインデックスをセット
	public void SetEnemyIndex( int enemyIndex )
	{
		m_EnemyIndex = enemyIndex;
		m_Enemy = true;
	}

	//敵のインデックスをアンセット
	public bool UnsetEnemyIndex( int enemyIndex )
	{
		// Clears only when the point is occupied by this same index, and reports whether it did.
		// m_EnemyIndex is left as it is, so IsMatchEnemyIndex still matches the old index
		// afterwards.
		if( m_Enemy == true
			&& enemyIndex == m_EnemyIndex)
		{
			m_Enemy = false;
			return true;
		}
		return false;
	}

	void Start () {
		m_Enemy = false;
	}

	void Update () {
	
	}
}
