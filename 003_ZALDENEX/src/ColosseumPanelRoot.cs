using UnityEngine;

/// <summary>
/// Root of the colosseum's league panels. Entering a league zooms the panels for a fixed time;
/// when the zoom ends the scene switches to the rival list (SceneColosseum.ScaleEnd).
/// </summary>
public class ColosseumPanelRoot : MonoBehaviour
{
	private const float SCALE_TIME = 0.5f;
	private const float SCALE_TO = 1.5f;

	private float m_Time;
	private Vector3 m_BaseScale = Vector3.one;

	public bool isScaling { get; private set; }

	public ColosseumLeagueBase EntryLeagueInfo { get; private set; }

	public void Init()
	{
		isScaling		= false;
		m_BaseScale		= transform.localScale;
		gameObject.SetActive( true );
	}

	public void EntryLeague( ColosseumLeagueBase leagueInfo )
	{
		EntryLeagueInfo	= leagueInfo;
		m_Time			= 0f;
		isScaling		= true;
	}

	private void Update()
	{
		if( !isScaling )
		{
			return;
		}
		m_Time += AppMng.DeltaTime;
		float rate = Mathf.Clamp01( m_Time / SCALE_TIME );
		transform.localScale = m_BaseScale * Mathf.Lerp( 1f, SCALE_TO, rate );
		if( rate < 1f )
		{
			return;
		}
		isScaling = false;
		transform.localScale = m_BaseScale;
		gameObject.SetActive( false );
		SceneColosseum scene = FindObjectOfType<SceneColosseum>();
		if( scene != null )
		{
			scene.ScaleEnd();
		}
	}
}
