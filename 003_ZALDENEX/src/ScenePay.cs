/*
 * Drives the shop scene. On Start it reads the player's monthly purchase sum and age type, sets up
 * the pay screen, and settles age and monthly limit before any purchase flow begins. Age type
 * indexes i_PayLimit, where index 0 caps the month at 30000 and index 1 (-1) means no cap. A
 * Purchase_Android is added and started only after the age check passes and the device allows
 * payment. Each finished purchase re-reads the sum and limit, re-checks the cap and redraws the
 * bonus displays.
 */
using UnityEngine;

public class ScenePay : SceneBase 
{

	public enum EPayType
	{
		eLimit1,
		eNoLimit,
		eMax,
	}

	const int PAY_NOLIMMIT = -1;
	const int PAY_LIMMIT_1 = 30000;
	/// <summary>
	/// BirthDayType and EPayType are both used directly as indexes here, so only 0 (capped) and 1
	/// (uncapped) are valid.
	/// </summary>
	public static int[] i_PayLimit = {
		PAY_LIMMIT_1 ,
		PAY_NOLIMMIT
	}; 


	

	public static bool IsInitialized = false;

	Screen_Pay m_Screen;

	int m_PayLimit = PAY_NOLIMMIT;
	bool m_IsOverTwenty = false;
	int m_PaySum = 0;

	private static bool isRegistEvent = false;

	/// <summary>The shop scene shown now: the receiver listener, added once per process, reaches it (not a scene left).</summary>
	private static ScenePay s_Shown;

	#region GoToScenePay

	/// <summary>
	/// Asks the server for the coin bonus event first; the scene change happens only on success,
	/// and didEnd is called only on failure, with false.
	/// </summary>
	public static void GoToScenePay(System.Action<bool> didEnd)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Coin.RequestCoinBonusEvent (success => {
			if( success )
			{
				AppMng.Inst.SetNextScene(Define.EScene.ePay, 0.3f,0.1f,0.3f);
			}
			else if (didEnd != null)
			{
				didEnd( false );
			}
		});
	}
	#endregion

	// Use this for initialization
	void Start () 
	{
		this.m_PaySum = GameMng.Inst.PlayerInfo.Value.PurchaceMonth;

		m_IsOverTwenty = GameMng.Inst.PlayerInfo.BirthDayType == (int)UserRegistParam.EAgeType.OverTwenty;
		// Throws if BirthDayType is outside 0..1, since it indexes the two-entry array.
		m_PayLimit = i_PayLimit [GameMng.Inst.PlayerInfo.BirthDayType];

		// UIBaseはこのシーンが持っているルートのオブジェクトです。
		// 基本的なUIコンポーネント以外はここをルートとして生成してください。
		UIBase = GameObject.Find("Root2D/Screen_Pay");


		// メインUIコンポーネント

		this.m_Screen = GameObject.Find("Screen_Pay").GetComponent<Screen_Pay>();
		this.m_Screen.Init(this,m_IsOverTwenty);

		var clickButton = this.gameObject.AddComponent<AndroidHardButton>();
		clickButton.DidBack += () => {
			AppMng.Inst.SetNextScene (AppMng.Inst.PreScene, 0.3f, 0.1f, 0.3f);
		};
		clickButton.Back_LinkObject= GameObject.Find ("Button_Back");
		clickButton.AddCancelName ("UIPopUpAge(Clone)");
		clickButton.AddCancelName ("UIPopUpAttention(Clone)");
		CheckAge ();
	}

	#region Age

	public void CheckAge()
	{
		// English-language players are always treated as over twenty with no cap; their age is
		// registered with the server only if it was not already.
		if (Localization.instance.StartingLanguage == NCLanguage.English) 
		{
			//強制20歳以上
			GameMng.Inst.PlayerInfo.BirthDayType = (int)UserRegistParam.EAgeType.OverTwenty;
			this.m_PayLimit = i_PayLimit[(int)EPayType.eNoLimit];

			if( m_IsOverTwenty == false )
			{
				m_Screen.RequestUserRegisterBirthDatetime ((int)UserRegistParam.EAgeType.OverTwenty, () => {
					this.m_IsOverTwenty = true;
					CheckDeviceSetting();
				});
			}
			else
			{
				CheckDeviceSetting();
			}
			return;
		}

		if (this.m_IsOverTwenty) 
		{
			this.m_PayLimit = i_PayLimit[(int)EPayType.eNoLimit];
			CheckDeviceSetting();
			return;
		}
		// Any other age type: the age popup picks the path, and nothing goes on until the player
		// answers and the server accepts the registration.
		UIPopUpAge age = UIPopUpAge.Open ();
		
		age.Did16_19 += () => {

			this.m_PayLimit = i_PayLimit[0];

			GameMng.Inst.PlayerInfo.BirthDayType = (int)UserRegistParam.EAgeType.SixteenOrMore;
			m_Screen.RequestUserRegisterBirthDatetime ((int)UserRegistParam.EAgeType.SixteenOrMore, () => {
				m_Screen.SetEnableCoinDetailButton(true);
				// first is true here, so a player still under the cap goes on to
				// CheckDeviceSetting.
				CheckPayLimmit (true);
			});
		};
		age.Did20More += (() => {
			this.m_IsOverTwenty = true;
			this.m_PayLimit = i_PayLimit[(int)EPayType.eNoLimit];

			GameMng.Inst.PlayerInfo.BirthDayType = (int)UserRegistParam.EAgeType.OverTwenty;
			this.m_Screen.RequestUserRegisterBirthDatetime ((int)UserRegistParam.EAgeType.OverTwenty, () => {
				this.m_Screen.SetEnableCoinDetailButton(true);
				CheckDeviceSetting();
			});
		});
	}

	#region Limmit
	/// <summary>
	/// Blocks further buying when the month's sum reaches the cap. Example: with cap 30000, a sum
	/// of 30000 shows the limit dialog and returns to the previous scene, while 29999 takes the
	/// else branch. With no cap (-1) any sum is &gt;= -1, so the first branch is taken and it
	/// returns at the negative check.
	/// </summary>
	private void CheckPayLimmit(bool first = false)
	{
		if ( this.m_PaySum >= this.m_PayLimit )
		{
			if( m_IsOverTwenty == true )
			{
				//課金金額無制限時
				return;
			}
			if( this.m_PayLimit < 0 )
			{
				//制限なし
				return;
			}
			//限度額を超えている
			Dialog_SystemOk dialog = Dialog_SystemOk.Open( "AGE_RIFICATION_LIMIT", true, true,true );
			dialog.DidOk += () => {
				AppMng.Inst.SetNextScene (AppMng.Inst.PreScene, 0.3f, 0.1f, 0.3f);
				dialog.Dispose();
			};
		}
		else
		{
			// Only the first check, from the age popup, moves on to the purchase flow; the check
			// after a purchase only blocks.
			if( first == true )
			{
				m_Screen.SetPayLimit(this.m_PayLimit );
				CheckDeviceSetting();
			}
		}
	}

	#endregion
	#endregion

	private void CheckDeviceSetting()
	{
		//端末決済制限

		if (!IABEventListener.IsCanPayment) 
		{
			//制限中

			Dialog_SystemOk dialog = Dialog_SystemOk.Open( "IAP_RESTRICTED", true, true,true );
			dialog.DidOk += () => {
				dialog.Dispose();
			};
			return;
		}



		// A new Purchase_Android component is added on each call, and its Init sends a new product
		// query.
		this.m_Screen.gameObject.AddComponent<Purchase_Android>().Init(m_Screen,purchaseSucceeded);
		// Static, so the receiver listener is added once per process, not once per scene visit; it calls the scene shown now.
		s_Shown = this;
		if(isRegistEvent == false)
		{
			isRegistEvent = true;
			IABReceiver.purchaseSucceededEvent += addIABListener;
		}
	}

	private static void addIABListener(IabPurchase pal)
	{
		// Adds the current scene's handler to the listener each time the receiver reports a
		// success; s_Shown must already be set by CheckDeviceSetting.
		IABEventListener.SharedInstance.purchaseSucceededEvent += s_Shown.purchaseSucceeded;
	}

	private void purchaseSucceeded()
	{		
		// The sum and limit are read fresh from the player info, not taken from the values Start
		// stored.
		this.m_PaySum = GameMng.Inst.PlayerInfo.Value.PurchaceMonth;
		this.m_PayLimit = i_PayLimit [GameMng.Inst.PlayerInfo.BirthDayType];
		// With the default first=false, nothing more happens under the cap; over it, the limit
		// dialog is shown.
		this.CheckPayLimmit ();
		
		m_Screen.setCoinBonusEventCoinInfo();
		m_Screen.reDrawListItemPayCoin();


		m_Screen.setBonusItemEventInfo();

	}
}
