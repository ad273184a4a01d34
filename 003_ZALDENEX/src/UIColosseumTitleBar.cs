/*
 * Builds and runs the colosseum title bar. Open instantiates the prefab, and Init fills the MCView
 * label and sprite lookups, saves the tally sprites' prefab positions, may move the title art onto
 * the banner atlas, lays out the parts for the current ColosseumMng.State and fades the bar in.
 * SetMiddle and SetEnd set the two flags that decide whether Update rewrites each countdown every
 * frame through one shared formatter. SetPlayerList slides and fades part of the bar out.
 */
using System;
using UnityEngine;

public class UIColosseumTitleBar : MCView, IDisposable
{
	private UISprite	m_UISpriteTitle;
	private UISprite	m_UISpriteHolding;
	
	/// <summary>
	/// These are the prefab x positions of the tally background and text. SetAddUp mirrors from
	/// these saved values, so repeated calls land on the same spot instead of flipping back and
	/// forth.
	/// </summary>
	private float		m_SyukeityuPosX1;
	private float		m_SyukeityuPosX2;

	/// <summary>
	/// These are the per-frame refresh switches for the two countdowns. Update formats a countdown
	/// only while its flag is true.
	/// </summary>
	private	bool	m_MiddleTimeDisp;
	private	bool	m_EndTimeDisp;

	private static readonly  float FRAME_OUT_DURATION=0.5f;
	private static readonly  float FRAME_OUT_OFS_Y=120.0f;

	/// <summary>
	/// Init runs before this returns, so the caller gets a bar that is already laid out. With
	/// isTutorial true, the prefab's own title art is kept.
	/// </summary>
	public static UIColosseumTitleBar Open(bool isTutorial)
	{
		GameObject go = Instantiate(MCSceneAssets.Load(PrefabRoot.BoneyardLoc+"UIColTitle")) as GameObject;
		UIColosseumTitleBar Script = go.AddComponent<UIColosseumTitleBar>();
		
		Script.Init(isTutorial);
		
		return Script;
	}
	
	public void Dispose()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
	
	/// <summary>
	/// Detaches the title sprite's atlas, which may be the banner atlas, before the base cleanup
	/// runs.
	/// </summary>
	protected override void OnDestroy()
	{
		if (m_UISpriteTitle != null)
		{
			m_UISpriteTitle.atlas	= null;
		}
		
		base.OnDestroy();
	}
	
	/// <summary>
	/// プレイヤーリストボタンが押された時の表示切り替え
	/// </summary>
	public void SetPlayerList()
	{
		// The holding text and the time-limit block each get a 120-unit upward slide and a fade
		// from 1 to 0. All four tweens start together and last FRAME_OUT_DURATION.
		GameObject goLabelMiddle	= transform.FindChild("Panel/TimeLimit_Anchor/TimeLimit").gameObject;
		
		SetTweenPos(m_UISpriteHolding.gameObject);
		SetTweenPos(goLabelMiddle);
		SetTweenAlp(m_UISpriteHolding.gameObject);
		SetTweenAlp(transform.FindChild("Panel/TimeLimit_Anchor/TimeLimit").gameObject);
	}

	private void Update()
	{
		UpdateTimer();
	}
	
	private void Init(bool isTutorial)
	{
		// ラベル取得
		InitInternalLabel(false);
		
		// スプライト取得
		InitInternalSprite();

		// These reads must come before UpdateState, because its eClose branch moves the same
		// sprites.
		m_SyukeityuPosX1	= Sprites["Syuukeityu_BG"].gameObject.transform.localPosition.x;
		m_SyukeityuPosX2	= Sprites["Text_Shuukeityu"].gameObject.transform.localPosition.x;

		m_UISpriteTitle		= transform.FindChild("Panel/WindowColosseumTitle/Coliseum_Title").gameObject.GetComponent<UISprite>();
		m_UISpriteHolding	= transform.FindChild("Panel/WindowColosseumTitle/Text_Holding").gameObject.GetComponent<UISprite>();
		
		// コロシアムのチュートリアル時はDLしているバナー画像に切り替えない
		if(!isTutorial)
		{
			UpdateColosseumTitle();
		}
		
		UpdateState();
		
		AlphaIn();
	}
	
	private void UpdateColosseumTitle()
	{
		// On a successful load with a non-null atlas, both sprites are pointed at the banner
		// atlas, and their sprite names and scales are put back afterwards. So only the art behind
		// the same names changes, and a failed load leaves the prefab art in place. The holding
		// sprite then goes through MakePixelPerfect.
		ZALDENEXApp.SharedInstance.BannerAsset.LoadFromLocal(BannerAssetManager.EBanner.eColosseum, (bool success, UIAtlas atlas)=>
		{
			if(success && atlas != null)
			{
				//現在表示しているスプライトの情報を取っておく
				string currentName= m_UISpriteTitle.spriteName;
				string currentName2= m_UISpriteHolding.spriteName;
				Vector3 currentSize = m_UISpriteTitle.gameObject.transform.localScale;
				Vector3 currentSize2 = m_UISpriteHolding.gameObject.transform.localScale;
				//同じスプライト名が入っていれば表示が変わる筈
				m_UISpriteTitle.atlas = atlas;
				m_UISpriteTitle.spriteName = currentName;
				m_UISpriteTitle.gameObject.transform.localScale = currentSize;
				
				m_UISpriteHolding.atlas = atlas;
				m_UISpriteHolding.spriteName = currentName2;
				m_UISpriteHolding.gameObject.transform.localScale = currentSize2;
				m_UISpriteHolding.MakePixelPerfect();
			}
		});
	}

	/// <summary>
	/// ゲームの状態に合わせて表示を切り替える
	/// </summary>
	private void UpdateState()
	{
		// Maps the state to the visible parts. eFirst shows live mid-point and end countdowns.
		// eHalfTime shows the mid-point caption, the tally badge and the end countdown. eSecond
		// shows the end countdown plus either the no-entry badge or the interim grade. eClose
		// shows dashed mid-point labels and a mirrored tally badge, with no end countdown. An
		// unlisted state leaves the layout as it was.
		TimeLimitCounter	endTime;
		int					myRank;

		endTime	= GameMng.Inst.ColosseumMng.SecondEnd;
		myRank	= -1;

		switch(GameMng.Inst.ColosseumMng.State)
		{
			// 開催中 リーグ公開前
		case ColosseumDefine.EState.eFirst:
			SetMiddle(true,true,true);
			SetAddUp(false);
			SetNoEntry(false);

			SetEnd(true,true,endTime);
			SetEvaluation(false);

			break;

			// 開催中 リーグ公開後
		case ColosseumDefine.EState.eHalfTime:
			SetMiddle(true);
			SetAddUp(true);
			SetNoEntry(false);
			
			SetEnd(true,true,endTime);
			SetEvaluation(false);
	
			break;

			// 決戦期間
		case ColosseumDefine.EState.eSecond:

			// A first-stage rank below 1, such as 0 or -1, counts as not qualified, so the
			// no-entry badge is shown instead of the grade.
			myRank	= GameMng.Inst.ColosseumMng.GetFirstRank();
			if(myRank < 1)
			{
				SetMiddle(true);
				SetAddUp(false);
				SetNoEntry(true);
				
				SetEnd(true,true,endTime);
				SetEvaluation(false);
			}
			else
			{
				SetMiddle(false);
				SetAddUp(false);
				SetNoEntry(false);
				
				SetEnd(true,true,endTime);
				SetEvaluation(true,myRank);
			}
			break;

			// 集計中
		case ColosseumDefine.EState.eClose:
			// With dateDisp true and date false, the mid-point labels show dashes and their
			// per-frame refresh stays off.
			SetMiddle(true,true);
			SetAddUp(true,true);
			SetNoEntry(false);
			
			SetEnd(false);
			SetEvaluation(false);
			break;
		}

		// Fills the enabled countdowns at once, without waiting for the first Update.
		UpdateTimer();
	}

	/// <summary>
	/// タイマー表示 更新
	/// </summary>
	private void UpdateTimer()
	{
		UpdateMiddleTimer();
		UpdateEndTimer();
	}

	/// <summary>
	/// 途中経過までの時間
	/// </summary>
	private void UpdateMiddleTimer()
	{
		if(m_MiddleTimeDisp)
		{
			UpdateTimerCommon(GameMng.Inst.ColosseumMng.FirstEnd,Labels["Label_Middle_Dey"],Labels["Label_Middle_TimeL"],Labels["Label_Middle_TimeR"]);
		}
	}

	/// <summary>
	/// 終了までの時間
	/// </summary>
	private void UpdateEndTimer()
	{
		if(m_EndTimeDisp)
		{
			UpdateTimerCommon(GameMng.Inst.ColosseumMng.SecondEnd,Labels["Label_End_Dey"],Labels["Label_End_TimeL"],Labels["Label_End_TimeR"]);
		}
	}

	/// <summary>
	/// 時間内容 更新
	/// </summary>
	private void UpdateTimerCommon(TimeLimitCounter timer,UILabel date,UILabel time,UILabel sec)
	{
		// Writes days, then hours and minutes, or seconds in the last minute. For example, 2 days
		// 5 h 7 min gives "2日" or "2d", then "05" and "07", with no blinking. With 42 s left,
		// English shows "0d", an empty middle label and "42sec.", and both labels blink. An
		// invalid timer shows zeros and blinks.
		bool	isJapanese	= (Localization.instance.StartingLanguage == NCLanguage.Japanese);
		
		if(timer.isValid)
		{
			date.text = timer.RestDay.ToString() + (isJapanese ? "日" : "d");

			// 残り1分未満
			if(timer.RestDay == 0 && timer.RestHour == 0 && timer.RestMin == 0 && timer.RestSec > 0)
			{
				// RestHour is 0 on this branch, so the middle label reads "00". A valid timer at
				// exactly 0 s misses this branch and shows "00" "00" without blinking.
				time.text = timer.RestHour.ToString("00");
				sec.text  = timer.RestSec.ToString("00");

				// 英語だった場合
				if(!isJapanese)
				{
					time.text = string.Empty;
					sec.text += "sec.";
				}
				
				SetTimeLimitEffect(true, time, sec);
			}
			else
			{
				time.text = timer.RestHour.ToString("00");
				sec.text  = timer.RestMin.ToString("00");
				SetTimeLimitEffect(false, time, sec);
			}
		}
		else
		{
			date.text	= (isJapanese ? "0日" : "0d");
			time.text	= "00";
			sec.text	= "00";
			SetTimeLimitEffect(true, time, sec);
		}
	}

	/// <summary>
	/// 終盤エフェクト付与切り替え
	/// </summary>
	private void SetTimeLimitEffect(bool isLimit, UILabel time, UILabel sec)
	{
		// Only the time label's TweenAlpha is checked, and the sec label's is taken to match it;
		// the writes are skipped when nothing would change. Both labels need a TweenAlpha
		// component.
		if(time.GetComponent<TweenAlpha>().enabled == isLimit)
		{
			return;
		}
		
		time.GetComponent<TweenAlpha>().enabled	= isLimit;
		sec.GetComponent<TweenAlpha>().enabled	= isLimit;
	}

	/// <summary>
	/// 途中経過までの時間を表示する
	/// </summary>
	private void SetMiddle(bool disp, bool dateDisp = false, bool date = false, TimeLimitCounter hStart = null)
	{
		// Cleared first, so Update refreshes this countdown only while a real date is shown.
		m_MiddleTimeDisp = false;

		// disp shows the caption sprite, and dateDisp adds the day and time labels. date then
		// chooses a live countdown, which sets the flag and fills the labels at once, over dash
		// placeholders.
		bool	isJapanese	= (Localization.instance.StartingLanguage == NCLanguage.Japanese);

		if(disp)
		{
			Sprites["Text_CountDown_Middle"].enabled	= true;
			if(dateDisp)
			{
				m_MiddleTimeDisp = date;

				Labels["Label_Middle_Dey"].enabled		= true;
				Labels["Label_Middle_TimeL"].enabled	= true;
				Labels["Label_Middle_TimeR"].enabled	= true;
				
				// When FirstEnd.isRestSec is true, the caption is kept only in Japanese, because
				// the English seconds label gets its own "sec." suffix in UpdateTimerCommon.
				if(!GameMng.Inst.ColosseumMng.FirstEnd.isRestSec)
				{
					Labels["Text_Middle_Time"].enabled	= true;
				}
				else
				{
					Labels["Text_Middle_Time"].enabled	= isJapanese;
				}
				
				if(date)
				{
					UpdateMiddleTimer();
				}
				else
				{
					if(isJapanese)
					{
						Labels["Label_Middle_Dey"].text		= "-日";
						Labels["Label_Middle_TimeL"].text	= "--";
						Labels["Label_Middle_TimeR"].text	= "--";
					}
					else
					{
						Labels["Label_Middle_Dey"].text		= "--d";
						Labels["Label_Middle_TimeL"].text	= "--";
						Labels["Label_Middle_TimeR"].text	= "--";
					}
				}
			}
			else
			{
				Labels["Label_Middle_Dey"].enabled		= false;
				Labels["Label_Middle_TimeL"].enabled	= false;
				Labels["Label_Middle_TimeR"].enabled	= false;
				
				Labels["Text_Middle_Time"].enabled		= false;
			}
			
		}
		else
		{
			Sprites["Text_CountDown_Middle"].enabled	= false;

			Labels["Label_Middle_Dey"].enabled			= false;
			Labels["Label_Middle_TimeL"].enabled		= false;
			Labels["Label_Middle_TimeR"].enabled		= false;

	
			Labels["Text_Middle_Time"].enabled			= false;
		}
	}
	
	/// <summary>
	/// 出場不可表示
	/// </summary>
	private void SetNoEntry(bool disp)
	{
		Sprites["Husanka_BG"].enabled	= disp;
		Sprites["Text_Husanka"].enabled	= disp;
	}

	/// <summary>
	/// 集計中表示
	/// </summary>
	private void SetAddUp(bool disp, bool right = false)
	{
		// With right true, both sprites move to the negated prefab x, so -180 becomes 180. Hiding
		// them does not move them back.
		if(disp)
		{

			Sprites["Syuukeityu_BG"].enabled	= true;
			Sprites["Text_Shuukeityu"].enabled	= true;
			
			if(right)
			{
				Vector3	pos;

				pos						= Sprites["Syuukeityu_BG"].gameObject.transform.localPosition;
				pos.x					= m_SyukeityuPosX1 * -1.0f;
				Sprites["Syuukeityu_BG"].gameObject.transform.localPosition = pos;

				pos						= Sprites["Text_Shuukeityu"].gameObject.transform.localPosition;
				pos.x					= m_SyukeityuPosX2 * -1.0f;
				Sprites["Text_Shuukeityu"].gameObject.transform.localPosition = pos;
			}
		}
		else
		{
			Sprites["Syuukeityu_BG"].enabled	= false;
			Sprites["Text_Shuukeityu"].enabled	= false;
		}
	}

	/// <summary>
	/// 終了時刻表示
	/// </summary>
	private void SetEnd(bool disp, bool date = false, TimeLimitCounter timer = null)
	{
		// Unlike SetMiddle, there is no caption sprite here, and date alone turns on the per-frame
		// refresh.
		m_EndTimeDisp = false;

		bool	isJapanese	= (Localization.instance.StartingLanguage == NCLanguage.Japanese);

		if(disp)
		{
			Labels["Label_End_Dey"].enabled			= true;
			Labels["Label_End_TimeL"].enabled		= true;
			Labels["Label_End_TimeR"].enabled		= true;
					
			if(!GameMng.Inst.ColosseumMng.SecondEnd.isRestSec)
			{
				Labels["Text_End_Time"].enabled		= true;
			}
			else
			{
				Labels["Text_End_Time"].enabled		= isJapanese;
			}
			
			if(date)
			{
				m_EndTimeDisp = true;
				UpdateEndTimer();
			}
			else
			{
				Labels["Label_End_Dey"].text			= "-日";
				Labels["Label_End_TimeL"].text			= "--";
				Labels["Label_End_TimeR"].text			= "--";
			}
		}
		else
		{
			Labels["Label_End_Dey"].enabled			= false;
			Labels["Label_End_TimeL"].enabled		= false;
			Labels["Label_End_TimeR"].enabled		= false;

			Labels["Text_End_Time"].enabled			= false;
		}
	}

	/// <summary>
	/// 中間評価表示
	/// </summary>
	private void SetEvaluation(bool disp, int rank = 0)
	{
		// The sprite name is "Rank_" plus the judge computed for the joined league, and
		// MakePixelPerfect then sizes the sprite to that image.
		if(disp)
		{
			Sprites["Text_TyuukanHyouka"].enabled	= true;
			Sprites["Rank"].enabled					= true;

			Sprites["Rank"].spriteName				= "Rank_" + GameMng.Inst.ColosseumMng.GetJudge(GameMng.Inst.ColosseumMng.GetJoinLeagueInfo(),true);
			Sprites["Rank"].MakePixelPerfect();
		}
		else
		{
			Sprites["Text_TyuukanHyouka"].enabled	= false;
			Sprites["Rank"].enabled					= false;
		}
	}
	
	private void SetTweenPos(GameObject obj)
	{
		// Slides from the object's current position to 120 units above it, so a second call starts
		// from the raised position.
		Vector3						srcPos=obj.transform.localPosition;
		Vector3						dstPos=srcPos+new Vector3(0,FRAME_OUT_OFS_Y,0);
		
		TweenPosition				tp=TweenAnim.GetTP(obj);
		tp.method					= UITweener.Method.EaseIn;
		// The keys at (0,0), (0.2,0.4) and (1,1) put about 40% of the travel into the first 20% of
		// the time, and SmoothTangents reshapes the middle key.
		tp.animationCurve			= new AnimationCurve( new Keyframe[]{new Keyframe(0.0f,0.0f,0.0f,2.0f),new Keyframe(0.2f,0.4f,1.0f,1.0f),new Keyframe(1.0f,1.0f,0.0f,0.0f)});
		tp.animationCurve.SmoothTangents(1,0.0f);
		tp.ignoreTimeScale			= true;
		tp.delay					= 0.0f;
		tp.duration					= FRAME_OUT_DURATION;
		tp.from						= srcPos;
		tp.to						= dstPos;
		
		TweenAnim.Play(tp,true);
	}

	private void SetTweenAlp(GameObject obj)
	{
		// Uses the same curve and duration as SetTweenPos, so the fade and the slide finish
		// together.
		TweenAlpha					ta=TweenAnim.GetTA(obj);
		ta.method					= UITweener.Method.EaseIn;
		ta.animationCurve			= new AnimationCurve( new Keyframe[]{new Keyframe(0.0f,0.0f,0.0f,2.0f),new Keyframe(0.2f,0.4f,1.0f,1.0f),new Keyframe(1.0f,1.0f,0.0f,0.0f)});
		ta.animationCurve.SmoothTangents(1,0.0f);
		ta.ignoreTimeScale			= true;
		ta.delay					= 0.0f;
		ta.duration					= FRAME_OUT_DURATION;
		ta.from						= 1.0f;
		ta.to						= 0.0f;
		
		TweenAnim.Play(ta,true);
	}
	
	private void AlphaIn()
	{
		// Fades in both the root object and the title window with the same ColosseumDefine delay
		// and duration.
		TweenAnim.AlphaIn(gameObject,ColosseumDefine.TITLE_OPEN_DELAY,ColosseumDefine.TITLE_OPEN_DURATION);
		TweenAnim.AlphaIn(transform.FindChild("Panel/WindowColosseumTitle").gameObject,ColosseumDefine.TITLE_OPEN_DELAY,ColosseumDefine.TITLE_OPEN_DURATION);
	}
}
