/*
 * Manages four lasers found by path under left and right anchors. Init must run before the Set
 * methods; each Set method forwards one state to the laser at idx, and laser 2 also drives laser 3
 * so that pair changes state together.
 */
using UnityEngine;

/// <summary>
/// ラスボス方向示すレーザー管理クラス
/// </summary>
public class MUIDirectionLaserMng : MonoBehaviour
{
	enum ELaser
	{
		eLaser0,
		eLaser1,
		eLaser2,
		eLaser3,
		eNum
	}
	// レーザー群
	MUIDirectionLaser[]	m_Laser;

	void Start(){}

	// 更新
	void Update(){}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		m_Laser=new MUIDirectionLaser[(int)ELaser.eNum];
		int			idx		= 0;
		// The index operand is evaluated before the right side, so idx-1 is this slot: slot 0
		// loads LaserAnchorR/Laser0, slot 1 LaserAnchorL/Laser1, then LaserAnchorR/Laser2 and
		// LaserAnchorL/Laser3.
		m_Laser[idx++]		= transform.FindChild("LaserAnchorR/" +"Laser"+(idx-1)).gameObject.GetComponent<MUIDirectionLaser>();
		m_Laser[idx++]		= transform.FindChild("LaserAnchorL/" +"Laser"+(idx-1)).gameObject.GetComponent<MUIDirectionLaser>();
		m_Laser[idx++]		= transform.FindChild("LaserAnchorR/" +"Laser"+(idx-1)).gameObject.GetComponent<MUIDirectionLaser>();
		m_Laser[idx++]		= transform.FindChild("LaserAnchorL/" +"Laser"+(idx-1)).gameObject.GetComponent<MUIDirectionLaser>();

		for(idx=0; idx<m_Laser.Length; idx++)
		{
			m_Laser[idx].Init();
		}

		// Centres the manager on x and y while keeping its depth.
		transform.localPosition				= new Vector3(0f,0f,transform.localPosition.z);
	}

	/// <summary>
	/// 全非表示
	/// </summary>
	public void Undisp()
	{
		for(int i=0;i<(int)ELaser.eNum;i++)
		{
			m_Laser[i].Undisp();
		}
	}

	/// <summary>
	/// 展開アニメーション
	/// </summary>
	public void SetAwake(int idx)
	{
		m_Laser[idx].PlayAwake();

		// 中央レーザー用
		if(IsLaserSync(idx))
		{
			m_Laser[(int)ELaser.eLaser3].PlayAwake();
		}
	}

	/// <summary>
	/// 待機しとくよ
	/// </summary>
	public void SetIdle(int idx)
	{
		m_Laser[idx].PlayIdle();

		// 中央レーザー用
		if(IsLaserSync(idx))
		{
			m_Laser[(int)ELaser.eLaser3].PlayIdle();
		}
	}

	/// <summary>
	/// 消滅アニメーション
	/// </summary>
	public void SetDead(int idx)
	{
		m_Laser[idx].PlayDead();

		// 中央レーザー用
		if(IsLaserSync(idx))
		{
			m_Laser[(int)ELaser.eLaser3].PlayDead();
		}
	}

	/// <summary>
	/// 何もしない(デフォルト値)
	/// </summary>
	public void SetWait(int idx)
	{
		m_Laser[idx].PlayWait();

		// 中央レーザー用
		if(IsLaserSync(idx))
		{
			m_Laser[(int)ELaser.eLaser3].PlayWait();
		}

	}

	/// <summary>
	/// 中央レーザーと連動するか?
	/// </summary>
	bool IsLaserSync(int idx)
	{
		// Only index 2 is paired with laser 3; SetAwake(2) plays awake on lasers 2 and 3, while
		// any other index affects one laser.
		return idx == 2;
	}
}
