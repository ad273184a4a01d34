/*
 * Fills an NGUI popup list with one of several preset option sets and reports which entry is
 * selected. The parameterless Init builds the set chosen by _Mode. The overloads switch _Mode and
 * either build a numbered localized series or copy the given strings. RemakeLevel and
 * InitLabelLists rebuild the list later. text and Idx match the popup's current selection against
 * the items, so they reflect whatever the last build put there, and every Init leaves the
 * component disabled, as Start does.
 */
using UnityEngine;

/// <summary>
/// 定型文などのポップアップリストを設定するための物
/// </summary>
public class FixedMessageApply : MonoBehaviour
{	
	public UIPopupList _PopupList;
	
	public EInitMode _Mode;

	public string text { 
		get{
			// Returns null when the selection matches no item.
			var listText = _PopupList.items.Find( (txt) => { return _PopupList.selection.CompareTo( txt ) == 0; } );
			return listText; 
		}
	}
	public int Idx { 
		get{
			// Returns -1 when nothing matches; otherwise it returns the position in the order the
			// items were added, e.g. 8 for the trailing ACCESS_TRADE_TEXT_000 entry in personality
			// mode.
			var listText = _PopupList.items.FindIndex( (txt) => { return _PopupList.selection.CompareTo( txt ) == 0; } );
			return listText; 
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		switch (_Mode) {
			case EInitMode.eRequestCardParsonal:{
				InitLabelsCardParsonality(_PopupList);
				break;
			}
			// The level builder sets no selection, so it is set here to the list's first entry.
			case EInitMode.eRequestCardLevel:{
				InitLabelsCardLevel(_PopupList, false);
				_PopupList.selection = Localization.Localize( "ACCESS_TRADE_TEXT_000" );
				break;
			}
			// Every other mode, eFriend and eMessage included, gets the seven message texts.
			default:{
				InitLabelsRequestF(_PopupList);
				break;
			}
		}
		
		enabled = false;
	}

	public void Init(string label1, string label2, int start = 0)
	{
		_Mode = EInitMode.eCommonSerialNumber;
		InitLabelsSerialNumberLocalize( _PopupList, label1, label2, start );
		enabled = false;
	}

	public void Init(string[] labels)
	{
		_Mode = EInitMode.eCommonStringsDirect;
		InitLabelsStringsDirectSet( _PopupList, labels );
		enabled = false;
	}

	public void RemakeLevel(bool isRedeath)
	{
		// Rebuilds the level entries without changing the selection.
		InitLabelsCardLevel(_PopupList, isRedeath);
	}

	private void InitLabelsRequestF(UIPopupList list)
	{
		if( list == null ){
			return;
		}
		
		list.items.Clear();
		//本文
		list.items.Add( Localization.Localize( "ACCESS_MESSAGE_TXT_00" ) );
		list.items.Add( Localization.Localize( "ACCESS_MESSAGE_TXT_01" ) );
		list.items.Add( Localization.Localize( "ACCESS_MESSAGE_TXT_02" ) );
		list.items.Add( Localization.Localize( "ACCESS_MESSAGE_TXT_03" ) );
		list.items.Add( Localization.Localize( "ACCESS_MESSAGE_TXT_04" ) );
		list.items.Add( Localization.Localize( "ACCESS_MESSAGE_TXT_05" ) );
		list.items.Add( Localization.Localize( "ACCESS_MESSAGE_TXT_06" ) );
		list.selection = Localization.Localize( "ACCESS_MESSAGE_TXT_00" );
	}
	
	/// <summary>
	/// カードの性格リストのポップアップを行う
	/// </summary>
	private void InitLabelsCardParsonality(UIPopupList list)
	{
		if( list == null ){
			return;
		}
		
		list.items.Clear();
		list.items.Add( LocalizeName.CardPersonal( CardDefine.EPersonality.eCool  ) );
		list.items.Add( LocalizeName.CardPersonal( CardDefine.EPersonality.eChaos ) );
		list.items.Add( LocalizeName.CardPersonal( CardDefine.EPersonality.eSexy  ) );
		list.items.Add( LocalizeName.CardPersonal( CardDefine.EPersonality.ePowerful ) );
		list.items.Add( LocalizeName.CardPersonal( CardDefine.EPersonality.eBrave ) );
		list.items.Add( LocalizeName.CardPersonal( CardDefine.EPersonality.eHaste ) );
		list.items.Add( LocalizeName.CardPersonal( CardDefine.EPersonality.eIntellectual ) );
		
		list.items.Add( LocalizeName.CardPersonal( CardDefine.EPersonality.eAce ) );
		
		// After the eight personality names comes the same ACCESS_TRADE_TEXT_000 entry that heads
		// the level list, and that entry is preselected.
		list.items.Add( Localization.Localize( "ACCESS_TRADE_TEXT_000" ) );
		list.selection = Localization.Localize( "ACCESS_TRADE_TEXT_000" );
	}
	
	private void InitLabelsCardLevel(UIPopupList list, bool isReDeath)
	{
		if( list == null ){
			return;
		}
		
		list.items.Clear();
		//こだわりなし
		list.items.Add( Localization.Localize( "ACCESS_TRADE_TEXT_000" ) );
		list.items.Add( Localization.Localize( "ACCESS_TRADE_TEXT_002", 1  ) );
		list.items.Add( Localization.Localize( "ACCESS_TRADE_TEXT_003" ) );
		// The ReDeath entry exists only when requested, so only then can Idx reach 3.
		if (isReDeath)
			list.items.Add(Localization.Localize("ACCESS_TRADE_TEXT_003_ReDeath"));
	}
	
	/// <summary>
	/// 通常の数値配列ポップアップリストを行う
	/// </summary>
	private void InitLabelsSerialNumberLocalize(UIPopupList list, string labelHeader, string param = null, int start = 0)
	{
		if( list == null ){
			return;
		}
		if( labelHeader == null ){
			return;	
		}
		if( param == null ){
			return;	
		}
		
		// param is a numeric format string. With header 'LV_', param '00' and start 1, the keys
		// are LV_01, LV_02 and so on. The first key is added even if it has no translation. The
		// loop stops at the first key whose lookup comes back equal to the key itself, which is
		// taken as not found.
		int i = start;
		
		list.items.Clear();
		list.items.Add( Localization.Localize( labelHeader + i.ToString(param)) );
		i++;
		for( ; ; )
		{
			var temp = Localization.Localize( labelHeader + i.ToString( param ) );
			if( temp.CompareTo( labelHeader + i.ToString(param) ) == 0 ){
				break;
			}
			list.items.Add( temp );
			i++;
		}
		list.selection = list.items[ 0 ];
	}
	
	/// <summary>
	/// 文字列配列をそのままポップアップリストに設定する
	/// </summary>
	private void InitLabelsStringsDirectSet(UIPopupList list, string[] labels)
	{
		if( list == null ){
			return;
		}
		if( labels == null ){
			return;	
		}
		// Null or empty input leaves the existing items and selection untouched.
		if( labels.Length == 0 ){
			return;	
		}
		
		list.items.Clear();
		for(int i = 0; i< labels.Length; i++ )
		{
			list.items.Add( labels[i] );
		}
		list.selection = labels[ 0 ];
	}

	#region カードコレクション
	public void InitLabelLists(string[] lists)
	{
		// Same rule as InitLabelsStringsDirectSet: nothing changes on null or empty input, and
		// otherwise the first item becomes the selection.
		if( lists == null || lists.Length <= 0 || _PopupList == null) return;

		_PopupList.items.Clear();
		foreach(var item in lists)
			_PopupList.items.Add(item);

		_PopupList.selection = _PopupList.items[0];
	}
	#endregion
	
	void Start()
	{
		enabled = false;
	}
	
	
	//==========================================================
	public enum EInitMode
	{
		eFriend = 0,            // 友達一覧用
		eMessage,               // メッセージ一覧用
		eRequestCardParsonal,   // 性格
		eRequestCardLevel,      // カードレベル
		eCommonSerialNumber,    // 数値(ローカライズあり)
		eCommonStringsDirect,   // 文字列(ローカライズなし)
	}
}
