/*
 * Wires the five course-select buttons to the hunt-select scene and switches their visibility and
 * enabled state by ETicket index.
 */
using UnityEngine;

public class HSUICourseBtnMng
{
	public enum ETicket
	{
		eNormalFree,// 通常（無料）
		eNormalTicket,
		eSpecial,
		eSpecialFirst,
		eSpecialTicket,
		eMax
	}

	private HSUICourseBtn[] m_CourseBtn = new HSUICourseBtn[(int)ETicket.eMax];
	private UIButton[] m_UICourseBtn = new UIButton[(int)ETicket.eMax];
	/// <summary>
	/// The suffixes follow ETicket order, so the index passed to each HSUICourseBtn is its ticket
	/// kind.
	/// </summary>
	private string[] BUTTON_NAME = { "_NomalFree","_NomalTicket","_Special","_SpecialFirst","_SpecialTicket" };
	private const float ENABLE_COLOR = 1.0f;
	private const string PATH_FIRST = "UI_HuntSelect/Camera/Panel/Popup_CourseSelect/Button";



	public void Init( SceneHuntSelect scene )
	{
		int i=0;
		do
		{

			// Both arrays hold the same scene object per index: the added click forwarder and its
			// existing UIButton.
			m_CourseBtn[i] = GameObject.Find( PATH_FIRST+BUTTON_NAME[i] ).AddComponent<HSUICourseBtn>();
			m_UICourseBtn[i] = GameObject.Find( PATH_FIRST+BUTTON_NAME[i] ).GetComponent<UIButton>();
			m_CourseBtn[i].Init( scene, i );
		}while( ++i < m_CourseBtn.Length );
	}

	/// <summary>
	/// disp needs at least one entry per button, which is five here.
	/// </summary>
	public void SetDispBtn( bool[] disp )
	{
		int i=0;
		do
		{
			SetDispBtn( i, disp[i] );
		}while( ++i < m_CourseBtn.Length );
	}

	private void SetDispBtn( int idx, bool disp )
	{
		m_CourseBtn[idx].gameObject.SetActive( disp );
	}

	public void SetEnableBtn( int idx, bool disp )
	{
		// カラー
		m_CourseBtn[idx].gameObject.collider.enabled = disp;
		// Turns off the collider so taps are ignored, and also sets the UIButton's enabled state.
		m_UICourseBtn[idx].isEnabled = disp;
	}
}
