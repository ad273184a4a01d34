/*
 * Tracks the current friend tutorial step and the event ID derived from it. The constructor runs
 * BootInit while TutorialStep is still 0. Init takes the step from TutorialMng.GetDone and
 * recomputes the ID. Done reports the current step, moves to the next one and recomputes the ID.
 */
using UnityEngine;

public class FriendTutorialMng
{
	//-----------------------------
	// ステップID(BootInit後取得よう)
	//-----------------------------
	public int TutorialStep { get; private set; }

	//-----------------------------
	// イベントID
	//-----------------------------
	public int TutorialEventID { get; private set; }

	//-----------------------------
	// Public Method
	//-----------------------------
	// ブート時の初期化
	public FriendTutorialMng()
	{
		this.BootInit();
	}

	//-----------------------------
	// Public Method
	//-----------------------------
	// ブート時の初期化
	public void BootInit()
	{
		// イベントID作成
		this.TutorialEventID	= 0 + TutorialMng.Inst.CalcHexEventID(TutorialStep);
	}

	//-----------------------------
	// Public Method
	//-----------------------------
	// 初期化
	public void Init()
	{
		// 実行していない所
		TutorialStep			= TutorialMng.Inst.GetDone();
		this.TutorialEventID	= 0 + TutorialMng.Inst.CalcHexEventID(TutorialStep);
	}

	// 次へ
	public void Done()
	{
		TutorialMng tm = TutorialMng.Inst;
		
		// 完了登録
		tm.Done(TutorialStep++);

		// 次の
		this.TutorialEventID	= 0 + TutorialMng.Inst.CalcHexEventID(TutorialStep);
	}
}
