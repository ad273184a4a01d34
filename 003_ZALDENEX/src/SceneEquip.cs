/*
 * Runs the equipment scene. Start picks one of three modes from game-manager flags and gives the
 * menu controller its mixing, equip and scrap entry points. Every transition first sends
 * ReqFavorite and stops silently if it fails. Leaving the scene also sends ReqReading. Mixing and
 * removal sub-screens replace the menu and register their own handlers on the shared return
 * button. BackMixing and BackRemove restore the menu, the return handler and the info bar text.
 */
using UnityEngine;

using ZALDENEX;
using ZALDENEX.Net;

public class SceneEquip : SceneBase
{
	[SerializeField]
	private SceneEquipCommonView    _CommonView;

	[SerializeField]
	private CEquipMenuController    _MenuCtrl;
	
	[SerializeField]
	private CardScrap    _ScrapCtrl;

	[SerializeField]
	private GameObject _objBG;
	
	private void ReturnPreScene()
	{
		// IsCursorReturned returns false, so execution always continues to the requests.
		if( IsCursorReturned() == true ){
			return;
		}
		
		GameMng.Inst.PlayerInfo.Equip.ReqFavorite( ( bool success ) =>
		{
			if( success == false )
			{
				return;
			}
			
			GameMng.Inst.PlayerInfo.Equip.ReqReading( ( bool success2 ) =>
			{
				if( success2 == false )
				{
					return;
				}
				
				// Reached only after both requests succeed.
				AppMng.Inst.SetNextScene( Define.EScene.eZombieSelect, 0.3f, 0.1f, 0.3f );
			} );
		} );
	}

	private void StartMixing()
	{
		// Mixing requires a selected item below its maximum level, the same test OnSelect uses to
		// enable the button.
		if(CEquipMenuController.Inst.SelectedInfo == null)
		{
			return;
		}

		if(CEquipMenuController.Inst.SelectedInfo.IsLevelMax == true )
		{
			return;
		}

		GameMng.Inst.PlayerInfo.Equip.ReqFavorite( ( bool success ) => {
			if( success == false ){
				return;
			}
			
			// The menu is swapped in the callback given to Fade.OutIn, with 0.3 s for both fade
			// times.
			GraphicsMng.Inst.Fade.OutIn( () => 
			{
				CEquipMenuController.Inst.SetMenuInactive();
				// BackMixing is passed to the mixing screen as its return callback.
				CEMixingSelectController.Open(CEquipMenuController.Inst.SelectedInfo, BackMixing, _objBG);
				
				SetInfomation("RECENT_FIX_MESSAGE_044");
			}, 0.3f, 0.3f );
		} );
	}

	/*
		装備品分解。
	*/
	private void StartRemove()
	{
		float fadeoutTime = 0.3f;
		
		GameMng.Inst.PlayerInfo.Equip.ReqFavorite( ( bool success ) => {
			if( success == false ){
				return;
			}

			//装備一覧からの遷移ならいきなりスクラップへ。
			//対象[０００_００２_０２２]
			if(GameMng.Inst.isEquipScrapScene == true)
			{
				// When the scene was entered for scrapping, the removal screen opens without the
				// fade used below.
				CEquipMenuController.Inst.SetMenuInactive();
				CERemoveSelectController.Open();
				
				// The return button now asks the removal screen to dispose itself, passing
				// BackRemove.
				SceneEquipCommonView.EntryReturnCallback(() =>
				{
					CERemoveSelectController.TryDispose(BackRemove);
				} );

				SetInfomation("RECENT_FIX_MESSAGE_045");
				
				return;
			}
			
			GraphicsMng.Inst.Fade.OutIn( () => 
			{
				CEquipMenuController.Inst.SetMenuInactive();
				CERemoveSelectController.Open();
				
				SceneEquipCommonView.EntryReturnCallback(() =>
				{
					CERemoveSelectController.TryDispose(BackRemove);
				});

				SetInfomation("RECENT_FIX_MESSAGE_045");
				
			}, fadeoutTime, fadeoutTime );

			
		} );
	}
	
	private void StartEquip()
	{
		GameMng.Inst.PlayerInfo.Equip.ReqFavorite( ( bool success ) =>
		{
			if( success == false )
			{
				return;
			}

			GameMng.Inst.PlayerInfo.Equip.ReqReading( ( bool success2 ) =>
			{
				if(success2 == false)
				{
					return;
				}
				
				//[０００_００２_０２５]
				GameMng.Inst.ColosseumMng.RequestGetList((bool Success3) =>
				{
					// Deck edit is opened only after the favorite, reading and colosseum list
					// requests all succeed.
					if(Success3 == true)
					{
						AppMng.Inst.SetNextScene( Define.EScene.eDeckEdit, 0.3f, 0.1f, 0.3f );
					}
				});
			});
		});
	}

	private bool IsCursorReturned()
	{
		return false;
	}

	private void SetInfomation(string mainKey)
	{
		UIInfobar.SharedInstance.SetInformation(mainKey, true);
	}

	private void BackMixing()
	{
	    CEquipMenuController.Inst.SetMenuActive();
		SceneEquipCommonView.EntryReturnCallback(ReturnPreScene);

		SetInfomation("RECENT_FIX_MESSAGE_043");
	}

	private void BackRemove(bool success)
	{
	    // The success flag is not used; the menu is restored in every case.
	    CEquipMenuController.Inst.SetMenuActive();
	    SceneEquipCommonView.EntryReturnCallback(ReturnPreScene);

		SetInfomation("RECENT_FIX_MESSAGE_043");
	}

	void Start()
	{
		_CommonView.Init( INFO_BAR );
		SceneEquipCommonView.EntryReturnCallback(ReturnPreScene);

		UIInfobar.SetBtnValid(true);

		// isEquipScrapScene takes priority over isScrapScene. Only the last mode hides the menu
		// and shows the card scrap controller instead.
		if (GameMng.Inst.isEquipScrapScene == true)
		{
			//装備スクラップ画面に遷移
			_ScrapCtrl.gameObject.SetActive(false);

			_MenuCtrl.Init(StartMixing, StartEquip, StartRemove);
			StartRemove();
			// The flag is reset after the call, so the next entry to the scene starts in a normal
			// mode.
			GameMng.Inst.isEquipScrapScene = false;
		}
		else if (GameMng.Inst.isScrapScene == false)
		{
			_ScrapCtrl.gameObject.SetActive(false);
			
			_MenuCtrl.Init(StartMixing, StartEquip, StartRemove);

			//情報バー設定[074_043]
			SetInfomation("RECENT_FIX_MESSAGE_043");
		}
		else
		{
			_MenuCtrl.gameObject.SetActive(false);
			
			_ScrapCtrl.Init();

			//[000_002_041]
			SetInfomation("RECENT_FIX_MESSAGE_041");
		}

	}
	
	void Update()
	{
	}
}
