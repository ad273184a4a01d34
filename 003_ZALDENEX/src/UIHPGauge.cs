using UnityEngine;

/// <summary>
/// HP gauge over a hunt enemy: follows the enemy on screen and slides to the HP left; an enemy
/// carrying a bonus shows the bonus mark until ResetBonus.
/// </summary>
public class UIHPGauge : MonoBehaviour
{
	private const float SLIDE_SPEED = 2.0f;

	private UISprite m_Bar;
	private GameObject m_BonusMark;
	private GameObject m_Target;
	private float m_Now;
	private float m_To;

	public int Index { get; private set; }

	public void Init( int index, GameObject target, float nowRatio, float toRatio, bool isBonus )
	{
		Index		= index;
		m_Target	= target;
		m_Now		= nowRatio;
		m_To		= toRatio;
		m_Bar		= GetComponentInChildren<UISprite>();
		Transform bonus = transform.Find( "Bonus" );
		m_BonusMark	= ( bonus != null ) ? bonus.gameObject : null;
		if( m_BonusMark != null )
		{
			m_BonusMark.SetActive( isBonus );
		}
		Apply();
	}

	/// <summary>Slides to ratio (0..1 HP left).</summary>
	public void SetGaugeAnim( float ratio )
	{
		m_To = Mathf.Clamp01( ratio );
	}

	public void ResetBonus()
	{
		if( m_BonusMark != null )
		{
			m_BonusMark.SetActive( false );
		}
	}

	private void Update()
	{
		if( m_Target == null )
		{
			return;
		}
		m_Now = Mathf.MoveTowards( m_Now, m_To, SLIDE_SPEED * AppMng.DeltaTime );
		Apply();
	}

	private void Apply()
	{
		if( m_Bar != null )
		{
			m_Bar.fillAmount = m_Now;
		}
	}
}
