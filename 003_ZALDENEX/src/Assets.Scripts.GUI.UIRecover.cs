/*
 * Recovery item window. Open creates the UIRecover prefab, and Init loads the item icons, reads
 * the price from coin shop entry 2, and plays an open animation through Dialog_DispAction,
 * enabling the buttons once it finishes. Buy checks coins against the price, then confirms and
 * spends them. Use checks stock and HP before asking the server. Closing raises DidClose, disables
 * the buttons, and plays the close animation, whose end destroys the object and releases the
 * atlas.
 */
using System;

using UnityEngine;
using Object = UnityEngine.Object;

public class UIRecover : MCView, IDisposable
{
	/// <summary>
	/// 終了時処理
	/// </summary>
	public event Action DidClose;
	/// <summary>
	/// Set on the first Dispose, so later close taps and Dispose calls return at once.
	/// </summary>
	private bool m_isClose = false;
	private ItemIconAtlas m_ItemIconAtlas;

	/// <summary>
	/// Stays -1 until Init reads the shop price.
	/// </summary>
	private int MedicinePrice = -1;

	/// <summary>
	/// 画面生成
	/// </summary>
	public static UIRecover Open()
	{
		GameObject obj = MCUIManager.CreateChild( null, Resources.Load("Common/UI/UIRecover") as GameObject);
		UIRecover instance = obj.AddComponent<UIRecover>();
		instance.Init();
		return instance;
	}

	/// <summary>
	/// 削除
	/// </summary>
	public void Dispose()
	{
		if( m_isClose )
		{
			return;
		}
		m_isClose = true;

		foreach( UIButtonMessage button in Buttons.Values )
		{
			button.SetEnable( false );
		}

		Dialog_DispAction DA = gameObject.GetComponent<Dialog_DispAction>();
		DA.Close();

	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		
		InitInternalButton( false );
		// 初期設定

		UISprite uiSpriteBuy = this.transform.FindChild("UIRoot/scale/Button_Buy/Item_Dummy").gameObject.GetComponent<UISprite>();
		UISprite uiSpriteUse = this.transform.FindChild("UIRoot/scale/Button_Use/Item_Dummy").gameObject.GetComponent<UISprite>();
		// Both icons stay hidden until the atlas has loaded, then receive the same sprite.
		uiSpriteBuy.enabled = false;
		uiSpriteUse.enabled = false;

		m_ItemIconAtlas = new ItemIconAtlas();
		m_ItemIconAtlas.Init(() => 
			{
				// 万能薬の数を所持数の更新
				UpdateMedicineNum();
				
				uiSpriteBuy.enabled = true;
				uiSpriteUse.enabled = true;
				
				
				// 絵文字一を設定
				m_ItemIconAtlas.SetSprite(uiSpriteBuy, "0x20000000");
				m_ItemIconAtlas.SetSprite(uiSpriteUse, "0x20000000");

			});

		// Shop entry 2 supplies the price, and buyMedicine consumes with the same id 2.
		ZALDENEX.Net.Tm_coin_shop_list_list tmData = ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList(2);
		MedicinePrice = tmData.coin;


		// Buttons stay disabled until DidOpen, so taps cannot reach a window that is still
		// animating in.
		UIButtonExtension.SetEnable(Buttons["Button_Buy"], false);
		UIButtonExtension.SetEnable(Buttons["Button_close"], false);
		UIButtonExtension.SetEnable(Buttons["Button_Use"], false);

		Dialog_DispAction script = gameObject.AddComponent<Dialog_DispAction>();
		script.Init( transform.FindChild( "UIRoot/scale" ).gameObject );
		script.DidOpen = delegate () {
			UIButtonExtension.SetEnable(Buttons["Button_Buy"], true);
			UIButtonExtension.SetEnable(Buttons["Button_close"], true);
			UIButtonExtension.SetEnable(Buttons["Button_Use"], true);
		};
		// The private Destroy runs only when the close animation ends after Dispose.
		script.DidClose = delegate () {
			Destroy();
		};
		script.Open();

		//メンテナンスチェック
		AppMng.Inst.CheckMaintenanceEmergency( null );
	}

	/// <summary>
	/// 終了
	/// </summary>
	private void Destroy()
	{
		// DidClose is cleared first, so no handler fires during teardown.
		DidClose = null;
		Destroy(this.gameObject);
		m_ItemIconAtlas.Final();
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void DidTapClose()
	{
		// After the first close, further taps are ignored.
		if( m_isClose )
		{
			return;
		}

		if( DidClose != null )
		{
			DidClose();
		}

		Dispose();
	}

	/// <summary>
	/// 万能薬を買う
	/// </summary>
	private void DidTapBuy()
	{

		// Equal coins count as enough; for example, 100 coins can buy at price 100.
		if(GameMng.Inst.PlayerInfo.Value.Coin >= MedicinePrice)
		{
			
			String message = string.Format(Localization.instance.Get("SYSTEMPOP_UI_RECOVER_BUY_00"), MedicinePrice.ToString());		
			Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(message, false, true);
			dialog.DidYes += delegate() {
				
				buyMedicine();
				dialog.Dispose();
			};
			dialog.DidNo += delegate() {
				dialog.Dispose();
			};
		}
		else
		{
			// When coins are short, choosing Yes moves to the payment scene.
			Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_UI_RECOVER_BUY_02", true, true);
			dialog.DidYes += delegate() {

				//課金画面へ
				AppMng.Inst.SetNextScene(Define.EScene.ePay, 0.3f, 0.1f, 0.3f);
				dialog.Dispose();
			};
			dialog.DidNo += delegate() {
				dialog.Dispose();
			};
		}
	}

	/// <summary>
	/// 万能薬を使う
	/// </summary>
	private void DidTapUse()
	{
		// A stock of zero or less shows an error and skips the confirmation.
		if( GameMng.Inst.PlayerInfo.Value.Item.Medicine_Count <= 0 )
		{
			DialogOk( Localization.instance.Get( "UI_RECOVER_USE_ERROR_001" ) );
			return;
		}

		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open( Localization.instance.Get( "UI_RECOVER_USE" ), true, true);
		dialog.DidYes += delegate() {
			
			dialog.Dispose();

			// Full HP is checked after confirmation; it shows a message and then closes the window
			// without a server call.
			if( GameMng.Inst.PlayerInfo.HP == GameMng.Inst.PlayerInfo.HPMax )
			{
				DialogOk( Localization.instance.Get( "UI_RECOVER_USE_ERROR_000" ), delegate() {
					
					DidTapClose();
				});
				return;
			}

			// The count label is refreshed whether or not the request succeeded.
			ZALDENEXNetManager.SharedInstance.NetAPI.Item.RequestMedicineUse( (bool bSuccess)=>{
				if( bSuccess == true )
				{
					DialogOk( "UI_RECOVER_USE_RESULT_000",delegate() {
						DidTapClose();
					});
				}
				
				// 万能薬の数を所持数の更新
				UpdateMedicineNum();
			});
		};
		dialog.DidNo += delegate() {
			dialog.Dispose();
		};
	}

	/// <summary>
	/// Shows an OK dialog, disposes it on OK, then runs the optional follow-up.
	/// </summary>
	private void DialogOk(string message, Action didClose = null )
	{
		Dialog_SystemOk dialog = Dialog_SystemOk.Open( message, true, true  );
		dialog.DidOk += delegate() 
		{
			dialog.Dispose();
			if( didClose != null )
			{
				didClose();
			}
			
		};
	}

	/// <summary>
	/// 万能薬の数を所持数の更新
	/// </summary>
	private void UpdateMedicineNum ()
	{
		GameObject goCount = this.transform.FindChild("UIRoot/scale/Button_Use/Label").gameObject;
		goCount.GetComponent<UILabel> ().text = GameMng.Inst.PlayerInfo.Value.Item.Medicine_Count.ToString();
	}

	private void buyMedicine()
	{
		// Consumes coins for shop id 2; on failure no dialog is shown and the count is not
		// refreshed.
		ZALDENEXNetManager.SharedInstance.NetAPI.Coin.ReqestCoinConsume(2, (bool success) => 
		                                                           {
			if(success)
			{
				UpdateMedicineNum ();
				DialogOk("SYSTEMPOP_UI_RECOVER_BUY_01");
			}
		});
	}

}
