/*
 * Shows the tutorial's triangle indicators on the UI. Create clones the UI_Tutorial_Access prefab,
 * attaches this component and runs Init, which finds five indicator objects under Anchor/Panel and
 * hides them all. Disp(true) then copies the event ID and tutorial step from
 * TutorialMng.Inst.Friend, clears the section-end flag and hides every indicator again. EndSection
 * reports that flag. StartEvent hooks an optional callback to EventStage's close event and then
 * opens the given event.
 */
using UnityEngine;

/// <summary>
/// チュートリアル誘導用インジケータクラス
/// </summary>
public class AJUITutorialAccess : MonoBehaviour
{
	#region enum
	/********************************/
	/* 列挙子 							*/
	/********************************/
	/// <summary>
	/// プレゼントしようの演出ステップ
	/// </summary>
	private enum ESubPresentStep
	{
		eDispPresent = 0,		// プレゼントのインジケータ表示
		eDispGetPresent = 1,	// プレゼント取得のポイントインジケータ表示
		/// <summary>
		/// eMax follows the last step, so its value, 2, equals the number of steps.
		/// </summary>
		eMax,
	}

	/// <summary>
	/// フレンド申請回答しようの演出ステップ
	/// </summary>
	private enum ESubFriendStep
	{
		eDispSearchFriend = 0,	// 種族からフレンド検索選択ポイントを表示
		eDispAuto = 1,			// 自動設定ダイアログの決定を促すポイントを表示
		eMax,
	}
	#endregion

	#region private members
	// 初期処理フラグ
	private bool	m_Init;
	// セクション終了フラグ
	private bool	m_EndSection;
	// 再生イベントID
	private int		m_EventID;

	/********************************/
	/* 表示用GameObject 				*/
	/********************************/
	// プレゼント選択
	private GameObject	m_IconPresent;
	// プレゼント取得選択
	private GameObject	m_IconGetPresent;
	// フレンド申請マーク
	private GameObject	m_IconFriend;
	// 種族からフレンド検索
	private GameObject	m_IconSearchFriend;
	// 自動設定ダイアログ
	private GameObject	m_IconAuto;
	#endregion

	#region property
	#endregion

	#region workarea
	// チュートリアルのステップ
	private TutorialDefine.ETutorialEvent m_TutorialStep = TutorialDefine.ETutorialEvent.eInColiseum;
	#endregion

	/// <summary>
	/// デバッグ情報表示
	/// </summary>
	void Dump()
	{
		string str = new string( '\0', 0 );
		str += "EndSection   : " + m_EndSection.ToString()
			+ "\n"
			+ "EventID      : " + m_EventID.ToString()
			+ "\n"
			+ "TutorialStep : " + m_TutorialStep.ToString();
	}

	/// <summary>
	/// 作成
	/// </summary>
	/// <returns>結果</returns>
	public static AJUITutorialAccess Create()
	{
		// The as-cast gives null if the clone is not a GameObject, and AddComponent would then
		// throw.
		GameObject accessDir = Instantiate( Resources.Load( "Scene/Azito/UI_Tutorial_Access" ) ) as GameObject;
		AJUITutorialAccess	component = accessDir.AddComponent<AJUITutorialAccess>();

		component.Init();
		return component;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		if( m_Init ){
			return;
		}

		m_EndSection = false;
		// プレゼント欄
		m_IconPresent = this.transform.FindChild( "Anchor/Panel/Icon_Triangle_Present" ).gameObject;
		m_IconGetPresent = this.transform.FindChild( "Anchor/Panel/Icon_Triangle_GetPresent" ).gameObject;
		// フレンド欄
		m_IconFriend = this.transform.FindChild( "Anchor/Panel/Icon_Triangle_Friend" ).gameObject;
		m_IconSearchFriend = this.transform.FindChild( "Anchor/Panel/Icon_Triangle_SurchFriend" ).gameObject;
		// 自動設定は共通で使用
		m_IconAuto = this.transform.FindChild( "Anchor/Panel/Icon_Triangle_Kettei" ).gameObject;
		
		// 非表示設定
		Invalid();

		m_Init = true;
	}

	/// <summary>
	/// 無効化
	/// </summary>
	public void Invalid()
	{
		// プレゼント欄
		m_IconPresent.SetActive( false );
		// These calls need Init to have filled the fields first. Before that they throw
		// NullReferenceException.
		m_IconGetPresent.SetActive( false );
		// フレンド欄
		m_IconFriend.SetActive( false );
		m_IconSearchFriend.SetActive( false );
		m_IconAuto.SetActive( false );
	}

	/// <summary>
	/// 表示
	/// </summary>
	/// <param name="disp">表示フラグ</param>
	public void Disp( bool disp )
	{
		// Only true does anything. False leaves the stored values and the indicators untouched.
		if( disp ){
			m_EventID = TutorialMng.Inst.Friend.TutorialEventID;
			m_TutorialStep = (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Friend.TutorialStep;
			m_EndSection = false;
			Invalid();
		}
	}

	/// <summary>
	/// セクション終了確認
	/// </summary>
	/// <returns>終了確認</returns>
	public bool EndSection()
	{
		return m_EndSection;
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void StartEvent( int eventID, System.Action didEnd )
	{
		if( didEnd != null ){
			// A null callback skips the subscription, but the event still opens. Subscriptions are
			// added with += and are not removed here.
			EventStage.Inst.DidClose += didEnd;
		}
		EventStage.Inst.Open( eventID, EventStage.ECloseMode.eAuto );
	}
}
