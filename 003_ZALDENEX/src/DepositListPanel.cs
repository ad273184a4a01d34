/*
 * Builds one row of the coin deposit list for each deposit. Add instantiates the row prefab and
 * calls Init, which places the row under the given grid and fills three labels: the deposit time,
 * the expiry time (both converted from Unix time to JST) and the remaining-of-total coin count.
 * Init then colours all three labels by how many days remain before expiry.
 */
using UnityEngine;
using System;

public class DepositListPanel : MonoBehaviour 
{


	[SerializeField]
	UILabel m_LabelCoinNum;
	[SerializeField]
	UILabel m_LabelDepositDate;
	[SerializeField]
	UILabel m_LabelLimitDate;


	/// <summary>
	/// Callers create rows only through this method; the grid is not repositioned here.
	/// </summary>
	public static DepositListPanel Add(int Index,CoinDepositInfo m_depositInfo,UIGrid m_grid )
	{
		GameObject go = MonoBehaviour.Instantiate( MCSceneAssets.Load("Pay/UICoinDepositPanel")	) as GameObject;
		
		DepositListPanel ddp = go.GetComponent<DepositListPanel>();
		ddp.Init(Index, m_depositInfo,m_grid);
		return ddp;
	}

	void Init( int Index,CoinDepositInfo m_depositInfo,UIGrid m_grid)
	{
		// The custom format keeps "d_" as literal text and pads to five digits, so Index 7 gives
		// "d_00007".
		gameObject.name = Index.ToString("d_00000");
		transform.parent = m_grid.transform;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;


		DateTime issuedDate	= ZALDENEX.UnixTimeHelper.GetDateTimeJST( m_depositInfo.IssuedDate );
		
		// Month and day are not zero-padded, while hour and minute are padded to two digits.
		m_LabelDepositDate.SetLavelWithScaling(
			issuedDate.Year
			+ "/" + issuedDate.Month
			+ "/" + issuedDate.Day 
			+ " " + issuedDate.Hour.ToString("00") 
			+ ":" + issuedDate.Minute.ToString("00") );

		DateTime limitDate	= ZALDENEX.UnixTimeHelper.GetDateTimeJST( m_depositInfo.AfterDate );

		m_LabelLimitDate.SetLavelWithScaling(
			limitDate.Year
			+ "/" + limitDate.Month
			+ "/" + limitDate.Day 
			+ " " + limitDate.Hour.ToString("00") 
			+ ":" + limitDate.Minute.ToString("00") 
			+ Localization.Localize("PAY_DEPOSIT_COIN_LIMIT") );

		// The total is consumed plus remaining: with 3 consumed and 7 remaining the label starts
		// with "7/10".
		m_LabelCoinNum.SetLavelWithScaling(
			m_depositInfo.RemainingCount  
			+ "/" + (m_depositInfo.ConsumedCount + m_depositInfo.RemainingCount) 
			+ Localization.Localize("PAY_DEPOSIT_COIN_NUM"));

		TimeLimitCounter timeLimitCounter = new TimeLimitCounter();
		timeLimitCounter.Update( limitDate ); 

		Color labelColor = Color.white;
		// The red check runs second and overrides orange: RestDay 5 first sets orange, then red;
		// RestDay 20 stays orange; 30 or more stays white.
		if(timeLimitCounter.RestDay < 30){
			labelColor = new Color(1.0f, 0.647f, 0.0f);//30日未満だとオレンジ
		}
		if(timeLimitCounter.RestDay < 7){
			labelColor = Color.red;//7日未満だとred
		}
		
		m_LabelCoinNum.color	= labelColor;
		m_LabelDepositDate.color = labelColor;
		m_LabelLimitDate.color = labelColor;
		
	}
}
