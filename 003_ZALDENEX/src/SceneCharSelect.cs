using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// Player character (icon) selection scene ("CharSelect"), reached from the colosseum after the
/// icon list was fetched: the player picks one of the unlocked icons; it is set on the server
/// (icon_set) and the scene returns to the colosseum.
/// </summary>
public class SceneCharSelect : SceneBase
{
	/// <summary>Grid the icons are placed in.</summary>
	[SerializeField]
	private UIGrid m_Grid;

	/// <summary>
	/// One icon: the character's thumbnail (UISprite with CharaIconLoadApply) that a press picks
	/// (UIButtonMessage), with its "Frame" (IconFrameApply, shown on the icon picked), "Lock" (shown
	/// while the icon is locked) and "New" (shown while it was never set).
	/// </summary>
	[SerializeField]
	private GameObject m_IconPrefab;

	/// <summary>The icons shown, by icon template ID.</summary>
	private readonly Dictionary<int, GameObject> m_Icons = new Dictionary<int, GameObject>();

	/// <summary>The icon picked so far (0: none).</summary>
	public int SelectedIconId { get; private set; }

	private void Start()
	{
		SelectedIconId = GameMng.Inst.PlayerInfo.PlayerIcon;
		CreateIconList();
		AppMng.Inst.ManualFadeInAndLoadingL();
	}

	/// <summary>Picks an icon; locked icons cannot be picked.</summary>
	public bool Select( int iconTemplateId )
	{
		if( !GameMng.Inst.PlayerInfo.Icon.CheckUnLock( iconTemplateId ) )
		{
			return false;
		}
		SelectedIconId = iconTemplateId;
		UpdateFrames();
		return true;
	}

	/// <summary>
	/// Places an icon for each row of the icon table (Tm_icon), named "Icon_" and its template ID,
	/// showing the character of that row, locked unless the player's icon list unlocks it.
	/// </summary>
	private void CreateIconList()
	{
		Tm_icon_list[] rows = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_icon>().items;
		PlayerIconInfo unlocked = GameMng.Inst.PlayerInfo.Icon;
		for( int no = 0; no < rows.Length; no++ )
		{
			int id = rows[no].icon_template_id;
			GameObject icon = Instantiate( m_IconPrefab ) as GameObject;
			icon.name = "Icon_" + id;
			icon.transform.parent = m_Grid.transform;
			icon.transform.localPosition = Vector3.zero;
			icon.transform.localScale = Vector3.one;

			CharaIconLoadApply chara = icon.GetComponent<CharaIconLoadApply>();
			chara.MY_CHARA = false;
			chara.CHARA_NO = no;
			icon.transform.FindChild( "Lock" ).gameObject.SetActive( !unlocked.CheckUnLock( id ) );
			icon.transform.FindChild( "New" ).gameObject.SetActive( unlocked.CheckNeverSet( id ) );
			UIButtonMessage button = icon.GetComponent<UIButtonMessage>();
			button.target = gameObject;
			button.functionName = "OnIconClick";
			m_Icons[id] = icon;
		}
		m_Grid.Reposition();
		UpdateFrames();
	}

	/// <summary>Icon press: picks the icon pressed (Select refuses a locked one).</summary>
	private void OnIconClick( GameObject icon )
	{
		foreach( KeyValuePair<int, GameObject> pair in m_Icons )
		{
			if( pair.Value == icon )
			{
				Select( pair.Key );
				return;
			}
		}
	}

	/// <summary>Shows the frame on the icon picked and on no other.</summary>
	private void UpdateFrames()
	{
		foreach( KeyValuePair<int, GameObject> pair in m_Icons )
		{
			pair.Value.transform.FindChild( "Frame" ).GetComponent<IconFrameApply>().SwitchDisp( pair.Key == SelectedIconId );
		}
	}

	/// <summary>Decide button: sets the picked icon, then back to the colosseum.</summary>
	private void BtnDecide()
	{
		if( SelectedIconId == GameMng.Inst.PlayerInfo.PlayerIcon )
		{
			BtnReturn();
			return;
		}
		ZALDENEXNetManager.SharedInstance.NetAPI.Icon.RequestApiIconSet( SelectedIconId, ( bool success ) =>
		{
			if( success )
			{
				BtnReturn();
			}
		});
	}

	private void BtnReturn()
	{
		SceneColosseum.GoToColosseum();
	}
}
