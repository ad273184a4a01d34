using UnityEngine;

/// <summary>
/// Gear (equipment) detail popup of the equip and scrap screens: name, level, effect text and
/// flavor text of one EquipInfo. Dispose closes it (also the back key).
/// </summary>
public class SCUIGearInfo : MonoBehaviour
{
	[SerializeField] private UILabel m_NameLabel;
	[SerializeField] private UILabel m_LevelLabel;
	[SerializeField] private UILabel m_EffectLabel;
	[SerializeField] private UILabel m_FlavorLabel;

	public System.Action DidClose;

	public EquipInfo Equip { get; private set; }

	public static SCUIGearInfo Open( EquipInfo equip )
	{
		GameObject prefab = MCSceneAssets.Load( "Equip/SCUIGearInfo" ) as GameObject;
		GameObject obj = prefab != null ? (GameObject)Instantiate( prefab ) : new GameObject( "SCUIGearInfo" );
		SCUIGearInfo wnd = obj.GetComponent<SCUIGearInfo>() ?? obj.AddComponent<SCUIGearInfo>();
		wnd.SetEquip( equip );
		return wnd;
	}

	public void SetEquip( EquipInfo equip )
	{
		Equip = equip;
		if( equip == null )
		{
			return;
		}
		if( m_NameLabel != null )   m_NameLabel.text = equip.Name;
		if( m_LevelLabel != null )  m_LevelLabel.text = equip.Level + "/" + equip.LevelMax;
		if( m_EffectLabel != null ) m_EffectLabel.text = equip.EquipEffect != null ? string.Join( "\n", equip.EquipEffect.GetEffectInfoStrings() ) : string.Empty;
		if( m_FlavorLabel != null ) m_FlavorLabel.text = equip.FlavorText;
	}

	/// <summary>Close button handler.</summary>
	public void onClose()
	{
		Dispose();
	}

	public void Dispose()
	{
		System.Action didClose = DidClose;
		DidClose = null;
		if( this != null && gameObject != null )
		{
			Destroy( gameObject );
		}
		if( didClose != null )
		{
			didClose();
		}
	}
}
