/*
 * Plays the merge animation for the sacrifice cards as a step machine driven from Update. SetAnim
 * starts the merge animations and sets how many cards go in. Update then pauses the open
 * animations at set frames, plays one card insert per card, then closes, mixes and reopens. After
 * that it moves the result card to the front with the base tweens, and finally waits for the
 * glitter particles to stop before setting m_bEnd. IsAnim lets callers poll whether the sequence
 * is still running, and SetSkip speeds through it, calling the given action once the card reaches
 * the front.
 */
using UnityEngine;

public class ZMRUIMergeCard : ZMRUICardBase {					// 贄カード

	/// <summary>
	/// Frame at which the mixing pause ends; AnimFrameMng converts frames to seconds at 30 per
	/// second.
	/// </summary>
	private const float ANIM_MIXED_END = 80f;			//外枠混ぜる終了フレーム
	private enum EAnim { eWait															// 待ち
						, eCardIn														// カード投入
						, eClose														// 辞書閉じる
						, eMixed														// 混ざる
						, eSteam														// 蒸気吹く
						, eOpen															// 辞書開く
						, eOutput														// 生贄登場
						, eEffect														// 生贄終了(残るパーティクルを消すまで待つ)
	}

	/// <summary>
	/// Pauses animations at fixed frames. Each Clamp method pins an animation at the frame for its
	/// step and sets its speed to 0, and ResetState resumes it at DEFAULT_ANIM_SPD.
	/// </summary>
	private class AnimFrameMng {														// アニメ終了フレーム管理

		private enum EAnimStep { eOpen, eClosed, eMixed, eFinished}		// アニメステップ

		/// <summary>
		/// Pause frames for the open, closed and mixed steps, e.g. 13 frames is 13 / 30, about 0.43
		/// seconds.
		/// </summary>
		private float[] AnimTopFrames = { 13f, 15f, ANIM_MIXED_END, float.MaxValue };		// 各ステップのトップフレーム

		public AnimFrameMng() { this.DEFAULT_ANIM_SPD = 1f; }

		public float DEFAULT_ANIM_SPD { get; set; }

		public bool ClampAnimOpen(ref Animation anim, string animName) {

			return ClampAnimFrame(ref anim, animName, EAnimStep.eOpen);
		}

		public bool ClampAnimClosed(ref Animation anim, string animName) {

			return ClampAnimFrame(ref anim, animName, EAnimStep.eClosed);
		}

		public bool ClampAnimMixed(ref Animation anim, string name) {

			return ClampAnimFrame(ref anim, name,EAnimStep.eMixed);
		}

		public void ResetState(ref Animation anim, string animName) {

			anim[animName].speed = DEFAULT_ANIM_SPD;

		}

		public bool IsOverFrame(Animation anim,  string name, float frame) {
			float endTime = frame / 30f;

			return anim[name].time >= endTime;
		}

		private bool ClampAnimFrame(ref Animation anim, string animName, EAnimStep nextStep) {

			float maxFrame = AnimTopFrames[(int)nextStep] / 30f;

			// Once past the pause frame, the time is pulled back to it, so a long frame step
			// cannot carry the animation beyond the pause.
			if (anim[animName].time >= maxFrame) {			// 指定時間を超えているなら

				anim[animName].time = maxFrame;
				anim[animName].speed = 0.0f;
				return true;
			}

			return false;
		}
	}	//クラス終わり

	private Animation[] m_Anims;						// 全アニメ
	private ParticleSystem[] m_Ps;						// 全パーティクル

	[SerializeField] protected GameObject m_TweenObj;
	[SerializeField] protected MeshRenderer m_MeshCard;

	private EAnim m_Mode = EAnim.eWait;		// 現在のモード

	/// <summary>
	/// Counts down the cards still to insert, while m_CardTotal keeps the starting number for the
	/// insert speed.
	/// </summary>
	private int m_CardNum = 0;					// 生贄カード数

	private AnimFrameMng m_AnimFrame = new AnimFrameMng();				// アニメ終了フレームリスト

	/// <summary>
	/// Objects matched by a part of their name, and the clip to use on each, paired by index; the
	/// mixed step checks a shorter pair of lists.
	/// </summary>
	private string[] AFM_ObjName       = { "Merge000", "glow", "light", "water_blue" };
	private string[] AFM_AnimName      = { "Take 001", "glow", "light", "water_blue" };

	private string[] AFM_ObjName_Mixed  = { "Merge000", "light" };
	private string[] AFM_AnimName_Mixed = { "Take 001", "light" };

	/// <summary>
	/// Name parts of the card insert animations, which Update waits on between inserts.
	/// </summary>
	protected string[] Target_InCard = {"white_card"}; 	//対象オブジェクト

	// member method

	public void Init(int baseCardID) {	//初期化

		Init(baseCardID, m_TweenObj, m_MeshCard);

		// Needs a child named eff_kira. All Animations must be gathered before Stop, which walks
		// through them.
		m_Ps = transform.FindChild("eff_kira").gameObject.GetComponentsInChildren<ParticleSystem>();
		m_Anims = gameObject.GetComponentsInChildren<Animation>();
		Stop();

		DispAnimObject("Card_LevelUpEffect", false);
	}//************************************

	public override void Stop() {		// 常に止める

		foreach (Animation anim in m_Anims) {
			anim.Stop();
		}

		foreach (ParticleSystem ps in m_Ps) {
			ps.Stop();
		}
	}//************************************

	// player set Method

	public void SetAnim(int cardNum) {				// 合成開始
		
		m_CardNum = cardNum;		// 変更
		m_CardTotal = cardNum;
		m_Mode = EAnim.eCardIn;

		// Starts the open animation that IsAnimOpen later pauses at frame 13.
		SetAnim_Mixed();			// カード入力
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND3000);

	}//************************************

	public bool IsAnim() {

		// False before SetAnim; after that, IsMixed reports true until m_bEnd is set.
		if (m_Mode == EAnim.eWait) {			// まだ始まっていないなら
			return false;
		}

		return IsMixed();
	}

	public void SetSkip(System.Action didEnd) {				// スキップする

		if (m_bEnd) {		//スキップ済みなら抜ける
			return;
		}

		AppMng.Inst.SoundMng.SE.StopAll();		//SE止める
		m_DidEnd = didEnd;		// 終了時メソッドをスキップ派生終了に

		m_CardNum = 0;		// カードIN終了
		// Every animation resumed from here on plays at 16x, and the later steps pick this up
		// through ResetAnim.
		m_AnimFrame.DEFAULT_ANIM_SPD = 16f;		// スキップスピード
		ResetAnim();

		Inactive_CardIn();

		// Up to and including the reopen step, this jumps straight to reopening and makes the card
		// tweens almost instant. The position tween then calls onSkipFinishedPositioning, which
		// runs didEnd.
		if (m_Mode <= EAnim.eOpen) {
			m_Mode = EAnim.eOpen;
			SetAnim_Mixed();

			m_Ts.duration = 0.001f;				// スキップ
			m_Tp.duration= 0.001f;
			m_Tp.callWhenFinished = "onSkipFinishedPositioning";
		}

        // Once the card is already moving or floating, didEnd runs at once and the sequence is
        // marked as ended.
        if ( m_Mode >= EAnim.eOutput ) { 
			onSkipFinishedPositioning();
			m_bEnd = true;
		}

		foreach (ParticleSystem ps in m_Ps) {
			// Stops emission and removes live particles, so IsParticleAnim can turn false at once.
			ps.enableEmission = false;
			ps.Clear(true);
		}
	}

	// update anim
	private void Update() {

		switch (m_Mode) {
		case EAnim.eWait:

			break;

		case EAnim.eCardIn:
			// IsAnimOpen also pauses the matched animations at frame 13, so the inserts happen
			// with the open pose held.
			if (IsAnimOpen() == false) {			//開ききっていないので　まち
				break;								//return
			}

			if (IsAnimPlay(Target_InCard) == true) {		//パンチアニメ行っているなら待ち
				break;									//return
			}

			// One insert starts only after the previous insert animation ends, e.g. 3 cards give
			// three insert runs before closing.
			if (m_CardNum > 0) {
				m_CardNum -= 1;							// カード投入中
				SetAnim_CardIn();						// カード投入
			} else {
				Inactive_CardIn();
				// Resumes the paused animations so they run on to the closed pause at frame 15.
				ResetAnim();
				m_Mode = EAnim.eClose;					// 次ステップ
				SoundMng.Inst.SE.Play(SoundDefine.SE.SND3002);
			}
			break;
			
		case EAnim.eClose:
			if (IsAnimClose() == false) {				//開ききっていないので　まち
				break;									//return
			}

			ResetAnim();
			m_Mode = EAnim.eMixed;		// 次ステップ
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND3003, true, false);		//カードを無理やり混ぜようとする音
			break;

		case EAnim.eMixed:

			// Waits until both matched animations reach frame 80 and are paused there.
			if (IsAnimMixed() == false) {			// 混ざり終わっていない
				break;
			}


			SoundMng.Inst.SE.StopAll();				//止める

			SoundMng.Inst.SE.Play(SoundDefine.SE.SND3004);		// カードの裏側カード

			m_Mode = EAnim.eSteam;			// 次ステップ
			break;

		case EAnim.eSteam:

			SoundMng.Inst.SE.Play(SoundDefine.SE.SND3000);
			// Resumes the animations paused at frame 80; the next step waits until all of them
			// stop on their own.
			ResetAnim();										// カード投入

			m_Mode = EAnim.eOpen;			// 次ステップ
			break;

		case EAnim.eOpen:

			if (IsAnimPlay(null)) {			// アニメ再生しているなら、まち
				break;
			}
			// Stop also halts the particles before the card moves out.
			Stop();

			// These tweens run the front move set by SetTween in the base Init.
			m_Ts.enabled = true;
			m_Ts.Play(true);
			m_Tp.enabled = true;
			m_Tp.Play(true);
			m_Mode = EAnim.eOutput;		// 次ステップ
			break;

		case EAnim.eOutput:

			// Moves on as soon as either the scale tween or the position tween has reported
			// finishing.
			if (m_bScaled == false && m_bPosition == false) {			// スケール、ポジション変更が終わっていれば次へ
				break;
			}

			DispAnimObject("Card_LevelUpEffect", true);
			StartAnim("Card_LevelUpEffect");
			StartAnim_Effect();							// カードエフェクト開始
			StartAnim_Card();							// カードがを浮かせる

			m_Mode = EAnim.eEffect;			// 次ステップ
			break;

		case EAnim.eEffect:

			// Ends only when no particle system is still playing.
			if (IsParticleAnim() == true) {
				break;
			}

			// Setting m_bEnd makes IsAnim report false from here on.
			m_bEnd = true;
			m_Mode = EAnim.eWait;
			break;

		default:				// バグ対策
			m_Mode = EAnim.eWait;
			break;
		}

	}//************************************

	private void Load(CardResourceDefine.ESpriteType type, string path, System.Action<UIAtlas> didLoad) {
		string[] split = path.Split('/');
        string atlasname = split[split.Length - 1];

		ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(type, atlasname, atlas => {
			didLoad(atlas);
		});
    }

	private void 	StartAnim_Effect() {
		foreach (ParticleSystem ps in m_Ps) {
			ps.Play();
		}
	}

	private bool IsAnimPlay(string[] targets) {
		bool playing = false;
		bool bTarget = false;
		foreach (Animation anim in m_Anims) {
			// With null, every Animation counts; otherwise only those whose object name contains
			// one of the target strings.
			if (targets == null) {
				playing |= anim.isPlaying;
			} else {
				bTarget = false;
				foreach (string s in targets) {
					if (anim.gameObject.name.IndexOf(s) >= 0) {
						bTarget = true;
						break;
					}
				}
	
				if (!bTarget) {
					continue;
				}
				playing |= anim.isPlaying;
			}
		}
		return playing;
	}

	// data anim

	private void SetAnim_Mixed() {
		StartAnim("Merge000");
		StartAnim_Parent("Merge000");
	}

	private void DispAnimObject(string name, bool disp) {
		foreach (Animation anim in m_Anims) {
			// Only the first Animation whose object name contains the text is shown or hidden.
			if (anim.gameObject.name.IndexOf(name) >= 0) {
				anim.gameObject.SetActive(disp);
				break;
			}
		}
	}

	private void StartAnim(string targetObjName) {										//アニメ再生
		foreach (Animation anim in m_Anims) {
			if (anim.gameObject.name.IndexOf(targetObjName) >= 0) {
				anim.Play();
			}
		}
	}

	private void StartAnim_Parent(string parentObjName) {								// 親アニメ再生
		foreach (Animation anim in m_Anims) {
			// Matches on the parent's name, so the children of a Merge000 object start along with
			// it.
			if (anim.gameObject.transform.parent.gameObject.name.IndexOf(parentObjName) >= 0) {
				anim.Play();
			}
		}
	}

	private bool IsParticleAnim() {									// パーティクルアニメ終了チェック
		bool playing = false;
		foreach (ParticleSystem ps in m_Ps) {
			playing |= ps.isPlaying;
		}

		return playing;
	}

	private bool IsAnimOpen() {														// 開ききっているか
		Animation anim = null;
		bool ret = true;

		for (int i = 0; i < m_Anims.Length; i++) {
			anim = m_Anims[i];													// アニメ取得

			for (int j = 0; j < AFM_ObjName.Length; j++) {
				if (anim.gameObject.name.IndexOf(AFM_ObjName[j]) < 0) {			// オブジェクト名の確認
					continue;
				}
				
				ret &= m_AnimFrame.ClampAnimOpen(ref anim, AFM_AnimName[j]);
				break;
			}

		}

		// If no Animation matches any of the names, the result stays true and the step does not
		// wait.
		return ret;
	}

	private bool IsAnimClose() {														// 閉じきっているか
		Animation anim = null;
		bool ret = true;

		for (int i = 0; i < m_Anims.Length; i++) {
			anim = m_Anims[i];													// アニメ取得

			for (int j = 0; j < AFM_ObjName.Length; j++) {
				if (anim.gameObject.name.IndexOf(AFM_ObjName[j]) < 0) {			// オブジェクト名の確認
					continue;
				}
		
				ret &= m_AnimFrame.ClampAnimClosed(ref anim, AFM_AnimName[j]);
				break;
			}

		}

		return ret;
	}

	private bool IsAnimMixed() {														// 混ざり終わったか

		Animation anim = null;
		bool ret = true;

		for (int i = 0; i < m_Anims.Length; i++) {
			anim = m_Anims[i];													// アニメ取得

			for (int j = 0; j < AFM_ObjName_Mixed.Length; j++) {				// ミックスに必要なオブジェクト
				if (anim.gameObject.name.IndexOf(AFM_ObjName_Mixed[j]) < 0) {	// オブジェクト名の確認
					continue;
				}

				ret &= m_AnimFrame.ClampAnimMixed(ref anim, AFM_AnimName_Mixed[j]);
				break;
			}

		}

		return ret;
	}

	private void ResetAnim() {
		Animation anim = null;

		for (int i = 0; i < m_Anims.Length; i++) {
			anim = m_Anims[i];													// アニメ取得

			for (int j = 0; j < AFM_ObjName.Length; j++) {
				if (anim.gameObject.name.IndexOf(AFM_ObjName[j]) < 0) {			// オブジェクト名の確認
					continue;
				}

				m_AnimFrame.ResetState(ref anim, AFM_AnimName[j]);
				break;
			}
		}
	}

	private bool IsMixed() {
		if (m_Mode < EAnim.eMixed) {
			return true;
		}

		return (m_bEnd == false);
	}
}
