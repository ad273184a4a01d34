using UnityEngine;

/// <summary>
/// Blink of the empower status panel: its widgets fade in and out while the panel is shown.
/// </summary>
public class ZMEUICocktailAnim : MonoBehaviour
{
	private const float CYCLE = 1.0f;

	private UIWidget[] m_Widgets = new UIWidget[0];
	private float m_Time;

	public void Init()
	{
		m_Widgets	= GetComponentsInChildren<UIWidget>( true );
		m_Time		= 0f;
	}

	private void Update()
	{
		m_Time += AppMng.DeltaTime;
		float alpha = 0.5f + 0.5f * Mathf.Cos( m_Time / CYCLE * Mathf.PI * 2f );
		foreach( UIWidget widget in m_Widgets )
		{
			if( widget != null )
			{
				widget.alpha = alpha;
			}
		}
	}
}
