using System;
using UnityEngine;

/// <summary>
/// Draw of the cheer-point lottery: the roulette stops on the prize (its panel index) and shows
/// it; a touch (or the end of the roulette) finishes it with DidEnd.
/// </summary>
public class UIAcLotDirection : MonoBehaviour
{
	private const float ROULETTE_TIME = 2.0f;

	public event Action DidEnd;

	private float m_Time;
	private bool m_IsEnd;

	public int Index { get; private set; }
	public int Type { get; private set; }
	public int TemplateId { get; private set; }
	public int Value { get; private set; }

	public static UIAcLotDirection Open( int index, int type, int templateId, int value )
	{
		UIAcLotDirection dir = PrefabView.Open<UIAcLotDirection>( AccessDefine.PrefabRoot + "Lot/UILotDirection" );
		dir.Index		= index;
		dir.Type		= type;
		dir.TemplateId	= templateId;
		dir.Value		= value;
		UILabel label = dir.GetComponentInChildren<UILabel>();
		if( label != null )
		{
			label.text = PresentName.GetName( type, templateId ) + " " + PresentName.GetQuantity( type, value, templateId );
		}
		return dir;
	}

	/// <summary>Touch: the draw ends at once.</summary>
	public void onPanelTouch()
	{
		Finish();
	}

	private void Update()
	{
		m_Time += AppMng.DeltaTime;
		if( m_Time >= ROULETTE_TIME )
		{
			Finish();
		}
	}

	private void Finish()
	{
		if( m_IsEnd )
		{
			return;
		}
		m_IsEnd = true;
		if( DidEnd != null )
		{
			DidEnd();
		}
	}

	public void Dispose()
	{
		DidEnd = null;
		Destroy( gameObject );
	}
}
