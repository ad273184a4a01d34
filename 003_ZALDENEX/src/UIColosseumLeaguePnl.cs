using UnityEngine;

/// <summary>
/// One league panel of the arena league list. Index is its place in the list (0 is the top
/// league); SetDispIcon shows or hides its tutorial marker; a tap enters the league shown there.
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

	/// <summary>
	/// Tap: enters the league at this place of the list (the league whose DisplayIndex is Index; the
	/// tutorial's first league during the tutorial) through the scene's entry checks. A place with no
	/// league does nothing.
	/// </summary>
	private void OnClick()
	{
		SceneColosseum scene = FindObjectOfType<SceneColosseum>();
		ColosseumLeagueBase league = TutorialMng.Inst.IsEnd
			? (ColosseumLeagueBase)GameMng.Inst.ColosseumMng.GetLeagueInfoByIdx( m_Index )
			: new ColosseumTutorialLeagueInfo( m_Index );
		if( scene == null || league == null || scene.getCoverColliderEnabled() )
		{
			return;
		}
		scene.EntryLeague( league );
	}
}
