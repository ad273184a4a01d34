using UnityEngine;

/// <summary>
/// Player character (icon) selection scene ("CharSelect"), reached from the colosseum after the
/// icon list was fetched: the player picks one of the unlocked icons; it is set on the server
/// (icon_set) and the scene returns to the colosseum.
/// </summary>
public class SceneCharSelect : SceneBase
{
	/// <summary>The icon picked so far (0: none).</summary>
	public int SelectedIconId { get; private set; }

	private void Start()
	{
		SelectedIconId = GameMng.Inst.PlayerInfo.PlayerIcon;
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
		return true;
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
