/*
 * Drives one spawned battle effect node from setup to self-destruction. Init collects the particle
 * systems and Animation components on the node and its children. It also binds the children named
 * by NameDamageMotion and BattleSE, and stores the config and the object and method name for the
 * end message. SetSpeed picks the playback rate and the skip flag that later steer the start
 * delay, split playback and end timing. Start either arms the suicide timer or hides everything
 * for the configured delay. Each Update then rebuilds isAnim from every non-looping particle
 * system and animation, reports the reaction state, and sends the end message once. When nothing
 * is playing or the timer runs out, Update destroys the GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 3D/パーティクル型エフェクト管理クラス.
/// </summary>
public class BattleEffect3D : MonoBehaviour
{
    //==============================================================================
    //| 定数.
    //==============================================================================
    /// <summary> ダメージモーションオブジェクト名. </summary>
    private const string NameDamageMotion = "damagemotion";
    /// <summary>
    /// Name of the child object whose Animation is bound to m_Sound in Init.
    /// </summary>
    private const string BattleSE = "battlese01";
    /// <summary> 基本となるFPS値. </summary>
    private const float		FPS					= 0.033333335f;

	/// <summary> 自殺時間(何もなかった場合に自爆). </summary>
	private const float SUICIDE_TIME_LIMIT = 8.0f;

	//==============================================================================
	//| メンバ変数.
	//==============================================================================
	/// <summary> 自身のパーティクルエフェクト. </summary>
	private ParticleSystem m_MyParticle = null;
	/// <summary> 子供のパーティクルエフェクト. </summary>
	private ParticleSystem[] m_ChildParticles = null;
	/// <summary> 自身の3D/アニメーション. </summary>
	private Animation m_MyAnimation = null;
	/// <summary> 子供の3D/アニメーション. </summary>
	private Animation[] m_ChildAnimations = null;

	/// <summary> コールするクラス用. </summary>
	private string m_callAnimEndFunc = string.Empty;
	/// <summary> アニメーションが完全に終わったことをコールするオブジェクト. </summary>
	private GameObject m_AnimEndReserver = null;
    /// <summary> 終了コール済み. </summary>
    private bool m_bCallAnimEnd = false;
	/// <summary> 3Dオブジェクトに再生中のアニメーションを持っているかを確認する用. </summary>
	private bool m_bAnim3DObj = false;
	/// <summary> コンフィグ情報. </summary>
	private EffectConfigInfo m_Config = null;
    /// <summary> ダメージモーションへのアクセス. </summary>
    private BFDamageMotion m_DamageAnim = new BFDamageMotion();
	/// <summary> その他、必殺時再生用分割アニメーション情報. </summary>
	private EffectSplitAnimInfo m_Split = null;
	/// <summary> エフェクトの効果音. </summary>
	private BattleEffectSound m_EffectSound = new BattleEffectSound();
	/// <summary>
	/// Bound in Init to the child named BattleSE, then handed to m_EffectSound.Init so the effect
	/// sound can drive it.
	/// </summary>
	private BFSound m_Sound = new BFSound();
	/// <summary> スキップしたか. </summary>
	private bool m_isSkip = false;
	/// <summary> デバッグ用 パーティクルの数. </summary>
	private int m_ParticleCount = 0;
	/// <summary> デバッグ用 子供のパーティクルの数. </summary>
	private int m_ChildCount = 0;

	/// <summary> 再生終了時の演出アクションコール(演出有効時). </summary>
	public event System.Action<BattleEffectMng.Reaction> DidReaction;

	/// <summary> 再生タイマー. </summary>
	private float m_fTimer = 0.0f;

	/// <summary> デバッグ用分割再生中? </summary>
	private int m_splitFrame = 0;
	/// <summary>
	/// Written only by UpdateDebugCount, where it mirrors m_fTimer each frame.
	/// </summary>
	private float m_splitTime = 0;

	/// <summary> 自殺タイマー. </summary>
	private Timer m_SuicideTimer = new Timer(true);

	//==============================================================================
	//| プロパティ.
	//==============================================================================
	/// <summary> エフェクト再生中か. </summary>
	public bool isAnim { get; private set; }
	/// <summary> カードアクション中か. </summary>
	public bool isReaction { get { return !m_bCallAnimEnd && m_DamageAnim.IsDamageAnim(); } }
	/// <summary> マスクアクション中か. </summary>
	public bool isMask { get { return !m_bCallAnimEnd && m_DamageAnim.IsMaskAnim(); } }
	/// <summary> ダメージフラッシュ中か. </summary>
	public bool isFlush { get { return !m_bCallAnimEnd && m_DamageAnim.IsDamageFlush(); } }
	/// <summary> 姿消し中か. </summary>
	public bool isStealth { get { return !m_bCallAnimEnd && m_DamageAnim.IsStealth(); } }
	/// <summary> スキップ時の倍速. </summary>
	public float fastSpeedRate { set; get; }

	//==============================================================================
	//| 関数.
	//==============================================================================
	/// <summary>
	/// 初期化。
	/// </summary>
	void Awake()
	{
	}

	/// <summary>
	/// Started by Start when the config asks for a delay. After the wait it re-enables this
	/// component so Update runs again and shows the children again. Only then does it arm the
	/// suicide timer, so the delay does not count against the 8-second limit.
	/// </summary>
	private IEnumerator DelayAnimation(float delayTime)
	{
        yield return new WaitForSeconds(delayTime);
		this.enabled = true;
		ChildActivate(true);
        m_SuicideTimer.Set(SUICIDE_TIME_LIMIT);
	}

	/// <summary>
	/// Toggles only the direct children of this node; deeper objects follow because their parent is
	/// inactive.
	/// </summary>
	private void ChildActivate(bool active)
	{
		for (int ii=0; ii<transform.childCount; ++ii) {
            this.transform.GetChild(ii).gameObject.SetActive(active);
		}
	}

	void Start()
	{
		// m_isSkip comes from SetSpeed, which the holder calls right after Init in the same frame,
		// so the delay for quick or normal play is chosen correctly here.
		if (m_Config == null || !m_Config.IsDelayTime(m_isSkip)) {
			m_SuicideTimer.Set(SUICIDE_TIME_LIMIT);		// 遅延無しなら、通常通りに動作.
			return;
		}

		isAnim = true;	//音を消すフェード等：遅延時間中は鳴り続けるものとする.
		// With the component disabled, Update neither polls nor destroys the effect while the
		// delay runs.
		this.enabled = false;
		ChildActivate(false);
		StartCoroutine("DelayAnimation", m_Config.GetDelayTime(m_isSkip));
	}

	/// <summary>
	/// 毎フレーム実行.
	/// </summary>
	void Update()
	{
		// 再生中フラグのクリア.
		isAnim = false;

		// 再生タイマーの更新.
		m_fTimer += Time.smoothDeltaTime;

		// 分割再生なら分割再生の更新.
		if(m_isSkip == true) this.UpdateSplit(FPS);

		//デバッグカウント更新.
		UpdateDebugCount();
		
		// 音再生更新.
		ExecSound(m_isSkip, Time.smoothDeltaTime);

		// パーティクルの再生チェック.
		int particleCount = 0;
		// isAnim was cleared at the top of Update and is rebuilt by OR-ing every check below. If
		// all of them report false, the object is destroyed at the end of this same Update.
		isAnim |= GetParticleState(m_MyParticle, ref particleCount);
		if(particleCount != m_ParticleCount) {
			m_ParticleCount = particleCount;
		}
		
		// GetComponentsInChildren also returns a component on this object itself, so an own
		// particle system is checked again in this list.
		particleCount = 0;
		if(m_ChildParticles != null) {
			for(int ii = 0; ii < m_ChildParticles.Length; ii++) {
				isAnim |= GetParticleState(m_ChildParticles[ii], ref particleCount);
			}
		}
		if(particleCount != m_ChildCount) {
			m_ChildCount = particleCount;
		}
		
		// アニメーションの再生チェック.
		m_bAnim3DObj = false;
		// Looping animations are ignored because they never stop and would keep the effect alive
		// until the suicide timer fires.
		if(m_MyAnimation != null && m_MyAnimation.enabled == true && m_MyAnimation.wrapMode != WrapMode.Loop) {
			bool state = m_MyAnimation.isPlaying;
			isAnim |= state;
			m_bAnim3DObj |= state;
		}
		if(m_ChildAnimations != null) {
            for (int ii = 0; ii < m_ChildAnimations.Length; ii++)
            {
                // Disabled and looping animations are skipped. The damage-motion child is also
                // skipped, since m_DamageAnim tracks it; only the animations left over set
                // m_bAnim3DObj for IsEndCall.
                if (m_ChildAnimations[ii].enabled == false) continue;
                if (m_ChildAnimations[ii].wrapMode == WrapMode.Loop) continue;
                if (m_ChildAnimations[ii].gameObject.name == NameDamageMotion) continue;
                bool state = m_ChildAnimations[ii].isPlaying;
                isAnim |= state;
                m_bAnim3DObj |= state;
            }
		}

		// カード演出があるか.
		SetCardAction();

        // アニメーション終了通知.
        if (IsEndCall())
        {
            // コール.
            CallAnimEnd();
            // Once set, IsEndCall and SetCardAction do nothing and the four reaction properties
            // all return false.
            m_bCallAnimEnd = true;
        }

		// 死んだらクルー.
		m_SuicideTimer.Update();
        // Destruction comes when no non-looping particle system or animation is playing, or when 8
        // s have passed since the timer was armed. If the end message has not gone out yet, it is
        // sent first.
        if(!isAnim || m_SuicideTimer.End)
        {
            // 万が一死んでしまうとき.
            if(m_bCallAnimEnd == false)
            {
                // アニメーション終了通知.
                CallAnimEnd();
            }

            // オブジェクトの破棄.
            Destroy(gameObject);
        }
	}

	/// <summary>
	/// エフェクトの初期化
	/// </summary>
	public void Init(GameObject animEndReserver, string funcName, EffectConfigInfo config, bool isDisp)
	{
		//スケールを除去.(背景にスケールがかかった時にスケールの変化を除去する。)
		ParticleScalingAspectScale.Apply(gameObject);

		// パーティクルの取得
		m_MyParticle = gameObject.GetComponent<ParticleSystem>();
		// The particle systems of every child are gathered here and later used by SetSpeed,
		// UpdateSplit and the checks in Update.
		m_ChildParticles = gameObject.GetComponentsInChildren<ParticleSystem>();

		// アニメーションの取得
		m_MyAnimation = gameObject.GetComponent<Animation>();
		m_ChildAnimations = gameObject.GetComponentsInChildren<Animation>();

		// コールからサウンドの中にある、ダメージモーションを取得.
		m_AnimEndReserver = animEndReserver;
		// Method name later sent with SendMessage to animEndReserver by CallAnimEnd.
		m_callAnimEndFunc = funcName;
		m_Config = config;
		// Default rate used by SetSpeed only when there is no config; the holder overwrites it
		// after Init.
		fastSpeedRate = 2.0f;

		if(m_ChildAnimations != null) {
			foreach(Animation anim in m_ChildAnimations) {
				// Children are matched by object name only.
				if(anim.gameObject.name == NameDamageMotion) {
					m_DamageAnim.Init(anim.gameObject);
				}
				if(anim.gameObject.name == BattleSE) {
					m_Sound.Init(anim.gameObject);
				}
			}
		}
		// Runs after the loop so m_Sound has already been bound when a BattleSE child exists.
		m_EffectSound.Init(m_Config,m_Sound);

		//現在、エフェクトが再生しているかのフラグのクリア.
		isAnim = false;
	}

	/// <summary>
	/// スピードの変更。通常 or Qスピード.
	/// </summary>
	public void SetSpeed(bool isFast)
	{
		// With a config, the rate is EffectPlayRateQ or EffectPlayRateN. Without one, fast play
		// gives fastSpeedRate (2.0 unless overwritten) and normal play gives 1.0.
		float timeRate = 0.0f;
		if(m_Config != null) {
			timeRate = (isFast == true) ? m_Config.EffectPlayRateQ : m_Config.EffectPlayRateN;
		} else {
			timeRate = (isFast == true) ? fastSpeedRate : 1.0f;
		}

		// スキップしたか.
		m_isSkip = isFast;

		// 3Dオブジェクトの時間を変更.
		if(m_MyAnimation != null) {
			// The same rate goes to every animation state and every particle system.
			SetAnimSpeed(ref m_MyAnimation, timeRate);
		}
		if(m_ChildAnimations != null) {
			for(int ii = 0; ii < m_ChildAnimations.Length; ii++) {
				SetAnimSpeed(ref m_ChildAnimations[ii], timeRate);
			}
		}
		if(m_MyParticle != null) {
			SetAnimSpeed(ref m_MyParticle, timeRate);
		}
		if(m_ChildParticles != null) {
			for(int ii = 0; ii < m_ChildParticles.Length; ii++) {
				SetAnimSpeed(ref m_ChildParticles[ii], timeRate);
			}
		}
	}

	/// <summary>
	/// 攻守反転.
	/// </summary>
	public void SetReversal(bool isOtherAbility)
	{
		// Only the Player2 side is mirrored, and only when the config allows it. m_Config is
		// dereferenced here, so Init must have been given a config.
		if(!isOtherAbility || m_Config.isReversal == false) {
			return;
		}

		// オブジェクトを反転する.
		transform.eulerAngles = new Vector3(0, 180.0f, 0);
		// Faces the effect the other way around Y and mirrors its X position, e.g. x = 120 becomes
		// -120.
		transform.localPosition = new Vector3(transform.localPosition.x * -1.0f, transform.localPosition.y, transform.localPosition.z);
	}
	
	/// <summary>
	/// 再生後の反転演出させるか(リプレイ用、2回目以降).
	/// </summary>
	public void ForceReversal()
	{
		// m_Config is dereferenced unconditionally here.
		if(m_Config.isReplayReversal == false) {
			return;
		}
		// Adds a half turn around Z on top of the current rotation; the holder calls this on odd
		// play counts.
		transform.eulerAngles += new Vector3(0, 0, 180.0f);
	}
	
	private void ExecSound(bool isSkip, float deltaTime)
	{
		m_EffectSound.Exec(isSkip, deltaTime);
	}


	/// <summary>
	/// カードアクションのセット.
	/// </summary>
	private void SetCardAction()
	{
		// After the end call no reactions are sent, apart from the all-false one in CallAnimEnd.
		if(m_bCallAnimEnd) return;

		// コール出来るならしちゃう.
		if(DidReaction != null) {
			// Sent every frame with the current damage-motion state, so listeners follow it live
			// until the end call.
			DidReaction(new BattleEffectMng.Reaction(this.isReaction, this.isMask, this.isFlush, this.isStealth));
		}
	}

	/// <summary>
	/// パーティクルの再生中か.
	/// </summary>
	private bool GetParticleState(ParticleSystem particle, ref int particleNum)
	{
        if (particle == null)
        {
            return false;
        }

		// パーティクルの現在の数をカウント.
		if(particle.GetComponent<ParticleEmitter>() != null)
		{
			// The count only grows when a ParticleEmitter sits on the same object; it feeds the
			// debug fields alone.
			particleNum += particle.particleCount;
		}

		// 常にループしているのならもう気にしない.
		if(particle.loop == true)
		{
			// A looping system reports "not playing" so it never keeps the effect alive.
			return false;
		}

		return particle.isPlaying;
	}

	/// <summary>
	/// アニメーションのスピードを変更.
	/// </summary>
	private void SetAnimSpeed(ref Animation anim, float timeRate)
	{
		// State names are collected first, then each state is looked up by name and given the new
		// speed.
		ArrayList animNameList = new ArrayList();
		foreach(AnimationState state in anim) {
			animNameList.Add(state.name);
		}
		for(int ii = 0; ii < animNameList.Count; ii++) {
			anim[(string)animNameList[ii]].speed = timeRate;
		}
		animNameList.Clear();
		animNameList = null;
	}

	/// <summary>
	/// パーティクルのスピードを変更.
	/// </summary>
	private void SetAnimSpeed(ref ParticleSystem particle, float timeRate)
	{
		// Scales how fast the particle simulation runs.
		particle.playbackSpeed = timeRate;
	}

	/// <summary>
	/// パーティクルの向きを反転.
	/// </summary>
	private void SetParticleReversal(ParticleSystem particle)
	{
		if(particle == null) {
			return;
		}
		// Adds half a turn, π radians, to the start rotation.
		particle.startRotation += 3.14159265f;
	}

	/// <summary>
	/// 再生の更新中分割アニメーション.
	/// </summary>
	private void UpdateSplit(float deltaTime)
	{
		// Called only in skip mode with FPS as the delta, so frame numbers map to time at a fixed
		// rate whatever the real frame time is.
		if(m_Config == null || m_Config.isSplitAnim == false) {
			return;
		}

		// 分割再生中ではないが、分割が残っていたら分割再生.
		bool isFirst = false;
		// Takes the next segment from the config queue when none is active. isFirst lets
		// SetAnimFrame jump to the start frame only on the first frame of a segment.
		if(m_Split == null && m_Config.RestSplit > 0) {
			m_Split = m_Config.DequeueSplitAnim();
			isFirst = true;
		}

		// 分割再生中ではないなら動作せず.
		if(m_Split == null) {
			return;
		}

		// Frame numbers are turned into seconds with the per-frame delta. For example, StartFrame
		// 30 at the base 1/30 s per frame (FPS) gives 1 s.
		float topAnim = m_Split.StartFrame * deltaTime;
		// For example, EndFrame 60 gives 2 s.
		float endAnim = m_Split.EndFrame * deltaTime;
		bool isOver = false;

		// アニメーションの時間を無理やりに変更.
		if(m_MyAnimation != null) {
			// The segment counts as over as soon as any single animation or particle system
			// reaches the end time.
			isOver |= SetAnimFrame(m_MyAnimation, topAnim, endAnim, isFirst);
		}
		if(m_ChildAnimations != null) {
			for(int ii = 0; ii < m_ChildAnimations.Length; ii++) {
				isOver |= SetAnimFrame(m_ChildAnimations[ii], topAnim, endAnim, isFirst);
			}
		}
		if(m_MyParticle != null) {
			isOver |= SetAnimFrame(m_MyParticle, topAnim, endAnim, isFirst);
		}
		if(m_ChildParticles != null) {
			for(int ii = 0; ii < m_ChildParticles.Length; ii++) {
				isOver |= SetAnimFrame(m_ChildParticles[ii], topAnim, endAnim, isFirst);
			}
		}

		if(isOver == false) {
			return;
		}

		// 全て停止.
		if(m_Config.RestSplit > 0) {
			// 再開.
			m_Split = null;
			// With m_Split cleared, the next skip-mode Update dequeues the following segment and
			// jumps to its start frame.
			return;

		} else {
			// This was the last segment: everything is stopped and m_Split is cleared. RestSplit
			// is 0, so no further segment is taken.
			if(m_MyAnimation != null) {
				m_MyAnimation.Stop();
			}
			if(m_ChildAnimations != null) {
				for(int ii = 0; ii < m_ChildAnimations.Length; ii++) {
					m_ChildAnimations[ii].Stop();
				}
			}
			if(m_MyParticle != null) {
				m_MyParticle.Stop();
			}
			if(m_ChildParticles != null) {
				for(int ii = 0; ii < m_ChildParticles.Length; ii++) {
					m_ChildParticles[ii].Stop();
				}
			}
			m_Split = null;
		}
	}

	/// <summary>
	/// デバッグカウント更新.
	/// </summary>
	private void UpdateDebugCount()
	{
		// Grows by 2 on every Update; nothing in this class reads it.
		m_splitFrame += 2;
		m_splitTime = m_fTimer;
	}
	
	/// <summary>
	/// 現在のフレームを強制的に調整.
	/// </summary>
	private bool SetAnimFrame(Animation anim, float topAnim, float endAnim, bool isStart)
	{
		// 再生が停止しているので動作せず.
		if(anim.enabled == false) {
			// A disabled animation never ends a segment.
			return false;
		}

		string state = string.Empty;
		bool isOver = false;
		foreach(AnimationState animState in anim) {
			state = animState.name;
			if(isStart == true) {
				// On the first frame of a segment, every state is moved to the start time.
				anim[state].time = topAnim;
			}
			isOver |= (anim[state].time >= endAnim);
		}
		return isOver;
	}
	private bool SetAnimFrame(ParticleSystem particle, float topAnim, float endAnim, bool isStart)
	{
		// 分割再生の開始なら遅延の時間を消す.
		if(isStart == true) {
			// First case: the start time is at or past the delay. Example: delay 0.5 s and start
			// 1.0 s set the delay to 0 and stop the system and its children. Second case: delay
			// 2.0 s and start 1.0 s leave a delay of 1.0 s and play on.
			if(particle.startDelay <= topAnim) {
				// 指定された開始時間が遅延を過ぎているならそのまま.
				topAnim -= particle.startDelay;
				particle.startDelay = 0.0f;
				particle.Stop(true);
			} else {
				// 開始時間を飛ばしてもまだ遅延があるなら削って調整.
				particle.startDelay -= topAnim;
				topAnim = 0.0f;
				particle.Play();
			}
		}
		// Elapsed time after the delay is compared with the end, e.g. time 2.5 s minus delay 0.5 s
		// gives 2.0 s, which meets an end of 2.0 s.
		return ((particle.time - particle.startDelay) >= endAnim);
	}
	
	/// <summary>
	/// アニメーション終了コール確認.
	/// </summary>
	private bool IsEndCall()
	{
		// すでにコール予約中なら、二度目はしない.
		if(m_bCallAnimEnd) {
			// Guarantees the end message from IsEndCall fires only once.
			return false;
		}

        // 時間でコールさせるかしないか(Config情報に寄る)
        if(m_Config == null) {
            // Without a config, or when timed calls are off for the current speed, the end is
            // reported once no non-looping animation is playing. Particle systems are not
            // considered here.
            return !m_bAnim3DObj;
        }

        // スピードでわける
        if(m_isSkip) {
            if(m_Config.isCallTimeQ == false) {
                return !m_bAnim3DObj;
            }
            // With timed calls on, the end comes once m_fTimer reaches the configured time.
            // m_fTimer only grows while Update runs, so it does not include the start delay.
            return this.IsAnimEndCall( m_Config.GetEndCallTime(true) );
        }
        else {
            if(m_Config.isCallTimeN == false) {
                return !m_bAnim3DObj;
            }
            return this.IsAnimEndCall( m_Config.GetEndCallTime(false) );
        }
    }
	
	/// <summary>
	/// タイマー確認.
	/// </summary>
	private bool IsAnimEndCall(float endTime)
	{
		// m_fTimer adds up Time.smoothDeltaTime on each Update.
		return (m_fTimer >= endTime);
	}
	
	/// <summary>
	/// アニメーション終了コール確認.
	/// </summary>
	private bool IsAnimEndCall(ParticleSystem particle, float endTime)
	{
		if(particle == null) {
			return false;
		}
		return ((particle.time - particle.startDelay) >= endTime);
	}
	
	/// <summary>
	/// アニメーション終了コール確認.
	/// </summary>
	private bool IsAnimEndCall(Animation anim, float endTime)
	{
		if(anim == null) {
			return false;
		}
		// A stopped animation never reports that it reached the time.
		if(anim.isPlaying == false) {
			return false;
		}
		// True as soon as any one state has passed endTime.
		foreach(AnimationState state in anim) {
			if(anim[state.name].time >= endTime) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// アニメーション終了のコール.
	/// </summary>
	private void CallAnimEnd()
	{
		// 演出のコール.
		if(DidReaction != null) {
			// An all-false reaction is sent first so listeners drop any reaction state they still
			// show.
			DidReaction(new BattleEffectMng.Reaction(false, false, false, false));
		}

		// 再生終了のコール.
		m_AnimEndReserver.SendMessage(m_callAnimEndFunc);
		// Drops every handler, so no reaction can follow the end message.
		DidReaction = null;
	}
}
