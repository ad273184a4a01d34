/*
 * Tutorial version of the course window, which removes itself once the tutorial is over. Otherwise
 * it sets fixed button wiring and ticket labels. On opening it runs three tutorial events in turn,
 * showing the left, then the right, then the left frame. All buttons stay unclickable during the
 * talk; afterwards every button except the normal course button is disabled.
 */
using UnityEngine;
using System.Collections;

public class UICourseWndTutorial : UICourseWnd
{
	private bool m_isEvent = false;
	[SerializeField]private TutorialFrame m_Frame = new TutorialFrame();
	private bool isAnim{
		get{ return enabled; }
		set{ enabled = value; }
	}

	#region ただ表示するだけのチュートリアル用の処理
	protected override void BtnInit(ENormalMode norm, ESpecialMode spec){

		// Only the normal course button gets a handler; the close, special and zombie buttons get
		// no function.
		Buttons["Button_Close"].target = gameObject;
		Buttons["Button_Close"].functionName = string.Empty;

		Sprites["Text_1dey1pieceNF"].enabled = false;
		Sprites["Text_NomalTicketNF"].enabled = false;
		Sprites["NomalTicketNT"].enabled = true;
		Sprites["Text_1dey1pieceNT"].enabled = true;
		Sprites["Text_NomalTicketNT"].enabled = true;

		Buttons["Button_NomalCourse"].target = gameObject;
		Buttons["Button_NomalCourse"].functionName = "onNormal";


		Sprites["Icon_coinS"].enabled = true;
		Sprites["Text_1dey1pieceS"].enabled = true;
		Sprites["Text_SpeciallTicketS"].enabled = true;
		Sprites["Icon_coinSF"].enabled = false;
		Sprites["Text_1dey1pieceSF"].enabled = false;
		Sprites["Text_SpeciallTicketSF"].enabled = false;


		Sprites["SpecialTicketST"].enabled = false;
		Sprites["Text_1dey1pieceST"].enabled = false;
		Sprites["Text_SpeciallTicketST"].enabled = false;

		Buttons["Button_SpecialCourse"].target = null;
		Buttons["Button_SpecialCourse"].functionName = string.Empty;
		Buttons["Button_ZombieKakunin"].target = null;
		Buttons["Button_ZombieKakunin"].functionName = string.Empty;


	}

	public override void SetTicket(int normNum, int spNum, int coinNum){
		// The passed counts are ignored, and fixed quantities of 1, 0 and 0 are shown.
		Labels["Label_N"].text = PresentName.GetQuantity(PresentCategory.NORMALTICKET, 1, -1);
		Labels["Label_SP"].text = PresentName.GetQuantity(PresentCategory.SPTICKET, 0, -1);
		Labels["Label_Coin"].text = PresentName.GetQuantity(PresentCategory.COIN, 0, -1);
	}

	protected override void DidOpenedWindow (){
		//チュートリアルの為、ボタン全て押せない様にしてから演出開始
		foreach (UIButtonMessage btn in Buttons.Values) {
			// Buttons are enabled but their colliders are turned off, so they look active but
			// cannot be pressed during the talk.
			btn.SetEnable (true);
			btn.collider.enabled = false;
		}

		StartCoroutine (TutorialTalk ());
	}

	public override bool IsTutorial(){ return true; }
	#endregion


	/// <summary>
	/// チュートリアル用のフレーム表示&会話イベント
	/// </summary>
	IEnumerator TutorialTalk(){
		// isAnim sets this component's enabled flag, so it is true only while the talk runs.
		isAnim = true;
		m_Frame.EnableLeft (true);
		StartEvent ();

		// Each wait ends when the event's close callback clears m_isEvent.
		while (m_isEvent) {
			yield return null;
		}

		m_Frame.EnableLeft (false);
		m_Frame.EnableRight (true);

		StartEvent ();
		while (m_isEvent) {
			yield return null;
		}

		m_Frame.EnableRight (false);
		m_Frame.EnableLeft (true);

		StartEvent ();
		while (m_isEvent) {
			yield return null;
		}

		foreach (UIButtonMessage btn in Buttons.Values) {
			btn.SetEnable (false);
		}
		// Only the normal course button is enabled again, so it is the one choice left.
		Buttons ["Button_NomalCourse"].SetEnable (true);

		isAnim = false;
	}

	void StartEvent(){
		m_isEvent = true;
		// The current event ID is read before SetNextEvent advances it, so each call opens the
		// next tutorial step in order.
		EventAccessor.Open (GameMng.Inst.TutorialMng.TutorialEventID, () => m_isEvent = false);
		GameMng.Inst.TutorialMng.SetNextEvent ();
	}

	#region UnityEngine methods
	void Awake () {
		if(GameMng.Inst.TutorialMng.IsEnd == true){
			Destroy(this);
		}
	}
	
	void Start () {
	
	}
	
	void Update () {

	}
	#endregion

	#region Class
	[System.Serializable]
	private class TutorialFrame{
		[SerializeField]private GameObject _FrameL;
		[SerializeField]private GameObject _FrameR;

		public void EnableLeft(bool enable){ Active (enable, true); }
		public void EnableRight(bool enable){ Active (enable, false); }

		private void Active(bool active, bool isLeft){
			// At most one frame is active at a time, and passing false hides both.
			_FrameL.SetActive (isLeft && active);
			_FrameR.SetActive (!isLeft && active);
		}
	}
	#endregion

}
