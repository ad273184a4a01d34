/*
 * Runs the mixing menu. It builds the model, the material list view and a separate selected-list
 * window, sends each material tap through the model and back into both views, and submits the mix.
 * A mix goes from the decision button to onStartMixing, the server request, an optional tutorial
 * dialog and a screen fade. A coroutine then hides the menu while the effect plays and rebuilds
 * every view from the new base once the effect object is destroyed. The back key fades the screen,
 * calls the close callback and destroys both windows.
 */
using System.Collections;
using UnityEngine;

// 強化/合成/進化/売却候補リスト表示Controller
public class CEMixingSelectController : MonoBehaviour
{
	/// <summary>
	/// Event id passed to the first-help tutorial, which is shown on the first material tap.
	/// </summary>
	private const int TutorialEvent1 = 41218; // チュートリアルイベント

	[SerializeField]
	private CEMixingSelectView _View;
	[SerializeField]
	private CEMixingSelectModel _Model;

	private CEMixingListController _ListCtrl;
	private System.Action m_DidClose;
	/// <summary>
	/// Cached first-help flag. It is set true once the event opens, so later taps skip the event
	/// without reading saved data again.
	/// </summary>
	bool isEnd1stHelp;

	GameObject[] m_HideObjects = new GameObject[0];

	/// <summary>
	/// 合成メニュー
	/// </summary>
	/// <param name="baseInfo">ベースとなる装備アイテム</param>
	/// <param name="didClose"></param>
	/// <param name="hideInEffect">合成演出中に非表示にするオブジェクト</param>
	public static void Open( EquipInfo baseInfo, System.Action didClose, params GameObject[] hideInEffect )
	{
		GameObject obj = (GameObject)GameObject.Instantiate( MCSceneAssets.Load("Accessory/UIEquipItemList_Merge") );
		CEMixingSelectController wnd = obj.GetComponent<CEMixingSelectController>();
		wnd.Init( baseInfo.Clone(), didClose, hideInEffect );
		// Registers the back-key handler with the shared equipment scene, which is what closes
		// this menu.
		SceneEquipCommonView.EntryReturnCallback( wnd.onReturnKey );
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="baseInfo">ベースとなる装備アイテム</param>
	/// <param name="didClose"></param>
	/// <param name="hideInEffect">合成演出中に非表示にするオブジェクト</param>
	private void Init( EquipInfo baseInfo, System.Action didClose, GameObject[] hideInEffect )
	{
		_Model.Init( baseInfo );
		_View.Init( 
			 _Model.GetMixingMaterialArray()
			,OnSelectItem
			,OnUpdateLink_Right
			);

		_View.UpdateKitNum( GameMng.Inst.PlayerInfo.Value.Item.GetGearKitCount() );

		_ListCtrl = CEMixingListController.Open( _Model.BaseInfo, _Model, onStartMixing );

		m_DidClose    = didClose;
		m_HideObjects = hideInEffect;
		isEnd1stHelp = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.EquipGearMixing_First);
		this.enabled = false;
	}

	// 右クリックリンク
	private void OnUpdateLink_Right( System.Action<PSP2CursorBase, bool> UpdateLink_Right )
	{
		_ListCtrl.UpdateLink( UpdateLink_Right );
	}

	// 編成画面の表示物全てを非表示にする（止む無し一時対応）
	private void SetActiveOthers( bool enable )
	{
		for( int i = 0; i < m_HideObjects.Length; i++ ) {
			m_HideObjects[ i ].SetActive( enable );
		}
	}

	/// <summary>
	/// 合成を開始する
	/// </summary>
	private void onStartMixing()
	{
		if( !_Model.IsMixing() ) {
			return;
		}

		// 装着中のアイテムを使用している場合
		var isUseEquiped = _Model.SelectedEquips.FindIndex( (item) => item.IsEquippedCard ) != -1;

		// The old base and a copy of the material list are taken before the request, so the effect
		// can show the state from before the server updated the equipment.
		EquipInfo oldEquip = _Model.BaseInfo.Clone();
		// 素材はmodelをコピーして表示する
		EquipInfo[] selectedEquips = _Model.SelectedEquips.ToArray();
		// リクエスト情報生成
		var reqInfo = _Model.GetRequestInfo();
		reqInfo.Dump();
		// Nothing happens on failure. On success the updated base is looked up again by its index
		// once the optional tutorial has ended.
		GameMng.Inst.PlayerInfo.Equip.ReqEquipLevelUp( _Model.GetRequestInfo(), (success) => {
			if( !success ) {
				return;
			}

			Tutorial( isUseEquiped, () => {
				EquipInfo newEquip = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex( oldEquip.EquipIndex );
				GraphicsMng.Inst.Fade.Out( 0.3f );
				// The effect coroutine starts only after the fade-out ends.
				GraphicsMng.Inst.Fade.DidEnd = () => {
					StartCoroutine( SetMixingEffect( oldEquip, newEquip.Clone(), selectedEquips ) );
				};
			} );
		} );
	}
	/// <summary>
	/// Shows the second-help dialog only when an equipped item is used as a material and its flag
	/// is not yet set. The flag is saved before the dialog opens. In every other case didEnd runs
	/// at once.
	/// </summary>
	private void Tutorial( bool isUsedEquipped, System.Action didEnd )
	{
		if( !isUsedEquipped ) {
			if( didEnd != null ) {
				didEnd();
			}
			return;
		}

		var isEnd = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag( ZALDENEX.ETutorial.EquipGearMixing_Second );
		if( isEnd ) {
			if( didEnd != null ) {
				didEnd();
			}
			return;
		}

		ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag( ZALDENEX.ETutorial.EquipGearMixing_Second );
		ZALDENEXApp.SharedInstance.LocalData.WriteToTutorialData();

		var wnd = Dialog_SystemOk.Open( "SYSTEMPOP_GEAR_MIXING_00", true, true, true );
		wnd.DidOk += () => {
			wnd.Dispose();
			if( didEnd != null ) {
				didEnd();
			}
		};
	}
	/// <summary>
	/// The first-help event runs at most once. Both the saved flag and the cached field are set,
	/// and didEnd is handed to the event, or runs immediately if the event was already seen.
	/// </summary>
	private void Tutorial( int eventId, System.Action didEnd )
	{
		if( isEnd1stHelp ) {
			if( didEnd != null ) {
				didEnd();
			}
			return;
		}

		ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag( ZALDENEX.ETutorial.EquipGearMixing_First );
		ZALDENEXApp.SharedInstance.LocalData.WriteToTutorialData();

		EventAccessor.Open( eventId, didEnd );

		isEnd1stHelp = true;
	}

	/// <summary>
	/// Hides the menu, the infobar and the extra objects, then waits frame by frame until the
	/// effect's destroy callback sets _endFlag and restores them.
	/// </summary>
	private IEnumerator SetMixingEffect( EquipInfo oldEquipBase, EquipInfo newEquipBase, EquipInfo[] selectedEquips )
	{
		this._View.gameObject.SetActive( false );
		this._ListCtrl.gameObject.SetActive( false );
		// Infobarは、チュートリアル演出でフェードを重ねるために非表示にする
		UIInfobar.SharedInstance.gameObject.SetActive( false );
		// 編成画面を非表示にする（止む無し一時対応）
		SetActiveOthers( false );

		bool _endFlag = false;
		UIEquipItemEffect _ui;
		_ui = UIEquipItemEffect.Play();
		_ui.m_OldEquipBase = oldEquipBase;
		_ui.m_NewEquipBase = newEquipBase;
		_ui.m_SelectedEquips = selectedEquips;

		_ui.m_OnDestroy += () =>
		{
			UIInfobar.SharedInstance.gameObject.SetActive( true );
			UpdateMixingView( newEquipBase );	// View更新
			// 編成画面の表示物を再表示する（止む無し一時対応）
			SetActiveOthers( true );
			_endFlag = true;
		};
		
		while( !_endFlag )
		{
			yield return 0;
		}
	}

	// 合成結果の更新
	private void UpdateMixingView( EquipInfo newEquipBase )
	{
		this._View.gameObject.SetActive( true );
		this._ListCtrl.gameObject.SetActive( true );

		// Rebuilding the model from the new base also clears the selection, so every update below
		// shows an empty selection and a fresh cost.
		_Model.UpdateBaseEquip( newEquipBase );

		_View.UpdateKitNum( GameMng.Inst.PlayerInfo.Value.Item.GetGearKitCount() );
		_View.UpdatePanel( _Model.GetMixingMaterialList() );
		_View.UpdateSelectedIcon( _Model.SelectedEquips );
		_ListCtrl.AllRemoveSelect( _Model.BaseInfo, _Model.GetCost(), _Model.IsMixing() );
	}

	/// <summary>
	/// 素材アイテムが選択された
	/// </summary>
	/// <param name="equipIndex">素材アイテムのインデックス</param>
	/// <param name="isDecision">アイテムの予約状態（1回目押下：Add, 2回目押下：Remove）</param>
	private void OnSelectItem( int equipIndex, bool isDecision )
	{
		// Every tap passes through the first-help gate; on the first tap the tap is handled only
		// in the callback given to the event.
		Tutorial( TutorialEvent1, () => {
			EquipInfo info = _Model.FindEquip( equipIndex );
			// Indices that are not in the current candidate list are ignored.
			if( info == null ) {
				return;
			}

			if( _Model.IsSelected( info ) ) {
				RemoveInfo( info, isDecision );
			}
			else {
				AddInfo( info, isDecision );
			}
		} );
	}

	/// <summary>
	/// When isRemove is false the selection stays unchanged, and only the item icons are refreshed.
	/// </summary>
	private void RemoveInfo( EquipInfo item, bool isRemove )
	{
		// Modelの更新
		_Model.RemoveItem( item, isRemove );
		// utilの表示を更新する
		if( isRemove )
		{
			// After the selected list finishes its layout, the material list rebuilds its
			// right-side cursor links.
			_ListCtrl.OnRemoveItem( _Model.SelectedEquips.ToArray(), _Model.GetCost(), _Model.IsMixing(), () => {
				_View.UpdateLink_Right();
			} );
		}
		// アイテムリストの「Use」を更新する
		_View.UpdateSelectedIcon( _Model.SelectedEquips, item );
	}

	/// <summary>
	/// When isAdd is false the item is still marked read in the model, but it is not selected.
	/// </summary>
	private void AddInfo( EquipInfo item, bool isAdd )
	{
		// Modelの更新
		_Model.AddItem( item, isAdd );
		// utilの表示を更新する
		if( isAdd )
		{
			_ListCtrl.OnAddItem( _Model.SelectedEquips.ToArray(), _Model.GetCost(), _Model.IsMixing(), () => {
				_View.UpdateLink_Right();
			} );
		}
		// アイテムリストの「Use」を更新する
		_View.UpdateSelectedIcon( _Model.SelectedEquips, item );
	}


	private void Dispose()
	{
		// The close callback is cleared after its call, so a second Dispose cannot fire it again.
		if( m_DidClose != null )
			m_DidClose();
		m_DidClose = null;

		_ListCtrl.Dispose();

		GameObject.Destroy( this.gameObject );
	}

	private void onReturnKey()
	{
		GraphicsMng.Inst.Fade.OutIn( () => {
			Dispose();
		}, 0.3f, 0.3f );
	}

	void Start() { }
	void Update() { }
}
