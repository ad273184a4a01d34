/*
 * Types three localized opening lines, one after another, into the labels Label_opening1 to
 * Label_opening3, then fades them all out and calls DidEnd. Init sets the message speed the same
 * way HomeUITutorial.Opening1 does and prepares the first text. Play starts the chain that Update
 * runs: a 1 s start wait, typing, a pause between lines (1.5 s after the last), a 1 s fade, and a
 * final 1 s wait.
 */
using UnityEngine;

public class HomeUITutorialAnimV2 : MCView
{
	public System.Action DidEnd;

	private const string LABEL_OBJ_NAME = "Label_opening";

	private const string LOCALIZE_NAME = "SYSTEMPOP_TUTORIAL_OPENING";
	private const int LABEL_COUNT_MAX = 3;

	private EventTextCounter m_TextCounter;

	private enum EStep
	{
		eWait = 0,
		eStartInterval,
		eAnim,
		eInterVal,
		eEnd,
		eEndInterVal,
	};

	private EStep m_Step = EStep.eWait;

	private bool m_Init = false;
	private float m_Time = 0;
	private float m_Interval = 0;

	private int m_Index = 1;

	private const float INTERVAL_START_TIME = 1.5f;
	private const float INTERVAL_TIME = 1.0f;
	private const float INTERVAL_LAST_TIME = 1.5f;
	private const float INTERVAL_END_TIME = 1.5f;

	public void Init()
	{
		if( m_Init )
		{
			return;
		}

		InitInternalLabel( false );

		if( (int)Localization.instance.StartingLanguage == 0 )
		{
			if( !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialEvent.eOpening1 ) )
			{
				ZALDENEXApp.SharedInstance.LocalData.Config.MsgSpd = 35;
			}
		}
		// 翻訳が未実装なのでUS/EU/RU/KR/CHEは文字スピードを速くしておく
		else if( !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialEvent.eOpening1 ) )
		{
			// メッセージスピードを上げる
			ZALDENEXApp.SharedInstance.LocalData.Config.MsgSpd = 100;
		}

		string text = Localization.Localize( "SYSTEMPOP_TUTORIAL_OPENING_001" );
		m_TextCounter = new EventTextCounter( text, false );

		Stop();

		m_Init = true;
	}

	public void Play()
	{
		gameObject.SetActive( true );

		m_Index = 1;

		m_Time = 0;

		m_Step = EStep.eStartInterval;
	}

	public void Stop()
	{
		m_Index = 1;
		m_Time = 0;

		m_Step = EStep.eWait;

		gameObject.SetActive( false );
	}

	void Start()
	{

	}

	void Update()
	{
		if (m_Init == false)
		{
			return;
		}

		switch (m_Step)
		{
			case EStep.eWait:
	
			break;
			
			case EStep.eStartInterval:
				m_Time += AppMng.DeltaTime;
				if( (m_Time) >= INTERVAL_TIME)
				{
					m_Time = 0;

					m_Step = EStep.eAnim;
				}
			break;

			case EStep.eAnim:
				// Update returns false once the text is fully shown. The label is still refreshed
				// on that frame, so it ends showing the whole text.
				bool wkIsFinished = !m_TextCounter.Update();

				Labels[LABEL_OBJ_NAME + m_Index].text = m_TextCounter.GetText();

				if( wkIsFinished == true )
				{
					m_Time = 0;

					m_Index++;

					// After the third line m_Index is 4, past LABEL_COUNT_MAX, so the longer last
					// pause is used and eInterVal then moves to eEnd.
					if (m_Index <= LABEL_COUNT_MAX)
					{
						m_Interval = INTERVAL_TIME;
					}
					else
					{
						m_Interval = INTERVAL_LAST_TIME;
					}

					m_Step = EStep.eInterVal;
				}
			break;

			case EStep.eInterVal:

				m_Time += AppMng.DeltaTime;
				if ((m_Time) >= m_Interval)
				{
					m_Step = EStep.eAnim;

					if (m_Index > LABEL_COUNT_MAX)
					{
						m_Time = 0;

						m_Step = EStep.eEnd;

						return;
					}
					else
					{
						// Keys are numbered with three digits: index 2 gives
						// SYSTEMPOP_TUTORIAL_OPENING_002.
						string wkText = Localization.Localize("SYSTEMPOP_TUTORIAL_OPENING_" + (m_Index.ToString("000")));
						m_TextCounter = new EventTextCounter(wkText, false);
					}
				}
			break;

			case EStep.eEnd:
				//フェードアウトアニメ
				m_Time += AppMng.DeltaTime;
				if (m_Time >= INTERVAL_TIME)
				{
					for ( int i = 1; i <= LABEL_COUNT_MAX; ++i )
					{
						Labels[LABEL_OBJ_NAME + i].alpha = 0.0f;
					}

					m_Time = 0;

					m_Step = EStep.eEndInterVal;
				}
				else
				{
					for (int i = 1; i <= LABEL_COUNT_MAX; ++i)
					{
						// Alpha falls linearly over INTERVAL_TIME, so at 0.25 s it is 0.75. Once
						// the time is up, the branch above sets every label to 0.
						float alpha = 1.0f - (m_Time / INTERVAL_TIME);
						Labels[LABEL_OBJ_NAME + i].alpha = alpha;
					}
						
				}

			break;

			case EStep.eEndInterVal:
				m_Time += AppMng.DeltaTime;
				if( m_Time >= INTERVAL_TIME)
				{
					// DidEnd must be assigned, since it is invoked directly.
					DidEnd();

					m_Time = 0;

					m_Step = EStep.eWait;
				}
			break;
		}
	}
}
