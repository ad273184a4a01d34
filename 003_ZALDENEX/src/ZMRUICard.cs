/*
 * Plays the merge presentation for one card. Init loads the card's atlas onto the card mesh,
 * attaches scale and position tweens, caches the Animations and the eff_kira particle systems,
 * stops them and starts the Merge000 clips, so Init must come first. SetAnim arms a state machine
 * that Update advances once per frame through card-in, close, mix, steam, open, output and effect.
 * AnimFrameMng freezes clips at fixed frames, and these freezes act as gates between steps.
 * SetSkip jumps ahead at high speed and reports completion through its callback, and m_bEnd marks
 * the end of the sequence.
 */
using UnityEngine;
using System;

public class ZMRUICard : MonoBehaviour {
    #region 定数
    //アニメーション中のカード出現
    private readonly Vector3 CARD_FROMT_SCL = new Vector3(4.04f, 4.04f, 4.04f);
    private readonly Vector3 CARD_FROT_POS = new Vector3(0f, 40f, -1636f);

    // 攪拌アニメーション終了フレーム
    private const float ANIM_MIXED_END = 80f;
    #endregion

    #region 非公開変数群
    // アニメーション完了通知
    Action m_DidEnd = null;

    // アニメーション情報群
    UnityEngine.Animation[] m_Anims;
    /// <summary>
    /// Both arrays are filled once in Init, so objects that are inactive at that moment are left
    /// out, and objects later hidden by DispAnimObject stay in the arrays.
    /// </summary>
    ParticleSystem[] m_Ps;
    // カード浮かせ用
    private TweenPosition m_Tp = null;
    private TweenScale m_Ts = null;

    // カードアニメーションフラグ
    int         m_CardNum = 0;
    /// <summary>
    /// Set by the tween finish callbacks; the eOutput step waits on them.
    /// </summary>
    bool m_bScaled = false;
    bool m_bPosition = false;

    // アニメーションのモード
    private EAnim m_Mode = EAnim.eWait;

    /// <summary>
    /// Set when the effect step ends, or when a skip arrives after the card has been lifted; once
    /// set, SetSkip does nothing more.
    /// </summary>
    bool m_bEnd = false;
    #endregion

    public float time;

    /// <summary>
    /// カードIDからテクスチャを読み込み
    /// </summary>
    /// <param name="baseCardID"></param>
    public void Init(int baseCardID)
    {
        // カードテクスチャ変更
        Load(CardResourceDefine.ESpriteType.eCard, CardResources.GetPrefabPath(baseCardID),
            (UIAtlas atlas) =>
            {
                //tex_path末尾のみ取り出してカードのスプライト取得（拡張子なし）
                UIAtlas.Sprite sprite = atlas.GetSprite(
                    CardResources.GetResourceData(baseCardID).GetSlicedName(CardResourceDefine.ESpriteType.eCard));
                //ここのcardはピン留めされた白いカード
                MeshRenderer mr = transform.FindChild("card/card").gameObject.GetComponent<MeshRenderer>();
                // The texture scale is the sprite size over the atlas size, so a 256x512 sprite in
                // a 1024x1024 atlas gives (0.25, 0.5).
                mr.material.mainTexture = atlas.texture;
                mr.material.mainTextureScale = new Vector2(sprite.outer.width / atlas.spriteMaterial.mainTexture.width, 
                    sprite.outer.height / atlas.spriteMaterial.mainTexture.height);
            });

        // カードを中央に移動するアニメーション用
        m_Ts = transform.FindChild("card").gameObject.AddComponent<TweenScale>();
        // Stays disabled until the eOpen step enables and plays it; its finish message goes to
        // onFinishedScaling on this object.
        m_Ts.enabled = false;
        m_Ts.from = new Vector3(4.0f, 4.0f, 4.0f);
        m_Ts.to = CARD_FROMT_SCL;
        m_Ts.eventReceiver = gameObject;
        m_Ts.callWhenFinished = "onFinishedScaling";
        m_Ts.Reset();

        m_Tp = transform.FindChild("card").gameObject.AddComponent<TweenPosition>();
        m_Tp.enabled = false;
        // The lift starts from the card's current local position.
        m_Tp.from = transform.FindChild("card").gameObject.transform.localPosition;
        m_Tp.to = CARD_FROT_POS;
        m_Tp.eventReceiver = gameObject;
        m_Tp.callWhenFinished = "onFinishedPositioning";
        m_Tp.Reset();

        // Collected after the tweens are added and before Stop, which iterates these arrays.
        m_Ps = transform.FindChild("eff_kira").gameObject.GetComponentsInChildren<ParticleSystem>();
        m_Anims = this.gameObject.GetComponentsInChildren<UnityEngine.Animation>();
       
        // アニメーションを停止する
        Stop();

        // 羽ばたき開始
        SetAnim_Mixed();

        // 個結晶を非表示にする
        DispAnimObject("Card_LevelUpEffect", false);
    }

    /// <summary>
    ///  アニメーションを停止する
    /// </summary>
    public void Stop()
    {
        foreach (UnityEngine.Animation anim in m_Anims)
        {
            anim.Stop();
        }
        foreach (ParticleSystem ps in m_Ps)
        {
            ps.Stop();
        }
    }

    /// <summary>
    /// アニメーションをセットして自動でスタートさせる
    /// </summary>
    public void SetAnim(int cardNum)
    {
        // Only arms the sequence, and Update does the work; cardNum sets how many white_card plays
        // eCardIn runs, so 3 gives three plays before the close step.
        m_CardNum = cardNum;
        m_Mode = EAnim.eCardIn;
        SoundMng.Inst.SE.Play(SoundDefine.SE.SND3000, false);
    }
    /// <summary>
    /// アニメーション中か
    /// </summary>
    /// <returns></returns>
    public bool IsAnim()
    {
        // True from the card-in step until the sequence ends, because IsMixed returns true before
        // eMixed and afterwards only while m_bEnd is false.
        return m_Mode != EAnim.eWait && IsMixed();
    }

    /// <summary>
    /// アニメーションを最後の状態へスキップ
    /// </summary>
    public void SetSkip(Action didEnd)
    {
        // A second skip, or a skip after the sequence has finished, is ignored.
        if (m_bEnd)
        {
            return;
        }

        // スキップ時にアニメーションの音を止める
        AppMng.Inst.SoundMng.SE.StopAll();

        m_DidEnd = didEnd; // アニメーション終了通知ハンドラ登録

        // カードをしまって洞窟を閉じるアニメーション開始
        m_CardNum = 0;

        // 高速再生
        m_AnimFrame.DEFAULT_ANIM_SPD = 16f;
        // Applies the 16x speed set just above to the gated clips, and that speed stays in force
        // for every later ResetAnim.
        ResetAnim();
        // Hides white_card, and with m_CardNum already zero, the eCardIn step goes straight on to
        // close.
        Inactive_CardIn();

        // 洞窟からカードを排出中 or 洞窟を開いて結晶を表示中
        if (m_Mode <= EAnim.eOpen)
        {
            // 洞窟を開いた状態にして、カードを排出するアニメーションへ
            // (これで排出したカードをそのあと強制的に中央へもってくる)
            m_Mode = EAnim.eOpen;
            // Covers eWait through eOpen, values 0 to 5. The clips restart from the open state,
            // and 0.001 s durations make the lift finish almost at once when eOpen plays it. The
            // position finish message now goes to onSkipFinishedPositioning, which calls didEnd.
            SetAnim_Mixed();

            // アニメスキップ時は即停止させる
            m_Ts.duration = 0.001f;
            m_Tp.duration = 0.001f;
            m_Tp.callWhenFinished = "onSkipFinishedPositioning";
        }

        // 個結晶表示中 or パーティクル表示中
        if (m_Mode >= EAnim.eOutput)
        {
            // 洞窟から排出が完了して浮かせているカードを中央にもってくるアニメーション中に割り込まれた時は
            // スキップイベントを直接呼んで浮かせをやめる
            onSkipFinishedPositioning();
            // The branch above leaves m_Mode at eOpen (5), so this branch runs only for a skip
            // that arrives in eOutput or eEffect, and there didEnd is called at once.
            m_bEnd = true;
        }

        // パーティクルアニメーションのClear
        foreach (ParticleSystem ps in m_Ps)
        {
            // Stops emission and removes existing particles, including those of child systems
            // because of the true argument.
            ps.enableEmission = false;
            ps.Clear(true);
        }
    }

    // Use this for initialization
    void Start() {

	}
	
	// Update is called once per frame
	void Update () {

        // Advances at most one step per frame: each case either waits on a condition and breaks,
        // or moves m_Mode to the next step.
        switch (m_Mode) {
            // アニメーション待機中
            case EAnim.eWait: {
                break;
            }
                // カード排出開始
            case EAnim.eCardIn: {
                // 洞窟を開いた
                if (!IsAnimOpen())
                {
                    // Waits until every gated clip has reached frame 13 (about 0.43 s) and been
                    // frozen there; when no clips match, the check passes at once.
                    break;
                }
                // カードが排出完了したか(今は見本のカード)
                if (IsAnimPlay(Target_InCard))
                {
                    break;
                }

                // animframe(30)数は洞窟内に出現を後でするための長さ
                //　残りのカードアニメ数制御
                if (m_CardNum > 0) {
                    // Replays white_card each time it stops, so with m_CardNum 2 it plays twice
                    // more before the else branch runs.
                    m_CardNum--;
                    SetAnim_CardIn();
                } else {
                    Inactive_CardIn();
                    // Restores clip speed, so the frozen clips run on toward the close gate at
                    // frame 15 (0.5 s).
                    ResetAnim();
                    // 洞窟が開いた、さらにカードが排出完了する
                    m_Mode = EAnim.eClose;
                    SoundMng.Inst.SE.Play(SoundDefine.SE.SND3002, false);
                    break;
                }
                break;
            }
                // 洞窟チョイ閉じ
            case EAnim.eClose: {
                if (!IsAnimClose())
                {
                    break;
                }
                // Once the close gate is reached, the clips resume and run on toward the mix gate
                // at frame 80.
                ResetAnim();
                m_Mode = EAnim.eMixed;
                // The looping sound keeps playing until the mix gate is reached and StopAll ends
                // it.
                SoundMng.Inst.SE.Play(SoundDefine.SE.SND3003, true); // ループ
                break;
            }
                // 洞窟攪拌アニメーション
            case EAnim.eMixed: {
                if (!IsAnimMixed())
                {
                   break;
                }

                //攪拌アニメ終了直前に音が不自然にとまるので止める
                SoundMng.Inst.SE.StopAll();
                SoundMng.Inst.SE.Play(SoundDefine.SE.SND3004, false);
                m_Mode = EAnim.eSteam;
                break;
            }
                // 気体放出アニメーション
            case EAnim.eSteam: {
                SoundMng.Inst.SE.Play(SoundDefine.SE.SND3000, false);
                // Lasts a single frame and releases the clips frozen at frame 80, so the open step
                // can wait for them to finish.
                ResetAnim();
                // 洞窟を開き始める
                m_Mode = EAnim.eOpen;
                break;
            }
                // 開きチョイの止め
            case EAnim.eOpen: {
                // Waits until no cached Animation is playing at all, not only the gated ones.
                if (IsAnimPlay(null))
                {
                    break;
                }
                Stop(); // アニメ止める
                // The lift tweens report back through onFinishedScaling and onFinishedPositioning,
                // which set the flags that eOutput checks.
                m_Ts.enabled = true; //カード浮かせ開始
                m_Ts.Play(true);
                m_Tp.enabled = true;
                m_Tp.Play(true);
                m_Mode = EAnim.eOutput;
                break;
            }
            // カードが出るアニメーション
            case EAnim.eOutput:
                {
                    // カード浮かせアニメが終わるまで止まる
                    if (!m_bScaled && !m_bPosition)
                    {
                        // Waits only while both flags are false, so it moves on as soon as either
                        // tween has finished.
                        break;
                    }
                    //アニメの設定
                    DispAnimObject("Card_LevelUpEffect", true);
                    StartAnim("Card_LevelUpEffect");
                    StartAnim_Effect();
                    // Starts an endless ping-pong hover that overwrites the lift settings of m_Tp.
                    StartAnim_Card();
                    m_Mode = EAnim.eEffect;
                    break;
                 }
            // カードが出たあとの演出
            case EAnim.eEffect: {
                // The sequence ends only once every eff_kira particle system has stopped playing.
                if(IsParticleAnim()) {
                    break;
                }
                m_bEnd = true;
                m_Mode = EAnim.eWait;
                break;
            }
                // カード出現演出終了
            default: {
                m_Mode = EAnim.eWait;
                break;
            }
        }
    }

    private void Load(CardResourceDefine.ESpriteType type, string path, Action<UIAtlas> didLoad)
    {
        // tx_path末尾のみ取り出してアトラス取得
        string[] buff = path.Split('/');
        // Uses the last path segment as the atlas name, so "a/b/c" gives "c", and the loaded atlas
        // is handed to didLoad.
        string fileName = buff[ buff.Length-1 ];
        ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(type, fileName,
            (UIAtlas atlas) =>
            {
                didLoad(atlas);
            });
    }

    #region アニメーションアクション系
    /// <summary>
    /// 指定オブジェクトを開始している
    /// </summary>
    /// <param name="targets"></param>
    /// <returns></returns>
    private bool IsAnimPlay(string[] targets)
    {
        // With null targets, reports whether any cached Animation is playing; otherwise only
        // Animations whose GameObject name contains one of the targets count.
        bool bRet = false;
        bool bFind = false;
        foreach (UnityEngine.Animation anim in m_Anims)
        {
            // 指定なしの場合は再生しているか
            if (targets == null)
            {
                bRet |= anim.isPlaying;
            }
            else
            {
                // 指定オブジェクト以外はスルーする
                bFind = false;
                foreach (string obj in targets)
                {
                    if (anim.gameObject.name.IndexOf(obj) >= 0)
                    {
                        bFind = true;
                        break;
                    }
                }
                if (!bFind)
                {
                    continue;
                }

                // 再生しているか
                bRet |= anim.isPlaying;
            }
        }
        return bRet;
    }
    /// <summary>
    /// カード出現アニメーションの再生
    /// </summary>
    private void SetAnim_CardIn()
    {
        StartAnim("white_card");
        SoundMng.Inst.SE.Play(SoundDefine.SE.SND3001, false);
    }
    /// <summary>
    /// カード出現アニメーションオブジェクトの無効化
    /// </summary>
    private void Inactive_CardIn()
    {
        DispAnimObject("white_card", false);
    }
    /// <summary>
    /// 羽ばたきアニメーションの再生
    /// </summary>
    private void SetAnim_Mixed()
    {
        StartAnim("Merge000");
        // Also plays clips on the children of objects named Merge000, not only on the object
        // itself.
        StartAnim_Parent("Merge000");
    }
    /// <summary>
    /// 指定できるアニメーションオブジェクトの表示切り替え
    /// </summary>
    /// <param name="name"></param>
    /// <param name="disp"></param>
    private void DispAnimObject(string name, bool disp)
    {
        // Changes only the first matching object, whereas StartAnim plays every match.
        foreach (UnityEngine.Animation anim in m_Anims)
        {
            if (anim.gameObject.name.IndexOf(name) >= 0)
            {
                anim.gameObject.SetActive(disp);
                break;
            }
        }
    }
    //* 引数で指定した名前に部分一致するオブジェクトのアニメーションを再生。 *//
    private void StartAnim(string targetObjName)
    {
        foreach (UnityEngine.Animation anim in m_Anims)
        {
            if (anim.gameObject.name.IndexOf(targetObjName) >= 0) anim.Play();
        }
    }
    private void StartAnim_Parent(string parentObjName)
    {
        foreach (UnityEngine.Animation anim in m_Anims)
        {
            if (anim.transform.parent.gameObject.name.IndexOf(parentObjName) >= 0) anim.Play();
        }
    }

    private void StartAnim_Effect()
    {
        foreach (ParticleSystem ps in m_Ps)
        {
            ps.Play();
        }
    }

    void StartAnim_Card()
    {
        Vector3 vb = CARD_FROT_POS;
        Vector3 va = CARD_FROT_POS;
        // The hover runs between y 120 and 40, each multiplied by NGUIUtilAspectCheck.GetScale();
        // x and z stay at the lift target.
        va.y = 120.0f * NGUIUtilAspectCheck.GetScale();
        vb.y = 40.0f * NGUIUtilAspectCheck.GetScale();
        m_Tp.from = va;
        m_Tp.to = vb;
        m_Tp.method = UITweener.Method.EaseInOut;
        m_Tp.style = UITweener.Style.PingPong;
        m_Tp.duration = 1.4f;
        m_Tp.eventReceiver = gameObject;
        // No finish message is set, and the PingPong style stops onSkipFinishedPositioning from
        // disabling this tween.
        m_Tp.callWhenFinished = string.Empty;
        m_Tp.enabled = true;
        m_Tp.Play(true);
    }

    private bool IsParticleAnim()
    {
        bool bRet = false;
        foreach (ParticleSystem ps in m_Ps)
        {
            bRet |= ps.isPlaying;
        }

        return bRet;
    }
    #endregion

    /// <summary>
    /// Turns frame numbers into clip times at 30 frames per second and freezes a clip once it
    /// passes a gate. The gates are indexed by EAnimStep: 13 for open, 15 for close, 80 for mix,
    /// and an unreachable maximum for finished.
    /// </summary>
    private class AnimFrameMng {
        // ここの数値は各アニメーションの終わりのアニメフレーム
        private float[] AnimTopFrames = new float[] {
            13, // エンターキー前フレーム
            15, // 実際のフレーム数は29
            ANIM_MIXED_END, // カードが出るまで止まるアニメーションのフレーム
            Single.MaxValue,
        };

        public AnimFrameMng() { DEFAULT_ANIM_SPD = 1; }
        /// <summary>
        /// Speed that ResetState gives back to clips; SetSkip raises it to 16.
        /// </summary>
        public float DEFAULT_ANIM_SPD            { get;set; }
        public bool ClampAnimOpen(ref UnityEngine.Animation anim, string animName) {
            return ClampAnimFrame(ref anim, animName, EAnimStep.eOpen);
        }
        public bool ClampAnimClosed(ref UnityEngine.Animation anim, string animName) {
            return ClampAnimFrame(ref anim, animName, EAnimStep.eClosed);
        }
        public bool ClampAnimMixed(ref UnityEngine.Animation anim, string name) {
            return ClampAnimFrame(ref anim, name, EAnimStep.eMixed);
        }
        public void ResetState(ref UnityEngine.Animation anim, string animName) {
            anim[ animName ].speed = DEFAULT_ANIM_SPD;
        }
        public bool IsOverFrame(UnityEngine.Animation anim, string name, float frame) {
            float length = frame / 30.0f;
            // Reports whether the clip has reached the frame, without changing the clip.
            return anim[ name ].time >= length;
        }
        private bool ClampAnimFrame(ref UnityEngine.Animation anim, string animName, EAnimStep nextStep) {
            // Example: the mix gate of 80 frames becomes 2.67 s, so a clip at 2.7 s is pinned back
            // to 2.67 s, its speed is set to 0 and true is returned.
            float length = AnimTopFrames[ (int)nextStep ] / 30.0f;
            if (anim[ animName ].time >= length) {
                anim[ animName ].time = length;
                anim[ animName ].speed = 0;
                return true;
            } else {
                return false;
            }
        }
        #region 定数
        // 各ステップのAnimationFlame
        enum EAnimStep : int {
            eOpen = 0,
            eClosed = 1,
            eMixed = 2,

            eFinished = 3
        }
        #endregion
    }

    #region ゆらゆらを止める
    // ゆらゆらアニメーションのフレーム到達時
    // 割込みにより、座標が元の位置に戻っていないときへアニメーション終了の通知が入ったときに使用
    public void onFinishedScaling() {
        // Called by the tween through callWhenFinished on this GameObject.
        m_bScaled = true;
        m_Ts.enabled = false;
    }

    // 上記の座標側
    public void onFinishedPositioning() {
        m_bPosition = true;
        m_Tp.enabled = false;
    }

    // カードの座標が元の位置に戻っていないときへアニメーション終了の通知が入ったとき
    public void onSkipFinishedPositioning() {
        // Calls the skip callback when one is set, and leaves the tween enabled while it is
        // running the ping-pong hover.
        if (m_DidEnd != null) {
            m_DidEnd();
        }
        if (m_Tp.style != UITweener.Style.PingPong) {
            m_Tp.enabled = false;
        }
    }

    // 羽ばたきアニメーションの最後まで
    private bool IsAnimOpen() {
        UnityEngine.Animation anim = null;
        // Starts true and ANDs in each matching clip, so the result is true only when every
        // Merge000, glow, light and water_blue clip has reached frame 13, or when none exist. Each
        // object counts once, for the first name it contains.
        bool bRet = true;
        for (int i = 0; i < m_Anims.Length; i++) {
            anim = m_Anims[ i ];
            for (int j = 0; j < AFM_ObjName.Length; j++) {
                if (anim.gameObject.name.IndexOf(AFM_ObjName[ j ]) < 0) {
                    continue;
                }
                bRet &= m_AnimFrame.ClampAnimOpen(ref anim, AFM_AnimName[ j ]);
                break;
            }
        }
        return bRet;
    }
    private bool IsAnimClose() {
        UnityEngine.Animation anim = null;
        // Same scan as IsAnimOpen, but against the frame 15 gate.
        bool bRet = true;
        for (int i = 0; i < m_Anims.Length; i++) {
            anim = m_Anims[ i ];
            for (int j = 0; j < AFM_ObjName.Length; j++) {
                if (anim.gameObject.name.IndexOf(AFM_ObjName[ j ]) < 0) {
                    continue;
                }
                bRet &= m_AnimFrame.ClampAnimClosed(ref anim, AFM_AnimName[ j ]);
                break;
            }
        }
        return bRet;
    }
    private bool IsAnimMixed() {
        UnityEngine.Animation anim = null;
        // Only Merge000 and light clips are gated at frame 80 here.
        bool bRet = true;
        for (int i = 0; i < m_Anims.Length; i++) {
            anim = m_Anims[ i ];
            for (int j = 0; j < AFM_ObjName_Mixed.Length; j++) {
                if (anim.gameObject.name.IndexOf(AFM_ObjName_Mixed[ j ]) < 0) {
                    continue;
                }
                bRet &= m_AnimFrame.ClampAnimMixed(ref anim, AFM_AnimName_Mixed[ j ]);
                break;
            }
        }
        return bRet;
    }
    ///* アニメーションのスピードを戻す *///
    private void ResetAnim() {
        // Sets every gated clip back to DEFAULT_ANIM_SPD, which releases any clip a gate has
        // frozen.
        UnityEngine.Animation anim = null;
        for (int i = 0; i < m_Anims.Length; i++) {
            anim = m_Anims[ i ];
            for (int j = 0; j < AFM_ObjName.Length; j++) {
                if (anim.gameObject.name.IndexOf(AFM_ObjName[ j ]) >= 0) {
                    m_AnimFrame.ResetState(ref anim, AFM_AnimName[ j ]);
                    break;
                }

            }
        }
    }
    #endregion

    private bool IsMixed() {
        // Before the mix step the sequence counts as running; from the mix step on, it runs until
        // m_bEnd is set.
        if (m_Mode < EAnim.eMixed) {
            return true;
        }
        return !m_bEnd;
    }

    #region 定数
    //アニメーション状態
    private enum EAnim : int {
        /// <summary>
        /// The order matters, because SetSkip and IsMixed compare steps with &lt;, &lt;= and &gt;=.
        /// </summary>
        eWait = 0,
        eCardIn = 1,
        eClose = 2,
        eMixed = 3,
        eSteam = 4,
        eOpen = 5,
        eOutput = 6,
        eEffect = 7
    };
    #endregion

    #region 変数

    //アニメーションするオブジェクトの名前
    private string[] Target_InCard = new string[] { "white_card" };
    /// <summary>
    /// Parallel arrays: an object whose name contains entry j drives the clip named by entry j, so
    /// a Merge000 object uses clip Take 001.
    /// </summary>
    private string[] AFM_ObjName = new string[] { "Merge000", "glow", "light", "water_blue" };
    private string[] AFM_AnimName = new string[] { "Take 001", "glow", "light", "water_blue" };
    private string[] AFM_ObjName_Mixed = new string[] { "Merge000", "light" };
    private string[] AFM_AnimName_Mixed = new string[] { "Take 001", "light" };
    #endregion
    #region 非公開変数
    private AnimFrameMng m_AnimFrame = new AnimFrameMng();
    #endregion
}
