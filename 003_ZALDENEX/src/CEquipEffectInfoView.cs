/*
 * Shows an equipment item's effect lines in a fixed row of labels, hiding every label when there
 * is no item; the array overload shows the last item of a selection.
 */
using UnityEngine;

/*
	装備品用装備効果の表示
*/
public class CEquipEffectInfoView : MonoBehaviour
{
	// 効果文字列用ラベル
	[SerializeField]
	private UILabel[] _lblEffect;
	
	// 連続読み込み。
	private int m_InfoNum;
	
	public void SetInfo( EquipInfo equip )
	{
		bool isActive = (equip == null) ? false : true;

		for ( int i = 0; i < _lblEffect.Length; ++i )
			_lblEffect[i].enabled = isActive;

		if( isActive == false )
			return;

		string[] lines = equip.EquipEffect.GetEffectInfoStrings();
		for ( int i = 0; i < _lblEffect.Length; ++i )
		{
			if ( lines[i] != null )
			{
				_lblEffect[i].SetLavelWithScaling(lines[i]);
			}
			else
			{
				_lblEffect[i].text = string.Empty;
			}
		}
	}
	
	public void SetInfo( EquipInfo[] equips )
	{
		var info = ( equips.Length > 0 ? equips[equips.Length -1 ] : null );
		// m_InfoNum holds the previous selection length, so going from 3 items to 2 leaves the
		// labels as they were, while going from 2 to 3, or staying at 3, redraws them.
		if( m_InfoNum <= equips.Length ){
			SetInfo( info );
		}
		m_InfoNum = equips.Length;
	}
}
