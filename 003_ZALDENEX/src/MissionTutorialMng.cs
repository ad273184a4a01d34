/// <summary>
/// Mission part of the tutorial (TutorialMng.Inst.Mission): the tutorial step shown in the quest
/// and mission scenes, and how far the first tutorial mission has got, which the home screen uses to
/// move the camera to the building of the running mission.
/// </summary>
public class MissionTutorialMng
{
	/// <summary>
	/// Progress of the tutorial mission, advanced one at a time by SetMissionState.
	/// </summary>
	public enum MissionState
	{
		eNone,
		eStart,
		eRoom,
		eLastRoom,
		eEnd,
	}

	public int TutorialStep { get; private set; }

	private MissionState m_MissionState = MissionState.eNone;

	public void Init()
	{
		TutorialStep = TutorialMng.Inst.GetDone();
	}

	/// <summary>
	/// The current tutorial event is finished: the global tutorial moves on with it.
	/// </summary>
	public void Done()
	{
		TutorialStep++;
		TutorialMng.Inst.Done();
		TutorialMng.Inst.SetNextEvent();
	}

	/// <summary>
	/// Moves the tutorial mission on to its next state; stays at eEnd.
	/// </summary>
	public void SetMissionState()
	{
		if( m_MissionState < MissionState.eEnd )
		{
			m_MissionState++;
		}
	}

	public int GetMissionState()
	{
		return (int)m_MissionState;
	}
}
