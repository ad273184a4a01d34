/*
 * Shows a card's level, attack and defence as three lines of text in the param_num label, with a
 * null card shown as 0, 0 and 0. Init sets up the labels, writes the values and hides the view.
 * SetCardParamter and DispCardParamter work through the Labels dictionary and the whole object.
 * DispCardParam and SetCardParam instead reach the mask, param_sub and param_num children through
 * FindChild.
 */
using UnityEngine;


/// <summary>
/// 上部：カード
/// 上部左部　カードイメージ
/// パラメータビューのみ。
/// </summary>

public class EditTopCardParam : MCView {

	/// <summary>
	/// カードパラメータを表示
	/// </summary>
	bool m_bDisp;

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init(CardInfo cardInfo) {
		InitInternalLabel(false);
		// 初期値設定.
		SetCardParamter(cardInfo);
		// 非表示設定.
		DispCardParamter(false);
	}

	public void SetCardParamter(CardInfo card) {
		if( card == null )
		{
			Labels["param_num"].text = this.MakeParamText( 0, 0,0 );
		}
		else
		{
			Labels["param_num"].text = this.MakeParamText(card.Level, card.Atk, card.Def);
			// For English, param_sub's x scale is forced to 22; other languages keep the scale
			// they have.
			if (Localization.instance.StartingLanguage == NCLanguage.English)
			{
				Vector3 vec = Labels["param_sub"].transform.localScale;
				vec.x = 22;
				Labels["param_sub"].transform.localScale = vec;
			}
		}
	}


	/// <summary>
	/// ステータスの表示切替
	/// </summary>
	/// <param name="bDisplay">If set to <c>true</c> b display.</param>
	public void DispCardParamter(bool bDisplay) {
		// Activates or deactivates this whole object rather than individual labels.
		this.gameObject.SetActive(bDisplay);
	}

	[System.Obsolete("Obsolete in ver.1.9.6. use the DispCardParamter(bool)")]
	public void DispCardParam(bool bDisp)
	{
		GameObject obj = null; 
		
		obj = this.transform.FindChild("mask").gameObject;
		obj.SetActive(bDisp);
		// Each of mask, param_sub and param_num is toggled and has its alpha reset to 1, so a
		// widget shown again is fully opaque.
		obj.GetComponent<UIWidget>().alpha = 1.0f;
		obj = this.transform.FindChild("param_sub").gameObject;
		obj.SetActive(bDisp);
		obj.GetComponent<UIWidget>().alpha = 1.0f;	
		if (Localization.instance.StartingLanguage == NCLanguage.English)
		{
			obj.transform.localScale = new Vector3(22, obj.transform.localScale.y, obj.transform.localScale.z);
		}
		
		obj = this.transform.FindChild("param_num").gameObject;
		obj.SetActive(bDisp);
		obj.GetComponent<UIWidget>().alpha = 1.0f;
		
		// Remembers the last value for isDisp.
		m_bDisp = bDisp;
	}

	[System.Obsolete("Obsolete in ver.1.9.6. Not use this method.")]
	public bool isDisp {
		get{ return this.m_bDisp; }
	}

	[System.Obsolete("Obsolete in ver.1.9.6. use the SetCardParamter(CardInfo)")]
	public void SetCardParam(CardInfo card)
	{
		if(card == null)
		{
			// A null card is written as level, attack and defence 0.
			this.SetCardParam( 0, 0,0 );
			return;
		}
		this.SetCardParam(card.Level, card.Atk, card.Def);
	}

	/// <summary>
	/// カードのパラメータ更新
	/// </summary>
	[System.Obsolete("Obsolete in ver.1.9.6. Not use this method.")]
	public void SetCardParam(int lv, int atk, int def)
	{
		GameObject paramNum = this.transform.FindChild("param_num").gameObject;

		UILabel label = paramNum.GetComponent<UILabel>();

		label.text = this.MakeParamText(lv, atk,def);
	}

	private string MakeParamText(int lv, int atk , int def) {
		string text = string.Empty;
		text += lv.ToString();
		text += "\n";
		text += atk.ToString();
		text += "\n";
		text += def.ToString();
		return text;
	}

}
