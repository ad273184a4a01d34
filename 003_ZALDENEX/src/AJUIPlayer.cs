using UnityEngine;

/// <summary>
/// Name card of a player on the hideout (azito) screen: icon, name and level of the own player
/// (SetPlayerInfo) or of the player whose profile was fetched last (SetFriendInfo,
/// OtherPlayerMng.DetailInfo). Info is the shown player as a FriendInfo, for the friend buttons.
/// </summary>
public class AJUIPlayer : MonoBehaviour
{
	[SerializeField] private UILabel m_NameLabel;
	[SerializeField] private UILabel m_LevelLabel;
	[SerializeField] private UITexture m_IconTexture;

	public ZALDENEX.FriendInfo Info { get; private set; }
	public PersonalInfo Personal { get; private set; }

	public void SetPlayerInfo()
	{
		PlayerInfo player = GameMng.Inst.PlayerInfo;
		Set( new PersonalInfo( player.PlayerID, player.Name, player.PlayerIcon, player.Level ) );
	}

	public void SetFriendInfo()
	{
		PersonalInfo detail = GameMng.Inst.OtherPlayerMng.DetailInfo;
		Set( detail ?? new PersonalInfo( 0, string.Empty, 0, 0 ) );
	}

	private void Set( PersonalInfo personal )
	{
		Personal = personal;
		Info = new ZALDENEX.FriendInfo( personal );
		if( m_NameLabel != null )
		{
			m_NameLabel.text = personal.Name;
		}
		if( m_LevelLabel != null )
		{
			m_LevelLabel.text = personal.PlayerLevel.ToString();
		}
		if( m_IconTexture != null )
		{
			Texture tex = Resources.Load( AvatarInfo.GetInfoByID( personal.IconId ).ThumbTexName ) as Texture;
			if( tex != null )
			{
				m_IconTexture.mainTexture = tex;
			}
		}
	}
}
