using UnityEngine;

/// <summary>
/// One league panel of the arena league list. Index is its place in the list (0 is the top
/// league); SetDispIcon shows or hides its tutorial marker.
/// </summary>
public class UIColosseumLeaguePnl : MonoBehaviour
{
	[SerializeField]
	private int m_Index;

	/// <summary>Marker shown on the panel during the arena tutorial.</summary>
	[SerializeField]
	private GameObject m_TutorialIcon;

	public int Index
	{
		get { return m_Index; }
		set { m_Index = value; }
	}

	public bool IsDispIcon { get; private set; }

	public void SetDispIcon( bool isDisp )
	{
		IsDispIcon = isDisp;
		if( m_TutorialIcon != null )
		{
			m_TutorialIcon.SetActive( isDisp );
		}
	}
}
