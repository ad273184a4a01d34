/// <summary>
/// Direction at the end of a byway (hidden root): the room background is shown again while the
/// player comes back to the main way.
/// </summary>
public class MEDirHiddenEnd : IMEDirection
{
	private const float TIME = 1.0f;

	public MEDirHiddenEnd( MissionUIManager uiMng ) : base( uiMng )
	{
		WaitTime = TIME;
	}

	protected override void OnStart()
	{
		UIMng.RoomBGMng.DispArea();
	}
}
