/*
 * Abstract base for gimmick components: it holds init, invalid and end flags for derived classes
 * and a public IsShake flag that defaults to true. Derived classes must supply HitCalc, and the
 * Unity Start and Update defined here are empty.
 */
using UnityEngine;

public abstract class GimmickBase : MonoBehaviour {
	// ---------------------------------------------
	// Serialize 
	// ---------------------------------------------

	// ---------------------------------------------
	// public プロパティ
	// ---------------------------------------------

	// ---------------------------------------------
	// private 変数
	// ---------------------------------------------
	protected bool	m_Init;
	/// <summary>
	/// None of these three flags is assigned in this class; derived classes set and read them.
	/// </summary>
	protected bool	m_InValid;
	protected bool	m_IsEnd;

	public bool		IsShake	= true;		// 攻撃してよいか

	// ---------------------------------------------
	// プロパティ
	// ---------------------------------------------


	// ---------------------------------------------
	// 公開メソッド
	// ---------------------------------------------
	// オーバーライド可能なメソッド
	// ---------------------------------------------
	
	public abstract void HitCalc();

	// ---------------------------------------------
	// メソッド
	// ---------------------------------------------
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
