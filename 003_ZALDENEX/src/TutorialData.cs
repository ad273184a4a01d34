// defineを圧迫するのでここで宣言
using TLogEvent = TutorialDefine.ETutorialEvent;
using TEventScene = TutorialDefine.EEventScene;
using TRivision = TutorialDefine.ETutorialRivision;
using EBtn = TutorialDefine.EBtn;

/// <summary>
/// Describes one tutorial event: its scene, revision, event ID, increment flag, and how many
/// DoneEvent calls to ignore before it counts as done.
/// </summary>
public class TutorialData
{
	// ----------------------------- Proerty
	public bool IsDone { get; private set; }
	public TEventScene EventScene { get; private set; }
	public TRivision Rivision { get; private set; }
	public int SkipCount { get; private set; }
	public int EventID { get; private set; }
	public bool IsIncrement { get; private set; }

	// ----------------------------- Field
	private int m_SkipCheckCounter;
	// ----------------------------- Method
	public TutorialData(TEventScene eventScene, TRivision rivision, int skipCount, int eventID, bool isIncrement)
	{
		IsDone = false;

		EventScene = eventScene;
		Rivision = rivision;
		SkipCount = skipCount;
		EventID = eventID;
		IsIncrement = isIncrement;

		// Each instance starts its own counter at zero.
		m_SkipCheckCounter = 0;
	}

	/// <summary>
	/// With SkipCount 2, the first two calls return early and the third sets IsDone. With SkipCount
	/// 0, the first call sets it.
	/// </summary>
	public void DoneEvent()
	{
		// Each call is counted; the first SkipCount calls are skipped before the event
		// becomes done.
		if( m_SkipCheckCounter++ < SkipCount ) { return; }
		IsDone = true;
	}

	public void ColosseumState()
	{

	}
	
}
