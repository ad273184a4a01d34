/*
 * Drives one laser made of a main beam child and an effect child, each animated by a legacy
 * Animation. Init must run first to find both children and hide them. Each Play method hides
 * everything, starts one clip and sets m_Mode, which Update then uses to loop or end the main
 * beam.
 */
using UnityEngine;

/// <summary>
/// ラスボス方向示すレーザー演出
/// </summary>
public class MUIDirectionLaser : MonoBehaviour
{
	// レーザー本体
	enum EObj
	{
		eMain,
		eEffect,
		eNum
	}

	// アニメーション設定用
	enum EAnim
	{
		eAwake,
		eIdle,
		eDead,
		eWait
	}

	// 起動中の状態
	EAnim	m_Mode;

	// 初期化終了したか?
	bool	m_bInit	= false;

	// レーザー参照用情報
	GameObject[]	m_Obj	= new GameObject[2];

	void Start(){}

	// 更新
	void Update()
	{
		if(!m_bInit)		return;

		// 起動中
		if(m_Mode == EAnim.eIdle)
		{
			// レーザー待機
			if(!IsPlayAnim(m_Obj[(int)EObj.eMain].gameObject))
				PlayAnim(m_Obj[(int)EObj.eMain], "laser_idle");
		}
		else if(m_Mode == EAnim.eDead)
		{
			// レーザー消去
			if(!IsPlayAnim(m_Obj[(int)EObj.eMain].gameObject))
				PlayWait();
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		m_bInit				= true;
		m_Obj[(int)EObj.eMain]	= transform.FindChild("laser").gameObject;
		m_Obj[(int)EObj.eEffect]= transform.FindChild("laser_eff").gameObject;

		Undisp();
	}

	/// <summary>
	/// 非表示にする
	/// </summary>
	public void Undisp()
	{
		for(int i=0; i<(int)EObj.eNum; i++)
		{
			StopAnim(m_Obj[i]);
			m_Obj[i].SetActive(false);
		}
		isDisp		= false;
		m_Mode		= EAnim.eWait;
	}

	/// <summary>
	/// 展開アニメーション
	/// </summary>
	public void PlayAwake()
	{
		Undisp();
		// Awake plays only the effect child; Update has no eAwake branch, so it stays as is until
		// another Play call.
		PlayAnim(m_Obj[(int)EObj.eEffect], "laser_eff_1");
		isDisp		= true;

		m_Mode		= EAnim.eAwake;
	}

	/// <summary>
	/// 待機しとくよ
	/// </summary>
	public void PlayIdle()
	{
		Undisp();
		// Idle opens with laser_awake; once that stops, Update restarts laser_idle each time the
		// main clip ends, looping it.
		PlayAnim(m_Obj[(int)EObj.eMain], "laser_awake");
		isDisp		= true;
		
		m_Mode		= EAnim.eIdle;
	}

	/// <summary>
	/// 消滅アニメーション
	/// </summary>
	public void PlayDead()
	{
		Undisp();
		// When laser_die ends, Update calls PlayWait, which hides both parts and returns to eWait.
		PlayAnim(m_Obj[(int)EObj.eMain], "laser_die");
		isDisp		= true;

		m_Mode		= EAnim.eDead;
	}
	/// <summary>
	/// 何もしない(デフォルト値)
	/// </summary>
	public void PlayWait()
	{
		Undisp();
	}

	/// <summary>
	/// アニメーションを再生
	/// </summary>
	void PlayAnim(GameObject obj, string animName)
	{
		obj.SetActive(true);
		Animation	rubble	= obj.GetComponent<Animation>();
		// Stopping first makes Play start the clip from its beginning even if it was already
		// running.
		rubble.Stop();			// ついでに停止しとく
		rubble.Play(animName);
	}

	/// <summary>
	/// アニメーションを停止
	/// </summary>
	void StopAnim(GameObject obj)
	{
		Animation	rubble	= obj.GetComponent<Animation>();
		rubble.Stop();
	}

	/// <summary>
	/// アニメーション再生中か?
	/// </summary>
	bool IsPlayAnim(GameObject obj)
	{
		if(!isDisp)			return false;

		Animation	rubble	= obj.GetComponent<Animation>();
		return rubble.isPlaying;
	}

	/// <summary>
	/// 表示中か?
	/// </summary>
	public bool isDisp{ get; private set; }
}
