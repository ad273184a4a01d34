/*
 * Fills the card parameter labels under the param_tx_num child. SetCardStatus walks strParamName
 * in order, names each label "tx_" plus the entry, and writes yellow text for the card's stats, or
 * zeros and a blank type when card is null. SetDispText toggles the labels below this object.
 */
using UnityEngine;

public class EditDetailParam : MonoBehaviour
{
	/// <summary>
	/// The order must match the SetText calls in SetCardStatus; for example, entry "agi" receives
	/// Spd. Reordering moves values into the wrong labels.
	/// </summary>
	private string[] strParamName = new string[]{
		"lv",
		"type",
		"hp",
		"mp",
		"atk",
		"def",
		"agi",
		"int",
	};
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetCardStatus(CardInfo card)
	{	
		GameObject   goParameter = null;
		goParameter = gameObject.transform.FindChild("param_tx_num").gameObject;
		
		// i advances once per SetText, running 0 to 7 across the eight entries.
		int i = 0;

		if (card != null)
		{
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, card.Level.ToString()));
			// The type slot shows the personality text from CardDefine rather than a number.
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, CardDefine.GetPersonality(card.Personality)));

			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, card.HP.ToString()));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, card.MP.ToString()));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, card.Atk.ToString()));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, card.Def.ToString()));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, card.Spd.ToString()));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, card.Int.ToString()));
		}
		else
		{
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, "0"));
			// The type slot is blank when there is no card, while the numeric slots show 0.
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, string.Empty));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, "0"));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, "0"));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, "0"));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, "0"));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, "0"));
			SetText(goParameter, "tx_" + strParamName[i++], ColorLabel.GetColorText(ColorLabel.EColor.eYellow, "0"));
		}
	}

	public void SetDispText(bool bDisp)
	{
		// GetComponentsInChildren also returns this object's own labels and, by default, only
		// active ones.
		UILabel[] uiLabels = gameObject.transform.GetComponentsInChildren<UILabel>();
		foreach( UILabel label in uiLabels )
		{
			label.enabled = bDisp;
		}
	}

	private void SetDisp(GameObject parent, string childObjName, bool bDisp)
	{

		parent.transform.FindChild(childObjName).GetComponent<UILabel>().enabled = bDisp;
	}
	private void SetText(GameObject parent, string childObjName, string text)
	{
		
		// Throws if the named child or its UILabel is missing.
		parent.transform.FindChild(childObjName).gameObject.GetComponent<UILabel>().text = text;
	}
}
