/*
 * Drives one field button in the hunt selection list. UpdateInfo stores the stage and refreshes
 * its title, lock state, quest icons, event marks and ticker frame, and shows or hides the fever
 * probability overlay. A click reports either a fixed destination id or, for unlocked stages only,
 * the stage's hunt id through the callback given to Init. Each frame, Update scrolls the ticker
 * and hides the overlay once the stage's fever stops being valid. The nested Probabilities class
 * owns the overlay's sprites and tweens; Init must run before any display or fever call, and the
 * fever coroutines add temporary tweens to stage the reveal.
 */
using System.Collections;
using UnityEngine;
using System;

public class UIHuntFieldButton : MonoBehaviour
{
	/// <summary>
	/// Fixed id reported by OnClick_MoveFocus. It comes from the inspector, not from the stage.
	/// </summary>
	[SerializeField]
	private int _Destination;
	[SerializeField]
	private UISprite _FieldTitle;
	[SerializeField]
	private UIHuntFieldState_Unlock _Unlock;
	[SerializeField]
	private UISprite _icnQuest;				// テンプレートイベント
	[SerializeField]
	private UISprite _icnEvQuest;			// クエストのイベント
	[SerializeField]
	private UISprite _icnTeam;
	[SerializeField]
	private UISprite _bgEvent;
	[SerializeField]
	private UISprite _icnEvent;
	[SerializeField]
	private UISprite _bgReccomend;
	[SerializeField]
	private UIInfobarScroll _scrollInfo;

	[SerializeField]
	private Probabilities _probability;

	private System.Action<int> m_DidSelect;
	private HuntStageInfo m_Info;
	/// <summary>
	/// True when the stage has ticker ids and the tutorial is over. ViewReccomend builds labels
	/// only then.
	/// </summary>
	private bool m_isTicker;

	/// <summary>
	/// Records whether the fever was valid at the last UpdateInfo, so Update hides the overlay
	/// once, when it becomes invalid.
	/// </summary>
	private bool m_isFever;


	public void Init(System.Action<int> callbackSelected)
	{
		m_DidSelect = callbackSelected;
		_scrollInfo.Init(null);
		
		_probability.Init();
	}

	public void UpdateInfo(HuntStageInfo info)
	{
		m_Info = info;

		this.UpdateDisplay(info);
		// The overlay shows only for a valid fever whose effect has not been played yet.
		if (!info.Fever.isValid || info.Fever.isEffect)
		{
			_probability.Undisp();
		}
		else
		{
			_probability.DisplayUI();
		}
		m_isFever = m_Info.Fever.isValid;
	}

	public void PlayFever()
	{
		_probability.PlayFever();
	}
	
	/// <summary>
	/// Fades the frame in over time seconds, then starts its regular tweens.
	/// </summary>
	public IEnumerator PlayFever_Wait(float time)
	{
		_probability.PlayFever_appearFrame(time);
		yield return new WaitForSeconds(time);
		_probability.PlayFever_displayFrame();
	}

	/// <summary>
	/// The text fades out and back in over 0.25 s each, half a second in total, before didEnd runs.
	/// </summary>
	public IEnumerator PlayFever_Complete(System.Action didEnd)
	{
		_probability.Fadeout_FeverText(0.25f);
		yield return new WaitForSeconds(0.25f);
		_probability.FadeIn_FeverText(0.25f);
		yield return new WaitForSeconds(0.25f);
		if(didEnd != null) { didEnd(); }
	}

	private void UpdateDisplay(HuntStageInfo info)
	{
		// フィールド名を変更
		_FieldTitle.spriteName = Localization.Localize("TEX_HUNT_SELECT_TITLE_" + info.HuntID.ToString("x8"));
		_FieldTitle.MakePixelPerfect();
		// 画像に文字が書き込まれていない場合は次のフレームで_FieldTitle.MakePixelPerfect();を呼出し直す
		if(!_FieldTitle.isValid)
		{
			// If the sprite is not valid yet, a coroutine checks each frame until it is and then
			// sizes it again.
			StartCoroutine(LateMakePixelPerfect());
		}

		// 開放状態を更新
		_Unlock.UpdateState(info);

		// クエスト受注状態の更新
		this.UpdateDisplay_Quest(info);

		// イベント所持の反映
		this.UpdateDisplay_Event(info.isLimited);

		this.UpdateDisplay_Reccomend(info);
	}

	private IEnumerator LateMakePixelPerfect()
	{
		do
		{
			yield return 0;
		}while(!_FieldTitle.isValid);
		
		_FieldTitle.MakePixelPerfect();
	}

	private void UpdateDisplay_Reccomend(HuntStageInfo info)
	{
		// 流しを持っているかチェック
		m_isTicker = info.TickerID.Length > 0;
		// The ticker is suppressed while the tutorial runs.
		m_isTicker &= GameMng.Inst.TutorialMng.IsEnd;

		// 枠は出しとく
		_bgReccomend.alpha = m_isTicker ? 1f : 0f;

		// コンポーネントをクリア
		_scrollInfo.Clear();
	}

	/// <summary>
	/// Labels are added each time this runs. Only UpdateDisplay_Reccomend clears them.
	/// </summary>
	public void ViewReccomend(HuntStageInfo info)
	{
		// 生成にかかるコストを避けるために、フォーカスが当たった時にキャッシュを生成する
		if (!m_isTicker) { return; }

		string[] tickers = info.TickerID;
		foreach(string localizeId in tickers)
		{
			_scrollInfo.AddChildLabel(localizeId, false);
		}
		_scrollInfo.ResetTextPos(0f);
	}

	private void UpdateDisplay_Event(bool isEvent)
	{
		float alpha = isEvent ? 1f : 0f;
		_bgEvent.alpha = alpha;
		_icnEvent.alpha = alpha;
	}

	private void UpdateDisplay_Quest(HuntStageInfo info)
	{
		// 受けているクエストがどのハントステージに関連しているかを取得
		QuestInfo quest = GameMng.Inst.PlayerInfo.Campaign.GetRecievedQuestByType(QuestDefine.EType.eHunt);
		// Falls back from the campaign quest to the quest manager's received quest, then to a
		// suspended hunt quest.
		if (quest == null) { quest = GameMng.Inst.QuestMng.QuestInfoMng.GetRecievedQuestByType(QuestDefine.EType.eHunt); }
		if (quest == null)
		{
			// ハントチケットを捨てたクエストがあるかもしれない
			quest = GameMng.Inst.QuestMng.QuestInfoMng.GetQuest(QuestDefine.EType.eHunt, new QuestDefine.EState[]{QuestDefine.EState.eSuspend});
		}

		bool isQuest = quest != null && quest.ClrCond_HuntTemplateID == info.HuntID;
		// Event quests are non-campaign quests whose category is eEvStory or later. The three
		// icons below are mutually exclusive, so at most one shows.
		bool isEvent = quest != null && !quest.IsCampaign && ((QuestDefine.ECategory)quest.Category >= QuestDefine.ECategory.eEvStory);
	
		// 受注がない場合は、全部非アクティブ
		_icnQuest.alpha		= isQuest && !quest.IsCampaign && !isEvent ? 1f : 0f;
		_icnEvQuest.alpha	= isQuest && !quest.IsCampaign && isEvent ? 1f : 0f;
		_icnTeam.alpha		= isQuest && quest.IsCampaign ? 1f : 0f;
	}

	private void UpdateFever()
	{
		if (!m_isFever) { return; }

		if(!m_Info.Fever.isValid)
		{
			m_isFever = false;
			_probability.Undisp();
		}
	}

	private void OnClick_MoveFocus()
	{
		if (m_DidSelect != null)
		{
			m_DidSelect(_Destination);
		}
	}

	private void OnClick_SelectField()
	{
		// Locked stages ignore the select click.
		if (!m_Info.IsUnlock())
		{
			return;
		}

		if (m_DidSelect != null)
		{
			m_DidSelect(m_Info.HuntID);
		}
	}

	private void OnDestory()
	{
		m_DidSelect = null;
	}

	private void Start()
	{
	}

	private void Update()
	{
		_scrollInfo.UpdateScroll();
		this.UpdateFever();
	}

	[System.Serializable]
	private class Probabilities
	{
		[SerializeField]
		private UISprite[] _sprEffects = new UISprite[0];
		private TweenAlpha[] _alpEffects;

		[SerializeField]
		private UISprite _sprFrame;
		[SerializeField]
		private UISprite _sprText;
		private TweenAlpha[] _alpUI;

		#region Monobehavior method

		/// <summary>
		/// Must run before any other member, because the tween arrays stay null until then. Sprites
		/// without a TweenAlpha are left out.
		/// </summary>
		public void Init()
		{
			_alpEffects = this.GetAlpha(_sprEffects);
			_alpUI      = this.GetAlpha(_sprFrame, _sprText);
		}

		#endregion

		#region UI Control

		private TweenAlpha[] GetAlpha(params UISprite[] sprites)
		{
			var list = new System.Collections.Generic.List<TweenAlpha>();

			TweenAlpha alp = null;
			foreach(var spr in sprites)
			{
				alp = spr.GetComponent<TweenAlpha>();
				if (alp != null) { list.Add(alp); }
			}

			return list.ToArray();
		}

		private void EnableAlpha(TweenAlpha[] alps)
		{
			foreach(var alp in alps)
			{
				alp.enabled = true;
				alp.Reset();
			}
		}

		private void DisableAlpha(TweenAlpha[] alps)
		{
			foreach(var alp in alps)
			{
				alp.enabled = false;
				alp.Reset();
			}
		}

		private void HideSprite(params UISprite[] sprites)
		{
			foreach(var spr in sprites)
			{
				if (spr != null)
				{
					spr.alpha = 0f;
				}
			}
		}
		
		/// <summary>
		/// UIを消す
		/// </summary>
		public void Undisp()
		{
			// Stops every tween and sets every sprite's alpha to zero.
			this.DisableAlpha(_alpEffects);
			this.DisableAlpha(_alpUI);

			this.HideSprite(_sprEffects);
			this.HideSprite(_sprFrame, _sprText);
		}


		/// <summary>
		/// 確率表示
		/// </summary>
		public void DisplayUI()
		{
			// Hides the effects and starts the frame and text tweens.
			this.DisableAlpha(_alpEffects);
			this.HideSprite(_sprEffects);

			this.EnableAlpha(_alpUI);
		}

		/// <summary>
		/// フィーバーを再生
		/// </summary>
		public void PlayFever()
		{
			TweenScale scl = null;
			TweenAlpha alp = null; 
			foreach(UISprite spr in _sprEffects)
			{
				// Restarts both the scale and the alpha tween on each effect sprite.
				scl = spr.GetComponent<TweenScale>();
				scl.enabled = true; scl.Reset();
				
				alp = spr.GetComponent<TweenAlpha>();
				alp.enabled = true;	alp.Reset();
			}
		}

		public void PlayFever_appearFrame(float duration)
		{
			var alp = this.GetAlpha(_sprFrame);
			// Adds a new TweenAlpha on each call, fading from zero to the frame tween's own start
			// value.
			var tmp = _sprFrame.gameObject.AddComponent<TweenAlpha>();
			tmp.duration = duration;
			tmp.from     = 0f;
			tmp.to       = alp[0].from;
			tmp.Reset();
			tmp.Play(true);
		}

		public void PlayFever_displayFrame()
		{
			var alp = this.GetAlpha(_sprFrame);
			this.EnableAlpha(alp);
		}

		public void Fadeout_FeverText(float time)
		{
			foreach(var alp in _alpEffects)
			{
				alp.enabled = false;
				var tmp = alp.gameObject.AddComponent<TweenAlpha>();
				tmp.style = UITweener.Style.Once;
				tmp.duration = time;
				tmp.enabled = true;
				// Each effect fades out from its own end value to zero on a separate tween, so the
				// original tween settings stay as they are for PlayFever.
				tmp.from = alp.to;
				tmp.to = 0f;
				tmp.Reset();
				tmp.Play(true);
			}
		}

		public void FadeIn_FeverText(float time)
		{
			var alp = _sprText.gameObject.AddComponent<TweenAlpha>();
			alp.style = UITweener.Style.Once;
			alp.duration = time;
			alp.enabled = true;
			alp.from = 0f;
			// Index 1 is the text tween when both the frame and the text have a TweenAlpha,
			// because Init lists the frame first.
			alp.to = _alpUI[1].from;
			alp.Reset();
			alp.Play(true);
		}

		#endregion
	}
}
