/*
 * Drives a scrolling info bar of news lines that changes with the game's progress. Init must run
 * before any other call: it caches the scroll component, records and rescales the clip width, and
 * clears the labels. Each SetRecent variant picks a mode, raises isRecent, rebuilds the labels
 * from the game managers, and then positions the text. Update advances the scroll every frame and,
 * in recent mode, saves the remaining range per mode in static storage shared by every instance.
 * That saved range lets a later rebuild for the same mode resume mid-scroll instead of starting
 * over.
 */
using UnityEngine;
using System.Collections.Generic;

//======================================================================================
/*!
@brief	ゲームの進捗に合わせてユーザーへの近況報告を行う	
*/
//======================================================================================
public class UIInfobarRecent : MonoBehaviour
{
    //近況報告無しの設定はキーテキストを空白に
    private static readonly string cInvalidText = string.Empty;

	/// <summary>
	/// Set by the SetRecent variants and cleared by Init; only when it is true does Update record
	/// offsets and ScrollSettings use them.
	/// </summary>
	private bool isRecent;
	private float m_PanelW;
	private UIInfobarScroll m_TextScroll;


	private enum EMode
	{
		eHome,
		eHuntSelect,
		eQuest,
		eMax,
	}

	private EMode m_mode;
	/// <summary>
	/// Static, so it is shared by every instance; it is indexed by mode, and -1 means no offset has
	/// been recorded yet.
	/// </summary>
	private static float[] _AnimOffset = new float[(int)EMode.eMax];
	/// <summary>
	/// Ensures the -1 fill happens only on the first Start, so later instances keep offsets
	/// recorded by earlier ones.
	/// </summary>
	private static bool frontSetted = false;

    //! 初期化
    public void Init()
    {
		UIAnchor recentAnchor = transform.FindChild("Left_Anchor_Recent").GetComponent<UIAnchor>();
		m_TextScroll = gameObject.GetComponent<UIInfobarScroll>();
		m_TextScroll.Init();
		// クリッピングパネル取得
		UIPanel panel = recentAnchor.GetComponentInChildren<UIPanel>();	
		// クリッピング幅を取得
		m_PanelW = panel.clipRange.z;
		// クリッピング調整（現在表示されているUIのcalcAbsoluteWidgetの後にやると倍率狂って見えちゃう・・・）
		ScalingRecentView(panel);
        SetText( cInvalidText, true );	// とりあえず消しとく
        // 初期化
		isRecent = false;
    }

	//! 表示するテキストを指定
	public void SetText(string text, bool isReset=false, bool isAdd=false, bool isEncoding=true)
	{
		UILocalize txt = m_TextScroll.FindToKey(text);
		// A label already holding this key is left untouched unless isReset is true, so repeated
		// calls do not restart the scroll.
		if (!isReset && txt != null)		// 例外
			return;

		// 存在するラベルならリセットする
		if (txt != null)
		{
			// An existing label is relocalized in place rather than rebuilt.
			txt.key = text;
			txt.Localize();
		}
		else
		{
			// リセット
			if (!isAdd)
				m_TextScroll.Clear();

			// 改行コードでセパレータして追加する
			string[] sep = text.Split('\n');
			// For "A\n\nB" the split gives "A", "" and "B"; the empty piece is skipped and two
			// labels are added, after the old ones only when isAdd is true.
			foreach (string sepTex in sep)
			{
				if (string.IsNullOrEmpty(sepTex))
					continue;
				m_TextScroll.AddChildLabel(sepTex, isEncoding);
			}
		}
		// スクロールの設定
		ScrollSettings();
	}

	// スクロールの設定をする（共通処理）
	private void ScrollSettings()
	{
		// ラベルを整理する
		m_TextScroll.ResetLabelPos();
		//最初からマイナスになるEventText置く場所がない
		if (!isRecent || _AnimOffset[(int)m_mode] < 0)
			m_TextScroll.ResetTextPos(0);			// テキスト待機
		else
			m_TextScroll.ResetTextPos(Mathf.Max(m_TextScroll.GetTextWidthThis() - _AnimOffset[(int)m_mode] , 0));			// テキスト待機
	}

	//! 近況告知の置き換え文字列を指定
	public void Replace(string target, string replace)
	{
		m_TextScroll.Replace(target, replace);
	}

	//! 近況告知FormatでString.Formatを使用して埋め込み
	public void Format(params object[] args)
	{
		m_TextScroll.Format(args);
	}
	
    //! ホームの近況を表示
    public void SetRecent()
    {
		// The mode is set before the text rebuild because ScrollSettings reads the saved offset
		// for m_mode.
		m_mode = EMode.eHome;
        isRecent = true;
        //--- 近況文章の設定 ---//
        SetRecentText();
    }
	//! ハントクエスト選択近況を表示
	public void SetRecentForHuntSelect()
	{
		m_mode = EMode.eHuntSelect;
		isRecent = true;
		//--- 近況文章の設定 ---//
		SetRecentTextForHuntSelect();
	}
	//! クエスト近況を表示
	public void SetRecentForHuntQuest()
	{
		m_mode = EMode.eQuest;
		isRecent = true;
		//--- 近況文章の設定 ---//
		SetRecentTextForQuest();
	}

	void Start()
	{
		if (!frontSetted) {
			for (int ii=0;ii<(int)EMode.eMax;ii++) {
				// A negative value makes ScrollSettings start the text at 0 until Update has
				// recorded a real offset.
				_AnimOffset[ii]=-1;
			}
			frontSetted = true;
		}
	}

    void Update()
    {
        // テキストスクロール
		if (!m_TextScroll.UpdateScroll())
		{
			if(isRecent)
			{
				// While UpdateScroll returns false, the remaining range is saved here; a later
				// rebuild starts at max(text width - saved, 0), e.g. 800 - 300 = 500.
				_AnimOffset[(int)m_mode] = m_TextScroll.GetRestRange();
			}

			return;
		}
		//表示すべきRecentがなくなったら、完了
        if (!isRecent) {
            // When UpdateScroll returns true, the position resets to 0 and the scroll starts
            // again; this happens whether or not isRecent is set.
            m_TextScroll.ResetTextPos(0);			// テキスト待機
            return;
		}
		else if (isRecent) {		
        	// 動き終わったらループ
            m_TextScroll.ResetTextPos(0);			// テキスト待機
        }
    }

	// 近況告知ビューの拡大縮小の設定
	// ※OrthoCam.cs参照
	private void ScalingRecentView(UIPanel panel)
	{
		// With a 1136x640 screen, wUnit = 1 and the scale is 1136/960 ≈ 1.183; unsupported aspect
		// ratios are multiplied further by GetScale.
		float aspectScale = 1.0f;
		// サポートしている解像度比率の場合
		if (!NGUIUtilAspectCheck.CheckInvalid())
		{
			// 画面高さを 640 単位として、
			float wUnit = 640 / (float)Screen.height;
			// 画面幅が 960 単位相当になるように拡大縮小する。
			aspectScale = (float)Screen.width * wUnit / 960.0f;
		}
		else
		{
			// 画面高さを 640 単位として、
			float wUnit = 640 / (float)Screen.height;
			// 画面幅が 960 単位相当になるように拡大縮小する。
			aspectScale = (float)Screen.width * wUnit / 960.0f;
			// サポートしていない解像度比率の場合は、倍率計算をする。
			aspectScale *= NGUIUtilAspectCheck.GetScale();
		}

		// クリッピングサイズ設定
		float aspectPanelW = m_PanelW * aspectScale;
		// The clip centre x is half the new width, so the left edge stays at the panel origin; the
		// y centre and the height are kept. For example, a width of 400 × 1.183 gives 473.3,
		// centred at 236.7.
		panel.clipRange = new Vector4(aspectPanelW * 0.5f, panel.clipRange.y, aspectPanelW, panel.clipRange.w);
	}


	// クエストの近況を取得する
	private string GetQuestRecent(QuestInfo info)
	{
		if (info == null || !info.EndTimer.isValid)
			return string.Empty;

		List<string> param = new List<string>();

		// クエスト名を取得する
		if (info.IsCampaign)		// キャンペーン
		{
			param.Add(LocalizeName.CampaignQuestTitle(info.ID));
		}
		else
			param.Add(LocalizeName.QuestTitle(info.ID));

		CountDownTimer timer = info.EndTimer;
		param.Add(timer.Month.ToString());
		param.Add(timer.Day.ToString());
		param.Add(timer.Hour.ToString());
		param.Add(timer.Min.ToString());
		// Format arguments are {0} quest title, {1} month, {2} day, {3} hour and {4} minute of the
		// end timer.
		return string.Format(Localization.Localize("RECENT_QUEST_TIMEOUT_00"), param.ToArray());	
	}

	// テキスト追加
	private void AddText(ref string text, string key, bool isEncoding=true)
	{
		// The key is translated first, and an empty translation adds no label.
		string translateText = Localization.Localize(key);
		if (string.IsNullOrEmpty(translateText))
			return;

		m_TextScroll.AddChildLabel(translateText, isEncoding);
	}
	
	// 近況テキストの設定
	private void SetRecentText()
	{
		string text = string.Empty;

		// リセット
		m_TextScroll.Clear();

		//--- 近況文章の設定 ---//
		if (GameMng.Inst.RecentMng.isArena)
		{
			// Labels appear in this order: arena, campaign, hunt deadline, mission deadline,
			// recent infos, then campaign activities.
			AddText(ref text, LocalizeName.ColossumEventMessageKey(GameMng.Inst.RecentMng.ArenaId));
		}
		if (GameMng.Inst.RecentMng.isCampaign)
		{
			AddText(ref text, LocalizeName.CampaignEventMessageKey(GameMng.Inst.RecentMng.CampaignId));
		}
		// ハントイベント
		AddText(ref text, GetQuestRecent(GameMng.Inst.QuestMng.QuestInfoMng.GetExecQuestByType(QuestDefine.EType.eHunt)));
		AddText(ref text, GetQuestRecent(GameMng.Inst.QuestMng.QuestInfoMng.GetExecQuestByType(QuestDefine.EType.eMission)));

		{
			RecentInfo info;
			int i = 0;
			// Reads indices from 0 upward until GetRecentInfo returns null.
			while ((info = GameMng.Inst.RecentMng.GetRecentInfo(i++)) != null)
			{
				// False is forwarded to AddChildLabel as its encoding flag.
				AddText(ref text, info.PerfectText, false);
			}
		}

		{
			CampaignActivityInfo info;
			int i = 0;
			while ((info = GameMng.Inst.PlayerInfo.Campaign.Activity.GetInfo(i++)) != null)
			{
				AddText(ref text, info.Text, false);
			}

		}
		// スクロールの設定
		ScrollSettings();
	}
	// 近況テキストの設定
	private void SetRecentTextForHuntSelect()
	{
		string text = string.Empty;

		// リセット
		m_TextScroll.Clear();

		//--- 近況文章の設定 ---//
		HuntStageInfo[] huntEvents = GameMng.Inst.HuntInfo.ActiveHuntEventList; 
		if (huntEvents != null) 
		{
			for (int i=0; i < huntEvents.Length;i++)
		    {
		      	// The key uses HuntID in lowercase hex, e.g. 26 gives
		      	// "RECENT_FIX_EVENTHUNT_HS_1a"; the quest variant below uses the "_Q_" prefix
		      	// instead.
		      	AddText(ref text, "RECENT_FIX_EVENTHUNT_HS_"+huntEvents[i].HuntID.ToString("x"));
		    }
		}
		// スクロールの設定
		ScrollSettings();
	}

	// 近況テキストの設定
	private void SetRecentTextForQuest()
	{
		string text = string.Empty;

		// リセット
		m_TextScroll.Clear();

		//--- 近況文章の設定 ---//
		HuntStageInfo[] huntEvents = GameMng.Inst.HuntInfo.ActiveHuntEventList; 
		if (huntEvents != null) 
		{
			for (int i=0; i < huntEvents.Length;i++)
			{
				AddText(ref text, "RECENT_FIX_EVENTHUNT_Q_"+huntEvents[i].HuntID.ToString("x"));
			}
		}
		// スクロールの設定
		ScrollSettings();
	}



};
