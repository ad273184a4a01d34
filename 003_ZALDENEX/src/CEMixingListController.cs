/*
 * Builds the selected-materials window from a prefab and passes selection, cost and cursor-link
 * updates on to its list view and cost view, so callers drive both panels through one object. Open
 * is the only way to create it, because Init is private; Init sets up the base slot, the player's
 * current GP and the first cost. Dispose destroys the whole window.
 */
using UnityEngine;

public class CEMixingListController : MonoBehaviour
{
	[SerializeField]
	private CEMixingListView _ListView;
	[SerializeField]
	private CEMixingCostView _CostView;

	public static CEMixingListController Open( EquipInfo baseEquip, CEMixingSelectModel model, System.Action didStart )
	{
		GameObject obj = (GameObject)GameObject.Instantiate( MCSceneAssets.Load("Accessory/UIEquipItemSelectedList_Merge") );
		CEMixingListController wnd = obj.GetComponent<CEMixingListController>();
		wnd.Init( baseEquip, model, didStart );

		return wnd;
	}

	private void Init( EquipInfo baseEquip, CEMixingSelectModel model, System.Action didStart )
	{
		_ListView.Init( ref baseEquip );
		_CostView.Init( GameMng.Inst.PlayerInfo.Value.GP, didStart );
		// The button starts disabled whatever the model reports, because nothing is selected yet.
		_CostView.UpdateCost( model.GetCost(), false );
	}

	public void OnAddItem( EquipInfo[] equips, EquipInfo.MixingCost cost, bool isMixing, System.Action didUpdate = null )
	{
		_ListView.UpdateSelected( equips, didUpdate );
		_CostView.UpdateCost( cost, isMixing );
	}

	public void OnRemoveItem( EquipInfo[] equips, EquipInfo.MixingCost cost, bool isMixing, System.Action didUpdate = null )
	{
		_ListView.UpdateSelected( equips, didUpdate );
		_CostView.UpdateCost( cost, isMixing );
	}

	public void AllRemoveSelect( EquipInfo baseEquip, EquipInfo.MixingCost cost, bool isMixing )
	{
		// After a mix this resets the base slot and empties every material slot, and it reads GP
		// again because the mix has spent money.
		_ListView.UpdateBase( baseEquip.Clone() );
		_ListView.UpdateSelected( new EquipInfo[0], null );
		_CostView.UpdateMoney( GameMng.Inst.PlayerInfo.Value.GP );
		_CostView.UpdateCost( cost, isMixing );
	}

	public void UpdateLink( System.Action<PSP2CursorBase, bool> UpdateLink_Right )
	{
		_ListView.UpdateLink( UpdateLink_Right );
	}

	public void Dispose()
	{
		Object.Destroy( this.gameObject );
	}

	
	void Start()
	{
	
	}

	
	void Update()
	{
	
	}
}
