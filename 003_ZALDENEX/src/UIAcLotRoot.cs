using ZALDENEX.Net;
using UnityEngine;

/// <summary>
/// The prizes of the cheer-point lottery (Tm_cheer_gacha), laid out on the lottery panel; finds
/// which prize a draw result is.
/// </summary>
public class UIAcLotRoot : MonoBehaviour
{
	private Tm_cheer_gacha_list[] m_Items = new Tm_cheer_gacha_list[0];

	public Tm_cheer_gacha_list[] Items
	{
		get { return m_Items; }
	}

	public void Init()
	{
		Tm_cheer_gacha_list[] items = ZALDENEXApp.SharedInstance.ParamManager.GetTmCheerGacha();
		m_Items = ( items != null ) ? items : new Tm_cheer_gacha_list[0];
	}

	/// <summary>
	/// The prize the draw gave (same type, template and amount): its index on the panel, or -1.
	/// </summary>
	public void GetLotItem( RocPresentEntry entry, out int index, out Tm_cheer_gacha_list info )
	{
		for( int i = 0; i < m_Items.Length; i++ )
		{
			Tm_cheer_gacha_list item = m_Items[i];
			if( item.type == entry.Type && item.template_id == entry.TemplateId && item.value == entry.Value )
			{
				index	= i;
				info	= item;
				return;
			}
		}
		index	= -1;
		info	= null;
	}
}
