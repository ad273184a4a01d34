using UnityEngine;

/// <summary>
/// Shot result shown in the middle of the hunt screen for a moment: hit, miss, or the ten
/// seconds added to the clock.
/// </summary>
public class UIHit : MonoBehaviour
{
	public enum EDisp
	{
		eHit,
		eMiss,
		e10SecUp,
	}

	private const float DISP_TIME = 0.5f;

	private GameObject[] m_Parts = new GameObject[0];
	private float m_Rest;

	/// <summary>The result shown now.</summary>
	public EDisp Disp { get; private set; }

	public bool IsDisp
	{
		get { return m_Rest > 0f; }
	}

	private void Awake()
	{
		string[] names = System.Enum.GetNames( typeof(EDisp) );
		m_Parts = new GameObject[names.Length];
		for( int i = 0; i < names.Length; i++ )
		{
			Transform part = transform.Find( names[i] );
			m_Parts[i] = ( part != null ) ? part.gameObject : null;
		}
		Show( false );
	}

	public void Play( EDisp disp )
	{
		Disp	= disp;
		m_Rest	= DISP_TIME;
		Show( true );
	}

	private void Show( bool isDisp )
	{
		for( int i = 0; i < m_Parts.Length; i++ )
		{
			if( m_Parts[i] != null )
			{
				m_Parts[i].SetActive( isDisp && i == (int)Disp );
			}
		}
	}

	private void Update()
	{
		if( m_Rest <= 0f )
		{
			return;
		}
		m_Rest -= AppMng.DeltaTime;
		if( m_Rest <= 0f )
		{
			Show( false );
		}
	}
}
