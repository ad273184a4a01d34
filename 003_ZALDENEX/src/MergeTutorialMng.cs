/*
 * Keeps a local step counter for the merge tutorial. Done advances it and passes the step on to
 * TutorialMng only while the eBoostComplete revision is not yet done.
 */
using UnityEngine;

public class MergeTutorialMng
{
	// ----------------------------- Proerty
	public int TutorialStep { get; private set; }

	// ----------------------------- Init
	public MergeTutorialMng()
	{
		BootInit();
	}

	public void BootInit()
	{
		// Starts at 19 and keeps that value until Init replaces it with TutorialMng's progress.
		TutorialStep = 19;
	}
	
	public void Init()
	{
		TutorialStep = TutorialMng.Inst.GetDone();
	}


	// ----------------------------- Execute Method
	public void Done()
	{
		// The local step advances even when TutorialMng.Done is skipped below.
		TutorialStep++;

		if( !TutorialMng.Inst.IsDone(TutorialDefine.ETutorialRivision.eBoostComplete) )
		{
			TutorialMng.Inst.Done();
		}

		string strl =
			"[MergeTutorialMng] DoneStep : " + ((TutorialDefine.ETutorialEvent)(TutorialStep - 1)).ToString() +
				"\n[MergeTutorialMng] NextStep : " + ((TutorialDefine.ETutorialEvent)(TutorialStep)).ToString();
	}
}
