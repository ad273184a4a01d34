using UnityEngine;

/// <summary>
/// Time bar of a timed mission event (rubble): a filled sprite that shows the time left as a ratio.
/// </summary>
public class MUIDirectionTimeBar : MonoBehaviour
{
	private UISprite m_Bar;

	public float Ratio { get; private set; }

	public void Init()
	{
		m_Bar = GetComponentInChildren<UISprite>();
		SetRatio( 1f );
	}

	/// <summary>
	/// ratio: time left, 0..1.
	/// </summary>
	public void SetRatio( float ratio )
	{
		Ratio = Mathf.Clamp01( ratio );
		if( m_Bar != null )
		{
			m_Bar.fillAmount = Ratio;
		}
	}
}
