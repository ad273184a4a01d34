/*
 * Shows an executing quest's remaining time in two labels. When the limit display no longer
 * applies, it hides them and calls didEnd once. Init localizes the caption and runs Update right
 * away, so the text is correct on the first frame.
 */
using UnityEngine;
using System;


public class QUITimeLimit : MonoBehaviour
{
  private UILabel   m_TimeName		= null;
  private UILabel   m_TimeNum		= null;
  private QuestInfo m_QstInfo		= null;
  private Action    m_DidEnd		= null;

  public void Init( UILabel name, UILabel num, QuestInfo qstInfo, Action didEnd )
  {
    m_TimeName = name;
    m_TimeNum  = num;
    m_QstInfo  = qstInfo;
    m_DidEnd   = didEnd;
    
    m_TimeName.text = Localization.Localize( "MISSION_ACHIVE_02" );
    
    m_TimeName.enabled = IsTimeLimit();
    m_TimeNum.enabled  = m_TimeName.enabled;
    this.Update();
  }

  private void Start()
  {
  }
  
  private void Update()
  {
  	if( !m_TimeName.enabled ) { return; }

    if ( IsTimeLimit() )
    {
    	TimeLimitCounter counter = m_QstInfo.EndTimer.Limit;
      // Hours and minutes show while either is nonzero; for example, 1 hour 5 minutes shows 01:05.
      // Under one minute only the seconds show, such as 09.
      if ( counter.RestNetHour > 0 || counter.RestMin > 0)
      {
        m_TimeNum.text = counter.RestNetHour.ToString("00") + ":" + counter.RestMin.ToString("00");
      }
      else
      {
        m_TimeNum.text = counter.RestSec.ToString("00");
      }
    }
    else
    {
      m_TimeName.enabled = false;
      m_TimeNum.enabled  = false;
      if ( m_DidEnd != null )
      {
        m_DidEnd();
        m_DidEnd = null;
      }
    }
  }
  
  private bool IsTimeLimit()
  {
    // Counts only for eExec quests with a valid timer whose isLimit flag is false.
    if ( m_QstInfo.QuestState != QuestDefine.EState.eExec )
    {
      return false;
    }
    if ( !m_QstInfo.EndTimer.isValid )
    {
      return false;
    }
    if ( m_QstInfo.EndTimer.isLimit )
    {
      return false;
    }
    return true;
  }
}
