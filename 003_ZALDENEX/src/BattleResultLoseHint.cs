/*
 * Shows a hint after a battle is lost, then reports completion through a callback. Open creates
 * the lose-hint prefab, adds this component and calls Init. Init reads the last battle floor. If
 * there is none, or it is not a battle floor, the callback runs at once. Otherwise Init picks a
 * localization key by floor type, fills the label with it and hands the callback to the
 * TweenAlpha. When that tween finishes it calls onEffEnd, which runs the callback and clears it.
 */
using System;
using UnityEngine;

public class BattleResultLoseHint : MonoBehaviour 
{
	/// <summary>
	/// Completion callback; it runs directly on an early return in Init, or later from onEffEnd.
	/// </summary>
	private System.Action DidEnd;
	private UIPanel m_Panel;
	
	public static BattleResultLoseHint Open(System.Action didEnd)
	{
		GameObject newObj = MonoBehaviour.Instantiate(MCSceneAssets.Load("CardBattle/UILoseHint")) as GameObject;
		
		BattleResultLoseHint sc = newObj.AddComponent<BattleResultLoseHint>();
		sc.Init(didEnd);
		
		return sc;
	}
	
	private void Init(System.Action didEnd)
	{
		DidEnd = didEnd;
		
		// 初期化
		if(GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor == null)
		{
			if(DidEnd != null)
			{
				DidEnd();
			}
			
			return;
		}
		
		if(IsBattleFloor(GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor) == false)
		{
			if(DidEnd != null)
			{
				DidEnd();
			}
			
			return;
		}
		
		UILocalize mes = transform.GetComponentInChildren<UILocalize>();
		mes.enabled = false;
		
		TweenAlpha eff = transform.GetComponentInChildren<TweenAlpha>();
		eff.eventReceiver = gameObject;
		// The tween finds the method by its string name, so renaming onEffEnd silently stops the
		// callback.
		eff.callWhenFinished = "onEffEnd";
		
		m_Panel = transform.GetComponentInChildren<UIPanel>();
		
		// Turning the panel object off and on again re-runs OnEnable across the panel's subtree.
		m_Panel.gameObject.SetActive(false);
		m_Panel.gameObject.SetActive(true);
		
		// The bool result is ignored here; only the key written into mes matters.
		SetRoomBattleLose(ref mes, GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor);
		
		mes.Localize();
		UILabel label = mes.GetComponent<UILabel>();
		// Any {0} in the localized text becomes 5, e.g. "{0}" gives "5".
		label.text = string.Format(label.text, 5);
	}
	
	/// <summary>
	/// eRoom and eLastRoom get key 02 when the room is weak and 03 otherwise, and return true;
	/// every other floor type gets 01 and returns false.
	/// </summary>
	private bool SetRoomBattleLose(ref UILocalize loc, MissionFloorArea floor)
	{
		if(floor.Type == MissionFloorArea.EType.eRoom
			|| floor.Type == MissionFloorArea.EType.eLastRoom)
		{
			if(floor.IsWeakRoom == true)
			{
				loc.key = "MISSION_BATTLE_LOSE_02";
			}
			else
			{
				loc.key = "MISSION_BATTLE_LOSE_03";
			}
			
			return true;
		}
		
		loc.key = "MISSION_BATTLE_LOSE_01";
		
		return false;
	}
	
	/// <summary>
	/// eEnemy is always a battle. eRoom counts as a battle for a clear-event room whose event type
	/// is not eEvent, or for a find or event-battle room. eLastRoom counts unless it is an event.
	/// eNormalEvent counts only for a sensor. Other types give false.
	/// </summary>
	private bool IsBattleFloor(MissionFloorArea floor)
	{
		bool res = false;
		
		switch(floor.Type)
		{
			case MissionFloorArea.EType.eEnemy:
				res = true;
				break;
			
			case MissionFloorArea.EType.eRoom:
				if(floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent)
				{
					if(floor.Room_ClearEvent_Type != MissionFloorArea.ERoomClearEventType.eEvent)
					{
						res = true;
					}
				}
				else
				if(floor.Room_Type == MissionFloorArea.ERoomType.eFind 
					|| floor.Room_Type == MissionFloorArea.ERoomType.eEventBattle)
				{
					res = true;
				}
				break;
			
			case MissionFloorArea.EType.eLastRoom:
				if(floor.LastRoom_Type != MissionFloorArea.ELastRoomType.eEvent)
				{
					res = true;
				}
				break;
			
			case MissionFloorArea.EType.eNormalEvent:
				if(floor.NormalEvent_Type == MissionFloorArea.ENormalEventType.eSensor)
				{
					res = true;
				}
				break;
		}
		
		return res;
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	//-----------------------------------------------------
	// エフェクト終了で呼ばれる

	private void onEffEnd()
	{
		if(DidEnd != null)
		{
			DidEnd();
		}
		
		// Cleared after the call so a repeated finish event does not run the callback twice.
		DidEnd = null;
	}
}
