/*
 * Spawns the hunt field header from a scene asset and fills its view with the player's card count,
 * card limit and coins; the pay button is enabled only once the tutorial has ended. Taps on it are
 * forwarded to the didPay callback unless this component is disabled.
 */
using UnityEngine;

public class UIHuntFieldHeader: MonoBehaviour
{
	[SerializeField] private UIHuntFieldHeaderView _View;
	private System.Action _DidPay;

	public static UIHuntFieldHeader Open( System.Action didPay )
	{
		GameObject resource = MCSceneAssets.Load("HuntSelectV2/UIHuntFieldHeader");
		GameObject diorama = UnityEngine.Object.Instantiate(resource) as GameObject;
		UIHuntFieldHeader campaign = diorama.GetComponent<UIHuntFieldHeader>();
		campaign.Init( didPay );
		return campaign;
	}

	private void Init( System.Action didPay )
	{
		_DidPay = didPay;
		_View.Init( GetCard(), GetCardLimit(), GetCoinNum(), GameMng.Inst.TutorialMng.IsEnd );
	}

	private int GetCard()
	{
		bool isTutorial = GameMng.Inst.TutorialMng.IsExec();
		// While the tutorial runs, the card count comes from a separate tutorial figure instead of
		// the normal count.
		return isTutorial ? GameMng.Inst.PlayerInfo.Card.GetCardNum_Tutorial() : GameMng.Inst.PlayerInfo.Card.Num;
	}
	private int GetCardLimit()
	{
		return GameMng.Inst.PlayerInfo.Card.MaxCard;
	}
	private int GetCoinNum()
	{
		return GameMng.Inst.PlayerInfo.Value.Coin;
	}
	private void onTapPay()
	{
		if( !enabled )
		{
			return;
		}
		if( null != _DidPay )
		{
			_DidPay();
		}
	}

	private void OnDestory()
	{
		_DidPay = null;
	}

	private void Start ()
	{
	}
	
	private void Update ()
	{
	
	}
}
