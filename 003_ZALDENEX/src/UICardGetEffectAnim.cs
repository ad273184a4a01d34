/*
 * Manages up to three card-get effect groups: loop, before and after. Each group is a child of
 * this object that holds animated children and may have its own animation. Init wraps every
 * Animation in a NonTimeScaleAnim and stores it in a table indexed by group and slot. Play
 * activates a group, moves it to the display position and starts its clips. Stop returns it to the
 * base position and deactivates it, and SetAlpha changes the tint alpha of a group's child meshes.
 */
using UnityEngine;

public class UICardGetEffectAnim : MonoBehaviour
{
	public enum EMode
	{
		eLoop,
		eBefore,
		eAfter,
	}

	private GameObject[] m_ChildObj;

	private NonTimeScaleAnim[,] m_AnimCtrl = new NonTimeScaleAnim[0,0];
	private MeshRenderer[,] m_Mesh = new MeshRenderer[0,0];

	private string m_Effectname = string.Empty;
	private Vector3 m_BasePos = new Vector3();

	private string[] EFFECT_TYPE_NAME =
	{
		"_cardget_loop",
		"_cardget_before",
		"_cardget_after",
	};

	private string[,] m_EffectChildName = new string[0,0];
	private int[] m_MaxCount = new int[0];
	private int m_EffectMax = 0;
	private const int EFFECT_TYPE_MAX = 3;

	/*
	 * @brief	初期化
	 * @param	effectName	エフェクトのゲームオブジェクト名
	 * 
	 * カード演出エフェクトを初期化する
	 */
	public void Init(string effectName)
	{
		m_BasePos = gameObject.transform.localPosition;

		m_Effectname = effectName;
		// Each child of this object counts as one group and is looked up by the name at the same
		// index. The children must therefore match the effect type names in order, and there can
		// be no more than three of them.
		m_EffectMax = gameObject.transform.childCount;

		m_MaxCount = new int[m_EffectMax];
		for(int count = 0 ; count < m_EffectMax ; count++)
		{
			m_MaxCount[count] = gameObject.transform.Find(m_Effectname + EFFECT_TYPE_NAME[count]).gameObject.transform.childCount;
		}

		// With groups of 2, 4 and 3 children, max is 4 and each row has 5 slots. A group's own
		// animation goes in the slot just after its children, which is slot 2 for the first group.
		int max = Mathf.Max(m_MaxCount);

		m_ChildObj = new GameObject[m_EffectMax];
		m_AnimCtrl = new NonTimeScaleAnim[m_EffectMax, max+1];	// 自分のObjにもアニメがある場合があるので、プラス一しておく
		m_Mesh = new MeshRenderer[m_EffectMax, max+1];
		m_EffectChildName = new string[m_EffectMax, max+1];

		for(int count = 0 ; count < m_EffectMax; count++)
		{
			int childCount = 0;
			m_ChildObj[count] = gameObject.transform.Find(m_Effectname + EFFECT_TYPE_NAME[count]).gameObject;
			for(childCount = 0 ; childCount < m_MaxCount[count]; childCount++)
			{
				Animation ani = m_ChildObj[count].transform.GetChild(childCount).gameObject.GetComponent<Animation>();
				// Children without an Animation leave their slots null, and Play and Stop skip any
				// slot whose clip name is null.
				if(ani != null)
				{
					m_AnimCtrl[count, childCount] = m_ChildObj[count].transform.GetChild(childCount).gameObject.AddComponent<NonTimeScaleAnim>();
					m_AnimCtrl[count, childCount].Init(ani);
					m_Mesh[count, childCount] = m_ChildObj[count].transform.GetChild(childCount).gameObject.GetComponent("MeshRenderer") as MeshRenderer;
					m_EffectChildName[count, childCount] = ani.clip.name;
				}
			}

			// 自分のObjにもアニメがあるなら
			if(m_ChildObj[count].GetComponent<Animation>() != null)
			{
				m_AnimCtrl[count, childCount] = m_ChildObj[count].AddComponent<NonTimeScaleAnim>();
				m_AnimCtrl[count, childCount].Init(m_ChildObj[count].GetComponent<Animation>());
				m_EffectChildName[count, childCount] = m_ChildObj[count].GetComponent<Animation>().clip.name;
			}

			// Groups start inactive, so none shows before its first Play.
			m_ChildObj[count].SetActive(false);
		}

		SetPosition(false);
	}

	public void SetPosition(bool dispPosition)
	{
		if(dispPosition)
		{
			gameObject.transform.localPosition = new Vector3(0.0f, m_BasePos.y, m_BasePos.z);
		}
		else
		{
			gameObject.transform.localPosition = m_BasePos;
		}
	}

	public void Play(UICardGetEffectAnim.EMode mode)
	{
		int modeIdx = (int)mode;
		int idx = 0;

		m_ChildObj[modeIdx].SetActive(true);
		SetPosition(true);

		// エフェクトの子を再生
		for(idx = 0 ; idx < m_MaxCount[modeIdx]; idx++)
		{
			if(m_EffectChildName[modeIdx, idx] != null)
			{
				m_AnimCtrl[modeIdx, idx].Play(m_EffectChildName[modeIdx, idx]);
			}
		}

		// エフェクト自身を再生
		if(m_EffectChildName[modeIdx, idx] != null)
		{
			// After the loop, idx equals the group's child count, which is the slot Init used for
			// the group's own animation.
			m_AnimCtrl[modeIdx, idx].Play(m_EffectChildName[modeIdx, idx]);
		}
	}

	public void Stop(UICardGetEffectAnim.EMode mode)
	{
		int modeIdx = (int)mode;
		int idx = 0;

		// エフェクトの子を再生
		for(idx = 0 ; idx < m_MaxCount[modeIdx]; idx++)
		{
			if(m_EffectChildName[modeIdx, idx] != null)
			{
				m_AnimCtrl[modeIdx, idx].Play(m_EffectChildName[modeIdx, idx]);
			}
		}
		
		// エフェクト自身を再生停止
		if(m_EffectChildName[modeIdx, idx] != null)
		{
			m_AnimCtrl[modeIdx, idx].Stop(m_EffectChildName[modeIdx, idx]);
		}

		m_ChildObj[modeIdx].SetActive(false);
		SetPosition(false);
	}

	public void SetAlpha(UICardGetEffectAnim.EMode mode, float alpha)
	{
		int modeIdx = (int)mode;
		int idx = 0;
		Color col;

		for(idx = 0 ; idx < m_MaxCount[modeIdx]; idx++)
		{
			// Reads and writes the "_TintColor" property of each child's material, changing only
			// its alpha.
			col = m_Mesh[modeIdx, idx].material.GetColor("_TintColor");
			col.a = alpha;
			m_Mesh[modeIdx, idx].material.SetColor("_TintColor", col);
		}
	}

	private void Start ()
	{
	}
	
	private void Update ()
	{
	}
}
