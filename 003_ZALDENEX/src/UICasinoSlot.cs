/*
 * Drives a three-reel slot display. Init clears the coin label, the reels and the effects. Play
 * plays a start sound, stores the result and picks each reel's number with SelectReelNumber.
 * Update then starts the reels one at a time and stops them in turn after fixed delays, while
 * IsPlay reports true as long as this sequence runs or any reel still plays.
 */
using UnityEngine;

public class UICasinoSlot : MCView
{
	private const int REEL_MAX = 3;
	
	private bool m_Init;
	private EStep m_Step;
	private float m_Time;
	private float m_RotateTime;
	private int m_ReelNum;
	private int[] m_ValueList;
	private int m_RetValue;

	[SerializeField]
	private UICasinoSlotReel[] m_Reel = new UICasinoSlotReel[REEL_MAX];
	[SerializeField]
	private GameObject[] m_Effect = new GameObject[REEL_MAX];
	[SerializeField]
	private GameObject m_Cong;

	/// <summary>
	/// These are the stop delays, read with the reel index in eRotate. Reel 0 stops 1.4 s after all
	/// reels start, reel 1 another 1.4 s later and reel 2 another 1.2 s later.
	/// </summary>
	private float[] m_fRotateTime = new float[REEL_MAX]{1.4f, 1.2f, 1.2f};

	private enum EStep
	{
		eWait = 0,
		eStart,
		eInterval,
		eRotate,
	};
	
	public void Init(bool isDebug = false)
	{
		if (m_Init)
		{
			return;
		}

		this.InitInternalLabel(false);

		m_RetValue = 0;
		Labels["Label_Coin"].text = "x0";
		for (int i = 0; i < REEL_MAX; ++i)
		{
			m_Reel[i].Init(i);
			m_Effect[i].SetActive(false);
		}
		m_Cong.SetActive(false);
		m_Init = true;
	}

	public void Play(int retValue)
	{
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2012);
		// m_ReelNum is not reset here, so Play relies on the previous run having returned it to 0
		// and must not be called mid-spin.
		m_Step = EStep.eStart;
		m_RetValue = retValue;
		m_ValueList = SelectReelNumber();
	}

	public void SetHuntEnd()
	{
		for (int i = 0; i < REEL_MAX; i++)
		{
			m_Reel[i].SetHuntEnd();
		}
	}

	public bool IsPlay()
	{
		bool playing = false;
		for (int i = 0; i < REEL_MAX; ++i)
		{
			playing |= m_Reel[i].IsPlay();
		}
		return (m_Step != EStep.eWait || playing);
	}

	public void AddCoin(int count)
	{		
		Labels["Label_Coin"].text = "x" + count.ToString();
	}

	public void SetEffect(bool enabled)
	{
		for (int i = 0; i < REEL_MAX; i++)
		{
			m_Effect[i].SetActive(enabled);
		}
		m_Cong.SetActive( enabled );
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!m_Init)
		{
			return;
		}
		switch (m_Step)
		{
		case EStep.eWait:
			break;
		case EStep.eStart:
			// Starts one reel per pass; eInterval's zero threshold passes on the next frame, so
			// the three reels start on alternate frames.
			m_Reel[m_ReelNum].Play(m_ValueList[m_ReelNum++]);
			if (m_ReelNum >= REEL_MAX)
			{
				m_ReelNum = 0;
				m_RotateTime = m_fRotateTime[m_ReelNum];
				m_Step = EStep.eRotate;
			}
			else
			{
				m_Time = 0.0f;
				m_Step = EStep.eInterval;
			}
			break;
		case EStep.eInterval:
			m_Time += AppMng.DeltaTime;
			if (m_Time >= 0.0f)
			{
				m_Step = EStep.eStart;
			}
			break;
		case EStep.eRotate:
			m_Time += AppMng.DeltaTime;
			if (m_Time >= m_RotateTime)
			{
				m_Reel[m_ReelNum].Stop();
				m_Time = 0.0f;
				m_RotateTime = m_fRotateTime[m_ReelNum++];
				if (m_ReelNum >= REEL_MAX)
				{
					m_ReelNum = 0;
					m_Step = EStep.eWait;
				}
			}
			break;
		}
	}

	private enum ENoneType
	{
		eRandom = 0,
		eClose,
		eMax,
	};

	/// <summary>
	/// Winning effects show their own value on every reel, and unlisted values show 0.
	/// </summary>
	private int[] SelectReelNumber()
	{
		int[] retValue = new int[REEL_MAX];
		switch ((HuntStageDefine.EDrumEffect)m_RetValue)
		{
		case HuntStageDefine.EDrumEffect.eNone:
			// There are equal odds of eRandom, where each reel differs from the one before it (for
			// example 2, 4, 2), and eClose, where the first two reels match and the third differs
			// (for example 3, 3, 5).
			int type = Random.Range(0, (int)ENoneType.eMax);
			switch ((ENoneType)type)
			{
			case ENoneType.eRandom:
				retValue[0] = RandomValue(0);
				retValue[1] = RandomValue(retValue[0]);
				retValue[2] = RandomValue(retValue[1]);
				break;
			case ENoneType.eClose:
				int value1 = RandomValue(0);
				int value2 = RandomValue(value1);
				retValue[0] = value1;
				retValue[1] = value1;
				retValue[2] = value2;
				break;
			}
			break;
			
		case HuntStageDefine.EDrumEffect.eReload:
		case HuntStageDefine.EDrumEffect.eBonus:
		case HuntStageDefine.EDrumEffect.eStun:
		case HuntStageDefine.EDrumEffect.eAllBreak:
		case HuntStageDefine.EDrumEffect.eThreeSeven:
			for (int i = 0; i < REEL_MAX; i++)
			{
				retValue[i] = m_RetValue;
			}
			break;
			
		default:
			for (int i = 0; i < REEL_MAX; i++)
			{
				retValue[i] = 0;
			}
			break;
		}
		return retValue;
	}

	private int RandomValue(int prevValue = 0)
	{
		// Random.Range with integers excludes the upper bound, so this yields a value from 1 to 5.
		int value = Random.Range(1, 6);
		if (prevValue == 0)
		{
			return value;
		}
		int cnt = 0;
		while (true)
		{
			if (value != prevValue)
			{
				return value;
			}
			if (cnt == 100)
			{
				// After 100 failed rerolls it steps away from prevValue: 1 gives 2, and 4 gives 3.
				if (prevValue <= 1)
				{
					return prevValue + 1;
				}
				else
				{
					return prevValue - 1;
				}
			}
			cnt++;
			value = Random.Range(1, 6);
		}
	}
}
