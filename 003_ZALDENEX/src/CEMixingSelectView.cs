using UnityEngine;
using System.Collections.Generic;

// 合成メニューのView
public class CEMixingSelectView : MonoBehaviour
{
	[SerializeField]
	private UIEquipListView _ListView;
	[SerializeField]
	private UILabel _KitNum_Low5;
	[SerializeField]
	private UILabel _KitNum_Low10;
	[SerializeField]
	private UILabel _KitNum_Low15;
	[SerializeField]
	private UILabel _KitNum_Low20;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="equips">素材一覧のアイテムが格納された配列</param>
	/// <param name="didSelect">素材が選択されたときのコールバック</param>
	public void Init( EquipInfo[] equips, System.Action<int, bool> didSelect, System.Action<System.Action<PSP2CursorBase, bool>> didUpdateLink_Right )
	{
		// uint.MaxValue is passed as the second argument; the callbacks for picks and cursor links
		// are also wired here.
		_ListView.Init( equips, uint.MaxValue, null, didSelect, null, null, didUpdateLink_Right, null );
	}

	/// <summary>
	/// 素材リストの更新
	/// </summary>
	public void UpdatePanel( EquipInfo[] equips )
	{
		List<EquipInfo> list = new List<EquipInfo>();
		foreach( var item in equips )
		{
			list.Add( item );
		}
		UpdatePanel( list );
	}

	/// <summary>
	/// 素材リストの更新
	/// </summary>
	public void UpdatePanel( List<EquipInfo> equips )
	{
		_ListView.UpdatePanelList( equips );
	}
	
	/// <summary>
	/// リスナーの更新
	/// </summary>
	public void UpdateLink_Right()
	{
		_ListView.UpdateCursorLink_Right();
	}

	/// <summary>
	/// つかキット在庫の更新
	/// </summary>
	/// <param name="lvLow5"></param>
	/// <param name="lvLow10"></param>
	/// <param name="lvLow15"></param>
	/// <param name="lvLow20"></param>
	public void UpdateKitNum( int lvLow5, int lvLow10, int lvLow15, int lvLow20 ) { UpdateKitNum( new int[] { lvLow5, lvLow10, lvLow15, lvLow20 } ); }
	/// <summary>
	/// つかキット在庫の更新
	/// </summary>
	/// <param name="kitNums">std:{ lvLow5, lvLow10, lvLow15, lvLow20 }</param>
	public void UpdateKitNum( params int[] kitNums )
	{
		SetKitNum( GetSafeAryValue( ref kitNums, 0 ), ref _KitNum_Low5 );
		SetKitNum( GetSafeAryValue( ref kitNums, 1 ), ref _KitNum_Low10 );
		SetKitNum( GetSafeAryValue( ref kitNums, 2 ), ref _KitNum_Low15 );
		SetKitNum( GetSafeAryValue( ref kitNums, 3 ), ref _KitNum_Low20 );
	}

	/// <summary>
	/// 要素数が足りなかったときに0を返す
	/// </summary>
	/// <param name="ary"></param>
	/// <param name="index"></param>
	/// <returns>std:0</returns>
	private int GetSafeAryValue( ref int[] ary, int index )
	{
		return index < ary.Length ? ary[ index ] : 0;
	}

	/// <summary>
	/// 選択済みアイテムのアイコンを更新する
	/// </summary>
	/// <param name="selectedEquips">有効アイテム</param>
	/// <param name="focusEquip">フォーカスアイテム</param>
	public void UpdateSelectedIcon( List<EquipInfo> selectedEquips, EquipInfo focusEquip = null )
	{
		_ListView.UpdateSelectedIcon( selectedEquips, focusEquip, false );
	}

	private void SetKitNum( int num, ref UILabel label )
	{
		// Two-digit padding: 3 shows as "03", 120 as "120".
		label.text = num.ToString( "00" );
	}

	void OnDestroy()
	{

	}
	/// <summary>
	/// The view is disabled at Start; only its public methods are used.
	/// </summary>
	void Start() { this.enabled = false; }
	void Update() { }
}
