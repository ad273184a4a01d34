/*
 * Scene for choosing among merge, sell, deck, collection, gear and scrap modes. Start links the UI
 * manager and the Android back key. When arriving from home or mission, it first opens an event
 * popup. It then waits for every AtlasLoader, clears an icon cache, plays the UI tweens and fades
 * in. PressStageBtn maps a button index to a handler. Most handlers lock the buttons, write shared
 * state into GameMng, and request the next scene; they unlock the buttons again when a server
 * request fails.
 */
using UnityEngine;
using System.Collections;

public class SceneZombieSelect : SceneBase
{
	ZombieSelectUIMng	m_UIMng	;
	[SerializeField]	AtlasLoader[]		_AtlasLoader ;
	[SerializeField]	GameObject		UI_ZombieSelect		;

	public void  PressStageBtn(int idx)
	{
		// The index is cast straight to ZombieMergeDefine.EMode, so button indices must match the
		// enum values; an index with no case does nothing.
		switch( (ZombieMergeDefine.EMode)idx )
		{
			case ZombieMergeDefine.EMode.eMerge	:
				BtnZombieMergeEmpower();
				break;
			case ZombieMergeDefine.EMode.eDeck	:
				BtnDeckSelect();
			break;
			case ZombieMergeDefine.EMode.eSell	:
				BtnZombieSell();
				break;
			case ZombieMergeDefine.EMode.eZukan	:
				BtnZombieCollection();
				break;
			case ZombieMergeDefine.EMode.eGear	:
				onDeadmansGear();
				break;
			case ZombieMergeDefine.EMode.eScrap	:
				onDeadmansScrap();
				break;
			default	:
				break;
		}
	}


	IEnumerator Start ()
	{
		m_UIMng	= UI_ZombieSelect.GetComponent<ZombieSelectUIMng>();
		m_UIMng.Init(this);

		// Android Cancel
		AndroidHardButton ab	= gameObject.AddComponent<AndroidHardButton>();
		// The hardware back key takes the same path as the on-screen back button: PressReturnBtn,
		// then BtnReturn.
		ab.DidBack += () => { PressReturnBtn(); };
		ab.Back_LinkObject	= GameObject.Find("Button_Back");

		// A scene arriving from eHuntSelect skips this block; it initializes the cursor after one
		// frame below and also calls BtnExtension.
		if( AppMng.Inst.PreScene != Define.EScene.eHuntSelect )
		{
			if (AppMng.Inst.PreScene == Define.EScene.eHome || AppMng.Inst.PreScene == Define.EScene.eMission)
			{
				UIEvent	e = UIEvent.Open(new EventSimpleInfo("ICON_NAME_0f000002", "CARD_EVENT_00", string.Empty, false, 1, EventStageDefine.EPos.eLeft), true);
				// Cursor setup waits until the event popup is closed.
				e.DidClose += () => { InitPSP2Cursor(); };
			}
			else
			{
				InitPSP2Cursor();
			}
		}

		yield return null;

		if( AppMng.Inst.PreScene == Define.EScene.eHuntSelect )
		{
			InitPSP2Cursor();
			m_UIMng.BtnExtension();
		}


		// アトラス読み込み待ち
		bool isSuccess	= false;
		// Polls once per frame until every loader reports isSuccess; with an empty array the loop
		// ends at once. If a loader never succeeds, the loop keeps yielding.
		do
		{
			isSuccess	= true;
			for(int i = 0 ; i < _AtlasLoader.Length ; i++ )
			{
				isSuccess	&= _AtlasLoader[i].isSuccess;
			}
			if( !isSuccess )
			{
				yield return null;
			}
		}
		while( !isSuccess );

		// Runs only after all atlases are ready, and before the tween and the fade-in.
		ZALDENEXApp.SharedInstance.ItemIconAssets.UIAssets.ClearMemCache();

		m_UIMng.PlayTweenAnimation();

		GraphicsMng.Inst.Fade.In(0.3f);
	}

	private void InitPSP2Cursor ()
	{
	}

	void BtnReturn()
	{
		AppMng.Inst.SetNextSceneEx(Define.EScene.eHome,(obj)=>{
			// this != null uses Unity's destroyed-object check, so the flag is set only while this
			// scene object still exists.
			if ( obj && this != null) {
				AtlasLoader	a = this.GetComponent<AtlasLoader>();
				if ( a != null) {
					a._isClearOnDestroy = true;
				}
			}
		}, 0.3f, 0.1f, 0.3f);
	}


	void BtnZombieMergeEmpower()
	{
		// 戻るボタンを押せなくする
		if( !TutorialMng.Inst.IsExec() )
		{
			m_UIMng.DisableReturn();
		}
		m_UIMng.DisableBtn();

		// Merge and sell both go to eZombieMergeEmpower; the mode written into ZombieMergeInfo is
		// what tells them apart (see BtnZombieSell).
		GameMng.Inst.ZombieMergeInfo.Init(ZombieMergeDefine.EMode.eMerge, ZombieMergeDefine.ESubMode.eReturn);
		AppMng.Inst.SetNextScene(Define.EScene.eZombieMergeEmpower, 0.3f, 0.1f, 0.3f);
	}

	void BtnDeckSelect()
	{
		// 戻るボタンを押せなくする
		if( !TutorialMng.Inst.IsExec() )
		{
			m_UIMng.DisableReturn();
		}
		m_UIMng.DisableBtn();

		// Deck edit needs both the colosseum list and the equipment list; buttons come back if
		// either request fails.
		GameMng.Inst.ColosseumMng.RequestGetList(delegate(bool success) {
			if( success ) 
			{
				GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList(delegate(bool success2) {
					if (success2)
					{
						AppMng.Inst.SetNextScene(Define.EScene.eDeckEdit, 0.3f, 0.1f, 0.3f);
					}
					else
					{
						if( !TutorialMng.Inst.IsExec() )
						{
							m_UIMng.EnableReturn();
						}
						m_UIMng.EnableBtn();
					}
				});
			}
			else
			{
				if( !TutorialMng.Inst.IsExec() )
				{
					m_UIMng.EnableReturn();
				}
				m_UIMng.EnableBtn();
			}
		});
	}

	void BtnZombieSell(){
		// 戻るボタンを押せなくする
		if( !TutorialMng.Inst.IsExec() )
		{
			m_UIMng.DisableReturn();
		}
		m_UIMng.DisableBtn();
	
		GameMng.Inst.ZombieMergeInfo.Init(ZombieMergeDefine.EMode.eSell, ZombieMergeDefine.ESubMode.eReturn);
		AppMng.Inst.SetNextScene(Define.EScene.eZombieMergeEmpower, 0.3f, 0.1f, 0.3f);
	}

	void onDeadmansGear(){
		// Gear and scrap both load the equipment list and then open eEquip; only isScrapScene
		// differs. These handlers lock no buttons, so a failed request leaves nothing to restore.
		GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList(delegate(bool success) {
			if (!success) {
				return;
			}
			GameMng.Inst.isScrapScene = false;
			AppMng.Inst.SetNextScene(Define.EScene.eEquip, 0.3f, 0.1f, 0.3f);
		});
	}

	void onDeadmansScrap(){
		GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList(delegate(bool success) {
			if (!success) {
				return;
			}
			GameMng.Inst.isScrapScene = true;
			AppMng.Inst.SetNextScene(Define.EScene.eEquip, 0.3f, 0.1f, 0.3f);
		});
	}

	void BtnZombieCollection()
	{
		// 戻るボタンを押せなくする
		if( !TutorialMng.Inst.IsExec() )
		{
			m_UIMng.DisableReturn();
		}
		m_UIMng.DisableBtn();

		// The loading indicator stays locked visible for the whole chain; the failure path and the
		// final success callback both release it.
		View_NowLoading.SharedInstance.IsVisibleLock = true;
		SceneZukan.GoToZukan(delegate(bool success){
			if (!success) {
				if( !TutorialMng.Inst.IsExec() )
				{
					m_UIMng.EnableReturn();
				}
				m_UIMng.EnableBtn();
				View_NowLoading.SharedInstance.IsVisibleLock = false;
				return;
			}
			// Three prefab atlases are saved one after another, each inside the previous callback;
			// the scene change happens only after the last one finishes.
			SaveAtlasLoader(PrefabRoot.UICollectionIndex,()=>{
				SaveAtlasLoader(PrefabRoot.UICollectionIndexName,() => {
					SaveAtlasLoader(PrefabRoot.UIHuntZukanWindow,() =>{
						View_NowLoading.SharedInstance.IsVisibleLock = false;
						AppMng.Inst.SetNextScene(Define.EScene.eCollection, 0.3f, 0.1f, 0.3f);
					});
				});
			});
		});
	}

	void PressReturnBtn()
	{
		BtnReturn();
	}
}
