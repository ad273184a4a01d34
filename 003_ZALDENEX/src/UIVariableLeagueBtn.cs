/*
 * Sets up one league button made by the league window: it names the button by creation number,
 * resets its local transform under the grid and loads the localized banner sprites for the
 * league's name index.
 */
using UnityEngine;

/// <summary>
/// リーグボタン
/// </summary>
public class UIVariableLeagueBtn : MonoBehaviour
{
	/// 必要なリソース
	[SerializeField] private AtlasLoader _AtlasLoader;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	public void Init(int createNo ,int nameIndex)
	{
		//ここでそろえるが一番よさそうだったので、、、

		this.name = "league_display" + createNo;

		// Resets the transform after reparenting, so the grid lays the button out from a neutral
		// position and scale.
		this.transform.localPosition = Vector3.zero;
		this.transform.localScale = Vector3.one;

		var widgets = _AtlasLoader._Widgets;
		// The name index is padded to three digits, so 7 becomes "007", to build the localization
		// keys for both sprite names.
		widgets [ 0 ]._SpriteName = Localization.Localize( "TEX_DEADMAN_AUTO_PARTY_BN_LINE_" + nameIndex.ToString("000") );
		widgets [ 1 ]._SpriteName = Localization.Localize( "TEX_DEADMAN_AUTO_PARTY_BN_" + nameIndex.ToString("000") );
		_AtlasLoader.Load(_AtlasLoader.AtlasFileName + (int)Localization.instance.StartingLanguage, null);
	}
}
