/*
 * Shows a before-and-after comparison of six card stats (HP, MP, ATK, DEF, AGI, INT) in two
 * labels. Init parks the popup away from its display spot, Open moves it back, and SetText then
 * builds both columns. Each column is six colored values joined by blank lines, and each new value
 * is colored by ParamColor against its old value.
 */
using UnityEngine;

public class AutoEditPopup : MonoBehaviour
{
	public void Init()
	{
		// Parks the object 1000 units up at depth -10; Open later restores y to 0 at the same
		// depth.
		this.transform.localPosition = new Vector3( 0, 1000, -10 );
	}

	public void Open( ParamSub prev, ParamSub change )
	{
		this.gameObject.SetActive( true );
		this.transform.localPosition = new Vector3( 0, 0, -10 );

		SetText( prev, change );
	}

	private void SetText( ParamSub prev, ParamSub change )
	{
		string hanLabel = string.Empty;
		string sanLabel = string.Empty;

		// While a tutorial runs, the old column shows six yellow zeros and the new column shows
		// every changed value in green, so prev is not read at all.
		if( TutorialMng.Inst.IsExec() )
		{
			hanLabel =			ColorLabel.GetColorText( ColorLabel.EColor.eYellow, "0" ) + "\n\n";
			hanLabel = hanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eYellow, "0" ) + "\n\n";
			hanLabel = hanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eYellow, "0" ) + "\n\n";
			hanLabel = hanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eYellow, "0" ) + "\n\n";
			hanLabel = hanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eYellow, "0" ) + "\n\n";
			hanLabel +=			  ColorLabel.GetColorText( ColorLabel.EColor.eYellow, "0" );

			sanLabel =			ColorLabel.GetColorText( ColorLabel.EColor.eGreen, change.HP.ToString() ) + "\n\n";
			sanLabel = sanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eGreen, change.MP.ToString() ) + "\n\n";
			sanLabel = sanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eGreen, change.ATK.ToString() ) + "\n\n";
			sanLabel = sanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eGreen, change.DEF.ToString() ) + "\n\n";
			sanLabel = sanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eGreen, change.AGI.ToString() ) + "\n\n";
			sanLabel +=			  ColorLabel.GetColorText( ColorLabel.EColor.eGreen, change.INT.ToString() );
		}
		else
		{
			hanLabel =			ColorLabel.GetColorText( ColorLabel.EColor.eYellow, prev.HP.ToString() ) + "\n\n";
			hanLabel = hanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eYellow, prev.MP.ToString() ) + "\n\n";
			hanLabel = hanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eYellow, prev.ATK.ToString() ) + "\n\n";
			hanLabel = hanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eYellow, prev.DEF.ToString() ) + "\n\n";
			hanLabel = hanLabel + ColorLabel.GetColorText( ColorLabel.EColor.eYellow, prev.AGI.ToString() ) + "\n\n";
			hanLabel +=			  ColorLabel.GetColorText( ColorLabel.EColor.eYellow, prev.INT.ToString() );

			// Each new value is colored by comparing it with its old value, e.g. ATK 120 to 110
			// gives red and 110 to 120 gives blue.
			sanLabel =			ColorLabel.GetColorText( ParamColor( prev.HP, change.HP ), change.HP.ToString() ) + "\n\n";
			sanLabel = sanLabel + ColorLabel.GetColorText( ParamColor( prev.MP, change.MP ), change.MP.ToString() ) + "\n\n";
			sanLabel = sanLabel + ColorLabel.GetColorText( ParamColor( prev.ATK, change.ATK ), change.ATK.ToString() ) + "\n\n";
			sanLabel = sanLabel + ColorLabel.GetColorText( ParamColor( prev.DEF, change.DEF ), change.DEF.ToString() ) + "\n\n";
			sanLabel = sanLabel + ColorLabel.GetColorText( ParamColor( prev.AGI, change.AGI ), change.AGI.ToString() ) + "\n\n";
			sanLabel +=			  ColorLabel.GetColorText( ParamColor( prev.INT, change.INT ), change.INT.ToString() );
		}

		// Both labels are looked up by child name on every call; a missing child ends in a null
		// reference.
		this.transform.FindChild( "prev_params" ).GetComponent<UILabel>().text = hanLabel;
		this.transform.FindChild( "new_params" ).GetComponent<UILabel>().text = sanLabel;
	}

	private ColorLabel.EColor ParamColor( int prevValue, int newValue )
	{
		// Red only for a drop; an unchanged value counts as blue.
		return ( prevValue > newValue ) ? ColorLabel.EColor.eRed : ColorLabel.EColor.eBlue;
	}
}
