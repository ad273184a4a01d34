/*
 * Drives a card effect made of a parent animation and per-child animations, all through
 * NonTimeScaleAnim wrappers that Init adds. Play starts the parent clip named after the mode, and
 * either starts the children (before) or resumes them (after). Stop pauses the children in before
 * mode so that after mode can resume them, or stops them in after mode. Update calls Stop by
 * itself once the parent clip has finished.
 */
using UnityEngine;

public class UICard2DEffectAnim : MonoBehaviour
{
	private bool m_IsPlay;
	private const int ANIM_MAX_COUNT = 4;
	private NonTimeScaleAnim m_ParentAnimCtrl;
	private NonTimeScaleAnim[] m_ChildAnimCtrl;
	private string[] m_ChildAnimName;
	private Vector3 m_BasePos = Vector3.zero;
	private const string CARDGET_NAME = "_CardGet";
	private const string CARDGET_LOOP_NAME = "_cardget_loop";
	private const string ANIM_DEFAULT_NAME = "Take 001";
	private UICard2DEffectAnim.EMode m_Mode = UICard2DEffectAnim.EMode.eMax;

	public enum EMode
	{
		eBefore = 0,
		eAfter = 1,
		eMax = 2,
	}

	public void Init(string animName)
	{
		m_BasePos = gameObject.transform.localPosition;

		// Init needs a direct child named animName + "_CardGet", and its children are paired with
		// the found Animation components by index.
		GameObject parentObj = gameObject.transform.FindChild(animName + CARDGET_NAME).gameObject;
		Animation parentAnimation = parentObj.transform.GetComponent<Animation>();
		Animation[] childsAnimation = parentObj.transform.GetComponentsInChildren<Animation>();
		
		m_ChildAnimCtrl = new NonTimeScaleAnim[parentObj.transform.childCount];
		m_ChildAnimName = new string[parentObj.transform.childCount];

		m_ParentAnimCtrl = parentObj.gameObject.AddComponent<NonTimeScaleAnim>();
		m_ParentAnimCtrl.Init(parentAnimation);
		
		for (int count = 0; count < parentObj.transform.childCount; count++)
		{
			m_ChildAnimCtrl[count] = parentObj.transform.GetChild(count).gameObject.AddComponent<NonTimeScaleAnim>();
			m_ChildAnimCtrl[count].Init(childsAnimation[count]);
			m_ChildAnimName[count] = childsAnimation[count].clip.name;
		}

		SetPosition(false);
	}

	public void SetDisp(bool disp)
	{
		gameObject.SetActive(disp);
	}

	public void SetPosition(bool dispPosition)
	{
		if (dispPosition)
		{
			// The display position only zeroes x and keeps the y and z the object started with;
			// passing false restores the original local position.
			gameObject.transform.localPosition = new Vector3(0.0f, m_BasePos.y, m_BasePos.z);
		}
		else
		{
			gameObject.transform.localPosition = m_BasePos;
		}
	}

	public void Play(UICard2DEffectAnim.EMode mode)
	{
		m_Mode = mode;
		m_IsPlay = true;

		// The parent clip name is "Take 001" followed by the mode number, so eBefore plays "Take
		// 0010" and eAfter plays "Take 0011".
		string playName = ANIM_DEFAULT_NAME + ((int)mode).ToString();
		m_ParentAnimCtrl.Play(playName);

		if (m_Mode == UICard2DEffectAnim.EMode.eBefore)
		{
			for (int count = 0; count < m_ChildAnimCtrl.Length; count++)
			{
				// Children whose own clip is the default "Take 001" are left alone in every mode.
				if (m_ChildAnimName[count].Equals(ANIM_DEFAULT_NAME))
				{
					continue;
				}
				m_ChildAnimCtrl[count].Play(m_ChildAnimName[count]);
			}
		}
		else if (m_Mode == UICard2DEffectAnim.EMode.eAfter)
		{
			for (int count = 0; count < m_ChildAnimCtrl.Length; count++)
			{
				if (m_ChildAnimName[count].Equals(ANIM_DEFAULT_NAME))
				{
					continue;
				}
				m_ChildAnimCtrl[count].Resume(m_ChildAnimName[count]);
			}
		}
	}

	public void Stop(UICard2DEffectAnim.EMode mode)
	{
		m_Mode = mode;
		m_IsPlay = false;

		string stopName = ANIM_DEFAULT_NAME + ((int)mode).ToString();
		m_ParentAnimCtrl.Stop(stopName);

		if (m_Mode == UICard2DEffectAnim.EMode.eBefore)
		{
			for (int count = 0; count < m_ChildAnimCtrl.Length; count++)
			{
				if (m_ChildAnimName[count].Equals(ANIM_DEFAULT_NAME))
				{
					continue;
				}
				// Pausing instead of stopping keeps each child's progress for the Resume calls
				// made in eAfter mode.
				m_ChildAnimCtrl[count].Pause(m_ChildAnimName[count]);
			}
		}
		else if (m_Mode == UICard2DEffectAnim.EMode.eAfter)
		{
			for (int count = 0; count < m_ChildAnimCtrl.Length; count++)
			{
				if (m_ChildAnimName[count].Equals(ANIM_DEFAULT_NAME))
				{
					continue;
				}
				m_ChildAnimCtrl[count].Stop(m_ChildAnimName[count]);
			}
		}
	}

	public bool IsPlay()
	{
		return m_IsPlay;
	}
	
	private void Start ()
	{
	}
	
	private void Update ()
	{
		// m_IsPlay stays false until Play, so this check never touches the wrappers before Init.
		if (m_IsPlay && (m_ParentAnimCtrl.IsPlaying() == false))
		{
			Stop(m_Mode);
			m_IsPlay = false;
		}
	}
}
