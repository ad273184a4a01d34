/*
 * Drives one ground mob in a multiplayer hunt. Init places it on a map event square and attaches
 * an MHEnemyLesserAI plus an MHEnemyCollider on each child collider, and the AI's ready callback
 * picks the first waypoint. From then on, control passes between named coroutines that are started
 * through _StartCoroutine, which records the running name in _CoroutineName. MoveNext,
 * SetMoveCoroutine and StartKnockBack read that name to refuse or interrupt work, so jumps,
 * knockback and attacks are not overlapped by walking. Movement loops hand over to an attack once
 * the player camera is within AttackRange, and after Dead is recorded the start and stop helpers
 * no longer act.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MHEnemyLesser : MHEnemyBase
{
    /// <summary>
    /// Null until Init finds the child named effect_point, and it stays null if the prefab has no
    /// such child.
    /// </summary>
    public UnityEngine.Transform EffectTransform
    {
        get { return _EffectTranform; }
    }

    public MHEnemyLesserStatus Status
    {
        get { return _Status; }
    }

    /// <summary>
    /// Every hit passes this fixed amount to both AddDamage and AddDamageForGauge; only the head
    /// flag changes with the region struck.
    /// </summary>
    private const short HIT_ENEMY_DAMAGE = 100;     //! <summary>攻撃を受けた際のダメージ量</summary>
    /// <summary>
    /// KnockBack waits this long, and the damage animation plays at 0.3 divided by it, which is
    /// 0.5.
    /// </summary>
    private const float KNOCKBACK_TIME = 0.6f;      //! <summary>KnockBackにかかる時間</summary>

    /// <summary>
    /// Set only by the AI init callback; WaitForAI polls it each frame before any movement starts.
    /// </summary>
    bool _IsAI_InitEnd = false;                             //! <summary>AI初期化完了</summary>
    Transform _EffectTranform = null;                       //! <summary>エフェクト再生位置情報</summary>
    Transform _RewardTranform = null;                       //! <summary>報酬Popポイント</summary>
    float _Time = 0.0f;                                     //! <summary>動作時間</summary>
    /// <summary>
    /// Stays -1 when no collider reports IsHead; if several colliders do, the last one found wins.
    /// </summary>
    int _HeadRegion = -1;                                   //! <summary>頭の部分indexコピー</summary>
    MultiPlayEnemyInfo _EnemyInfo = new MultiPlayEnemyInfo();//! <summary>モブ情報</summary>
    MHEnemyLesserStatus _Status = null;                     //! <summary>軽モブのステータス</summary>
    MHEnemyLesserAI _EnemyAI = null;                        //! <summary>軽モブのAI</summary>
    List<MHEnemyCollider> _ColliderList = null;             //! <summary>回りコライダー</summary>
    /// <summary>
    /// Key for every guard in this class: _StartCoroutine writes it, _StopAllCoroutines empties it,
    /// and MoveNext, SetMoveCoroutine and StartKnockBack compare against it. Once it reads Dead it
    /// never changes again.
    /// </summary>
    string _CoroutineName = string.Empty;                   //! <summary>現在動作中のCoroutine名</summary>
    int _HitPosition = 0;                                   //! <summary>ノックの角度位置</summary>
    /// <summary>
    /// Reset only by Init, so each spawn is knocked back at most once.
    /// </summary>
    bool _KnockBacked = false;                              //! <summary>ノックバックフラグ</summary>

    /// <summary>
    /// 初期化用
    /// </summary>
    /// <param name="enemyInfo"></param>
    /// <param name="enemyPopIndex"></param>
    /// <param name="mapInfo"></param>
    /// <param name="status"></param>
    /// <param name="playerCamera"></param>
    /// <param name="shadowObject"></param>
    /// <param name="isMasterClient"></param>
	public void Init(MultiPlayEnemyInfo enemyInfo, byte enemyPopIndex, MHMapInfo mapInfo, MHEnemyLesserStatus status, Camera playerCamera, GameObject shadowObject, bool isMasterClient)
    {
        // Cleared first so the component waits in WaitForAI until the new AI reports that it is
        // ready.
        _IsAI_InitEnd = false;

        Init(
            false
            ,enemyInfo.EnemyIndex
            ,playerCamera
            ,isMasterClient
        );

        // The pop index selects the event square that supplies both the spawn position and the
        // AI's starting point.
        MHMapInfo.MHEventSquaresInfo info = mapInfo.GetEventSquaresInfo(enemyPopIndex);

        gameObject.transform.position = info.Position();
        _EnemyInfo = enemyInfo;
        _Status = status;
        _KnockBacked = false;
        _EnemyAI = gameObject.AddComponent<MHEnemyLesserAI>();
        // The callback runs when the AI is ready: MoveNext chooses the first destination and
        // speed, and then the flag releases WaitForAI.
        _EnemyAI.Init(
            _Status.AI_ID
            ,_Status.AttackRange
            ,info
            ,mapInfo
            ,() =>
            {
                MoveNext();
                _IsAI_InitEnd = true;
            }
        );

        _EffectTranform = transform.FindChild("effect_point");
        gameObject.transform.localScale = new UnityEngine.Vector3(_Status.Scale, _Status.Scale, _Status.Scale);
        // Silhouette 4 gets no shadow; every other silhouette clones the shared shadow prefab and
        // ties it to the child named kage.
        if (status.Silhouette != 4)
        {
            GameObject obj = Instantiate(shadowObject);
            _Shadow = obj.AddComponent<HEnemyShadow>();
            _Shadow.Init(transform.FindChild("kage").gameObject, 1.0f);
        }

        _ColliderList = new List<MHEnemyCollider>();
        // Each child Collider gets its own MHEnemyCollider tagged with this enemy's index. The
        // head region is kept for damage, and the body collider's transform becomes the reward pop
        // point; that point stays null if no collider reports IsBody.
        Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            MHEnemyCollider collider = colliders[i].gameObject.AddComponent<MHEnemyCollider>();
            collider.Init(enemyInfo.EnemyIndex);
            if (collider.IsHead == true)
            {
                _HeadRegion = collider.RegionIndex;
            }
            if (collider.IsBody == true)
            {
                _RewardTranform = collider.transform;
            }
            _ColliderList.Add(collider);
        }

        // Starts facing Vector3.back in the idle loop; nothing moves until StartAIAction runs
        // WaitForAI.
        SetTagetRotate(UnityEngine.Vector3.back);
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 1.0f, true);
    }

    public override void _Dispose()
    {
        // While Dead is running this stop does nothing, and the Destroy at the end of the method
        // ends the coroutine instead.
        _StopAllCoroutines();

        Dispose();

        if (_EnemyAI != null)
        {
            _EnemyAI.Dispose();
            _EnemyAI = null;
        }

        if (_Status != null)
        {
            _Status.Dispose();
            _Status = null;
        }

        if (_ColliderList != null)
        {
            // Only the list is emptied; the MHEnemyCollider components go away with the Destroy
            // below.
            _ColliderList.Clear();
            _ColliderList = null;
        }

        _EnemyInfo.Dispose();
        Destroy(gameObject);
    }

    public override void StartAIAction()
    {
        // Returns at once; the coroutine waits for the AI init flag before choosing walk or run.
        _StartCoroutine("WaitForAI");
    }

    public override void StartAttackForGuest(System.Action<byte, short> didPlayerDamage)
    {
        _DidPlayerDamage = didPlayerDamage;
        // A guest never begins attacks from MoveWalk or MoveRun; it plays one attack per call. The
        // recorded name then blocks MoveNext and SetMoveCoroutine until something clears it.
        _StartCoroutine("AttackForGuest");
    }

    public override void StartDead(System.Action didDead)
    {
        _DidEnemyDead = didDead;
        // The stop must come first because it empties the name, which lets _StartCoroutine accept
        // Dead. After that both helpers refuse, so a second call changes nothing.
        _StopAllCoroutines();
        _StartCoroutine("Dead");
    }

    public override void StopCurrentMove()
    {
        // Also clears the recorded name, so the next MoveNext or SetMoveCoroutine call is not
        // blocked.
        _StopAllCoroutines();
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 0.5f, false);
    }

    /// <summary>
    /// ・ノックバックアニメーションを開始する
    /// </summary>
    /// <param name="regionIndex"></param>
    public override void StartKnockBack(int regionIndex)
    {
        // The checks refuse, in this order: an enemy already knocked back once, a dead enemy, and
        // one in the middle of a knockback or a jump.
        if (_KnockBacked == true)
        {
            return;
        }

        if (_Status.IsDead == true)
        {
            return;
        }

        if (_CoroutineName.CompareTo("KnockBack") == 0)
        {
            return;
        }

        if (_CoroutineName.CompareTo("JumpUp") == 0)
        {
            return;
        }

        if (_CoroutineName.CompareTo("JumpDown") == 0)
        {
            return;
        }

        // Reacts only when gauge HP is at or below half of MaxHP. For example, 400 of 1000 gives
        // 0.4 and passes, while 600 gives 0.6 and returns.
        float HPper = _Status.HPForGauge;
        HPper /= _Status.MaxHP;
        if (HPper > 0.5f)
        {
            return;
        }

        // Attack and move coroutines are stopped by name. This works because _StartCoroutine
        // started them by string, and the name is overwritten when KnockBack starts.
        if (_CoroutineName.CompareTo("AttackForGuest") == 0)
        {
            StopCoroutine(_CoroutineName);
        }

        if (_CoroutineName.CompareTo("AttackForMaster") == 0)
        {
            StopCoroutine(_CoroutineName);
        }

        if (_CoroutineName.CompareTo("MoveWalk") == 0)
        {
            StopCoroutine(_CoroutineName);
        }

        if (_CoroutineName.CompareTo("MoveRun") == 0)
        {
            StopCoroutine(_CoroutineName);
        }

        int dir = 0;
        // Region 5 picks a direction at random; Random.Range with int arguments excludes the upper
        // bound, so dir is 0, 1 or 2.
        if( regionIndex == 5)
        {
            dir = Random.Range(0, 3);
        }
        else
        {
            MHEnemyCollider c = _ColliderList.Find((MHEnemyCollider collider) =>
                {
                    return collider.RegionIndex == regionIndex;
                }
            );

            MHEnemyCollider baseC = _ColliderList.Find((MHEnemyCollider collider) =>
                {
                    return collider.IsBody == true;
                }
            );

            // If either the hit region or the body collider is missing, the choice is random as
            // above.
            if (c == null || baseC == null)
            {
                dir = Random.Range(0, 3);
            }
            else if (baseC != null && c != null)
            {
                UnityEngine.Vector3 d = new UnityEngine.Vector3(
                      c.gameObject.transform.position.x - baseC.gameObject.transform.position.x
                    , c.gameObject.transform.position.y - baseC.gameObject.transform.position.y
                    , c.gameObject.transform.position.z - baseC.gameObject.transform.position.z
                );

                // The offset from the body to the hit region is rotated by the negative of the
                // enemy's yaw, so x is measured in the enemy's own frame. Both y branches then
                // give 0 for a hit on the positive x side and 1 otherwise.
                d = UnityEngine.Quaternion.Euler(0, -gameObject.transform.localEulerAngles.y, 0) * d;
                if (d.y > 0)
                {
                    if (d.x > 0)
                    {
                        dir = 0;
                    }
                    else
                    {
                        dir = 1;
                    }
                }
                else
                {
                    if (d.x > 0)
                    {
                        dir = 0;
                    }
                    else
                    {
                        dir = 1;
                    }
                }
            }
        }
        _HitPosition = dir;

        // Zeroing the speed halts MoveCalc travel for the knockback; MoveNext sets a new speed
        // afterwards.
        _MoveSpeed = 0.0f;
        _StartCoroutine("KnockBack");
    }

    /// <summary>
    /// ダメージ計算
    /// </summary>
    /// <param name="regionIndex"></param>
    /// <param name="didDead"></param>
    public override void DamageCalculation(int regionIndex, System.Action<byte, bool> didDead)
    {
        // A dead enemy takes no more damage but still reports its index and dead state, so the
        // caller gets an answer for every hit.
        if (_Status.IsDead == true)
        {
            if (didDead != null)
            {
                didDead(_EnemyInfo.EnemyIndex, _Status.IsDead);
            }
            return;
        }

        // Both values are reduced here; guests call only the gauge version, through
        // DamageAddulationForGuest.
        _Status.AddDamage(HIT_ENEMY_DAMAGE, _HeadRegion == regionIndex);
        _Status.AddDamageForGauge(HIT_ENEMY_DAMAGE, _HeadRegion == regionIndex);

        if (didDead != null)
        {
            didDead(_EnemyInfo.EnemyIndex, _Status.IsDead);
        }

        // ReactionAction and Reaction are different enums compared as ints. While IsChangeReaction
        // is false and they differ, the AI is switched and movement restarts; MoveNext and
        // SetMoveCoroutine then read Reaction while IsChangeReaction is true.
        if ((_EnemyAI.IsChangeReaction == false) && ((int)_EnemyAI.ReactionAction != (int)_EnemyAI.Reaction))
        {
            _EnemyAI.SetChangeReaction();
            SetMoveCoroutine();
        }
    }

    /// <summary>
    /// ダメージゲージ減算
    /// </summary>
    /// <param name="regionIndex"></param>
    public override void DamageAddulationForGuest(int regionIndex)
    {
        // Only the gauge damage is applied; AddDamage is not called on this path.
        _Status.AddDamageForGauge(HIT_ENEMY_DAMAGE, _HeadRegion == regionIndex);
    }

    /// <summary>
    /// ダメージエフェクト演出
    /// </summary>
    /// <param name="hitObject"></param>
    /// <param name="regionIndex"></param>
    public override void DamageEffect(GameObject hitObject, int regionIndex)
    {
        // If no collider has this region the effect is skipped, but the reaction check below still
        // runs.
        MHEnemyCollider c = _ColliderList.Find((MHEnemyCollider collider) =>
            {
                return collider.RegionIndex == regionIndex;
            }
        );

        if (c != null)
        {
            // Each call parents a fresh copy of the hit prefab to the struck collider's object.
            GameObject obj = Instantiate(hitObject);
            ParentChild.MakeParentChild(c.gameObject, obj);
        }

        if ((_EnemyAI.IsChangeReaction == false) && ((int)_EnemyAI.ReactionAction != (int)_EnemyAI.Reaction))
        {
            _EnemyAI.SetChangeReaction();
            SetMoveCoroutine();
        }
    }

    /// <summary>
    /// AI初期化完了待ち
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitForAI()
    {
        // The do-while waits at least one frame even if the AI was already ready.
        do
        {
            yield return null;
        } while (_IsAI_InitEnd == false);

        // Skips the sound while it is already playing, so several enemies starting together don't
        // start it again.
        if (SoundMng.Inst.SE.IsPlaying(SoundDefine.SE.SND2011) == false)
        {
            SoundMng.Inst.SE.Play(SoundDefine.SE.SND2011, false);
        }

        // Starts MoveWalk or MoveRun from the AI's current reaction.
        SetMoveCoroutine();
    }

    protected override IEnumerator MoveWalk()
    {
        // -- ウォークアニメーションを再生
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eMove01, true, _Status.WalkAnimSpeed, 0.5f, false);
        // Counts seconds since the last waypoint; every _MaxTime seconds MoveNext picks the next
        // one and the count restarts.
        float time = 0.0f;

        do
        {
            // -- 正面を向く
            if (_IsRotate == true)
            {
                Rotate(ENEMY_MOVE_ROTATE);
            }

            MoveCalc();

            // -- 次の目的地へ
            time += UnityEngine.Time.deltaTime;
            if (time >= _MaxTime)
            {
                MoveNext();
                time = 0.0f;
            }

            yield return null;
        }
        while (GetTagetDistance(_PlayerCamera.transform.position) > _Status.AttackRange);

        // Reached once the camera is within AttackRange; the check comes after each frame, so the
        // body runs at least once.
        SetDirectTagetRotate();
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 0.5f, false);

        // Only the master client loops attacks and applies player damage; a guest stays idle here
        // until StartAttackForGuest is called.
        if (_IsMasterClient == true)
        {
            _StartCoroutine("AttackForMaster");
        }
    }

    /// <summary>
    /// Works like MoveWalk but with the run animation and speed; MoveNext has already set
    /// _MoveSpeed to RunSpeed.
    /// </summary>
    IEnumerator MoveRun()
    {
        // -- ランアニメーションを再生
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eMove03, true, _Status.RunAnimSpeed, 0.5f, false);
        float time = 0.0f;

        // -- 攻撃範囲内に入ったらループを抜ける
        do
        {
            // -- 正面を向く
            if (_IsRotate == true)
            {
                Rotate(ENEMY_MOVE_ROTATE);
            }

            MoveCalc();

            // -- 次の目的地へ
            time += UnityEngine.Time.deltaTime;
            if (time >= _MaxTime)
            {
                MoveNext();
                time = 0.0f;
            }

            yield return null;
        }
        while (GetTagetDistance(_PlayerCamera.transform.position) > _Status.AttackRange);

        SetDirectTagetRotate();
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 0.5f, false);

        if (_IsMasterClient == true)
        {
            _StartCoroutine("AttackForMaster");
        }
    }

    /// <summary>
    /// 崖上りコルーチン
    /// </summary>
    /// <returns></returns>
    IEnumerator JumpUp()
    {
        // Stopped by name because MoveNext can start a jump during a walk or run; other coroutines
        // keep going.
        StopCoroutine("MoveWalk");
        StopCoroutine("MoveRun");

        // -- 目的地方向に回転する
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 0.2f, false);
        // Turns in place toward the destination set by SetNextMoveSettings before leaving the
        // ground.
        do
        {
            if (_IsRotate == true)
            {
                Rotate(ENEMY_MOVE_ROTATE);
            }
            yield return null;
        }
        while (_IsRotate == true);

        // -- ジャンプを開始する
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eJump01);
        yield return new WaitForSeconds(_Motion.GetAnimLength(MHEnemyMotion.EAnim.eJump01));

        bool isJump = true;
        float moveTime = 0.0f;
        float jumpTime = 0.0f;
        // The starting height is captured after the takeoff animation. JumpCalc uses it with the
        // elapsed time and the waypoint's JumpHeight, and returns false when the jump is over.
        float currentY = gameObject.transform.position.y;
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eJump02, true, 1.0f, 0.1f, false);
        do
        {
            yield return null;

            // -- 高さを合わせる
            isJump = JumpCalc(UnityEngine.Vector3.up, jumpTime, currentY, _EnemyAI.CurrentAIPosInfo.JumpHeight, true);

            // 上がる瞬間は前進せず、上ってから前進する。
            if (jumpTime > 0.2f)
            {
                MoveCalc();
                moveTime += UnityEngine.Time.deltaTime;
            }

            // -- 時間を進める
            jumpTime += UnityEngine.Time.deltaTime;
        }
        while (isJump);

        // -- 着地のモーションに移る
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eJump04);
        yield return new WaitForSeconds(_Motion.GetAnimLength(MHEnemyMotion.EAnim.eJump04));

        // Clearing the recorded JumpUp name is what lets MoveNext and SetMoveCoroutine run;
        // otherwise both would return at their jump guards.
        _StopAllCoroutines();
        MoveNext();
        SetMoveCoroutine();
    }

    /// <summary>
    /// 崖を下るコルーチン
    /// </summary>
    /// <returns></returns>
    IEnumerator JumpDown()
    {
        StopCoroutine("MoveWalk");
        StopCoroutine("MoveRun");

        // -- 目的地方向に回転する
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 0.2f, false);
        do
        {
            if (_IsRotate == true)
            {
                Rotate(ENEMY_MOVE_ROTATE);
            }
            yield return null;
        }
        while (_IsRotate == true);

        // -- ジャンプを開始する
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eJump01);
        yield return new WaitForSeconds(_Motion.GetAnimLength(MHEnemyMotion.EAnim.eJump01));

        bool isJump = true;
        float time = 0.0f;
        // The final flag to JumpCalc turns true once a third of _MaxTime has passed, for example
        // after 0.5 s when _MaxTime is 1.5. Forward motion stops at _MaxTime even if the enemy is
        // still descending.
        float currentY = gameObject.transform.position.y;
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eJump03, true, 1.0f, 0.1f, false);
        do
        {
            // -- 高さを合わせる
            isJump = JumpCalc(UnityEngine.Vector3.down, time, currentY, _EnemyAI.CurrentAIPosInfo.JumpHeight, (time >= _MaxTime / 3.0f));

            // 移動時間内のみ前進する
            if (time < _MaxTime)
            {
                MoveCalc();
            }

            // -- 時間を進める
            time += UnityEngine.Time.deltaTime;
            yield return null;
        }
        while (isJump);

        // -- 着地のモーションに移る
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eJump04);
        yield return new WaitForSeconds(_Motion.GetAnimLength(MHEnemyMotion.EAnim.eJump04));

        // Returns to idle before the name is cleared, then picks the next leg the same way as
        // JumpUp.
        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 0.1f, false);
        _StopAllCoroutines();
        MoveNext();
        SetMoveCoroutine();
    }

    /// <summary>
    /// ノックバック
    /// </summary>
    /// <returns></returns>
    IEnumerator KnockBack()
    {
        // kmLength is fixed at 0.3, so the else branch runs and animRate is 0.3 / 0.6 = 0.5.
        float kmLength = 0.3f;
        float animRate;
        if (kmLength <= 0.0f)
        {
            animRate = 1.0f;
        }
        else
        {
            animRate = kmLength / KNOCKBACK_TIME;
        }

        // Values outside 0 to 3 play no animation, but the wait still happens.
        switch (_HitPosition)
        {
            case 0:
                _Motion.PlayAnimation(MHEnemyMotion.EAnim.eDamage01, false, animRate, 0.5f, false);
                break;
            case 1:
                _Motion.PlayAnimation(MHEnemyMotion.EAnim.eDamage02, false, animRate, 0.5f, false);
                break;
            case 2:
                _Motion.PlayAnimation(MHEnemyMotion.EAnim.eDamage03, false, animRate, 0.5f, false);
                break;
            case 3:
                _Motion.PlayAnimation(MHEnemyMotion.EAnim.eDamage04, false, animRate, 0.5f, false);
                break;
        }

        yield return new WaitForSeconds(KNOCKBACK_TIME);
        // The flag blocks later knockbacks; clearing the name then lets MoveNext and
        // SetMoveCoroutine resume travel.
        _KnockBacked = true;
        _StopAllCoroutines();
        MoveNext();
        SetMoveCoroutine();
    }

    /// <summary>
    /// 死体動作
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator Dead()
    {
        SoundMng.Inst.SE.Play(SoundDefine.SE.SND2010, false);

        // The reward callback receives the body collider's transform, which is null if no collider
        // reported IsBody.
        if (_EnemyInfo.IsValidReward == true)
        {
            if (_DidGetReward != null)
            {
                _DidGetReward(_RewardTranform, _EnemyInfo.Rarity);
            }
        }

        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eDead01, false, 1.0f, 0.0f, false);
        // Waits for the death animation to stop. The notification is cleared after its call, so it
        // fires once.
        do
        {
            yield return null;
        }
        while (_Motion.IsPlaying == true);

        if (_DidEnemyDead != null)
        {
            _DidEnemyDead();
            _DidEnemyDead = null;
        }
    }

    /// <summary>
    /// Hostの攻撃処理
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator AttackForMaster()
    {
        // Each swing waits 0.3 s first, and the coroutine restarts itself after AttackInterval, so
        // the loop runs until coroutines are stopped or a knockback interrupts it.
        yield return new WaitForSeconds(0.3f);
        SoundMng.Inst.SE.Play(SoundDefine.SE.SND2009, false);

        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eAttack01, false, 1.0f, 0.5f, false);
        // Damage is reported HitMotionTime seconds into the animation, not at its end.
        yield return new WaitForSeconds(_Status.HitMotionTime);
        if (_DidPlayerDamage != null)
        {
            _DidPlayerDamage(_EnemyInfo.EnemyIndex, _Status.AttackDamage);
        }

        do
        {
            yield return null;
        }
        while (_Motion.IsPlaying == true);

        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 0.5f, false);
        yield return new WaitForSeconds(_Status.AttackInterval);

        // Restarting by name keeps _CoroutineName at AttackForMaster, so MoveNext and
        // SetMoveCoroutine stay blocked while the enemy attacks.
        _StartCoroutine("AttackForMaster");
    }

    /// <summary>
    /// Guestの攻撃処理
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator AttackForGuest()
    {
        // Unlike the master version, there is no lead-in delay and no repeat.
        SoundMng.Inst.SE.Play(SoundDefine.SE.SND2009, false);

        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eAttack01);
        yield return new WaitForSeconds(_Status.HitMotionTime);

        if (_DidPlayerDamage != null)
        {
            _DidPlayerDamage(_EnemyInfo.EnemyIndex, _Status.AttackDamage);
        }

        do
        {
            yield return null;
        }
        while (_Motion.IsPlaying == true);

        _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 0.5f, false);
    }

    /// <summary>
    /// 次へ
    /// </summary>
    void MoveNext()
    {
        // Nothing changes while a knockback, jump or attack is recorded; the knockback and jump
        // coroutines clear the name themselves before calling here.
        if (_CoroutineName.CompareTo("KnockBack") == 0)
        {
            return;
        }

        if (_CoroutineName.CompareTo("JumpUp") == 0)
        {
            return;
        }

        if (_CoroutineName.CompareTo("JumpDown") == 0)
        {
            return;
        }

        if (_CoroutineName.CompareTo("AttackForGuest") == 0)
        {
            return;
        }

        if (_CoroutineName.CompareTo("AttackForMaster") == 0)
        {
            return;
        }

        // Advances the AI waypoint, then compares its JumpHeight with the current height after
        // truncating both to int. JumpHeight 3.7 at y 2.2 gives 3 > 2 and a JumpUp, while 2.9 at y
        // 2.1 gives 2 = 2 and ordinary travel.
        _EnemyAI.SetNextPos();
        if ((int)_EnemyAI.CurrentAIPosInfo.JumpHeight > (int)gameObject.transform.position.y)
        {
            _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 0.5f, false);
            // Jumps use a fixed speed of 3.5 instead of the status speeds.
            _MoveSpeed = 3.5f;
            SetNextMoveSettings();
            _StartCoroutine("JumpUp");
            return;
        }

        if ((int)_EnemyAI.CurrentAIPosInfo.JumpHeight < (int)gameObject.transform.position.y)
        {
            _Motion.PlayAnimation(MHEnemyMotion.EAnim.eIdle01, true, 1.0f, 0.5f, false);
            _MoveSpeed = 3.5f;
            SetNextMoveSettings();
            _StartCoroutine("JumpDown");
            return;
        }

        // After a reaction change the Reaction enum picks the speed, otherwise ReactionAction
        // does; values other than Walk and Run leave the previous speed in place.
        if (_EnemyAI.IsChangeReaction == true)
        {
            switch (_EnemyAI.Reaction)
            {
                case MHEnemyLesserAI.EReaction.Walk:
                    _MoveSpeed = _Status.WalkSpeed;
                    break;
                case MHEnemyLesserAI.EReaction.Run:
                    _MoveSpeed = _Status.RunSpeed;
                    break;
            }
        }
        else
        {
            switch (_EnemyAI.ReactionAction)
            {
                case MHEnemyLesserAI.EReactionAction.Walk:
                    _MoveSpeed = _Status.WalkSpeed;
                    break;
                case MHEnemyLesserAI.EReactionAction.Run:
                    _MoveSpeed = _Status.RunSpeed;
                    break;
            }
        }

        SetNextMoveSettings();
    }

    void SetNextMoveSettings()
    {
        // The destination's height is replaced with the current height, so travel time and facing
        // are worked out on the horizontal plane.
        Vector3 pos = _EnemyAI.CurrentAIPosInfo.Position();
        pos.y = gameObject.transform.position.y;
        SetMoveTime(pos);
        SetTargetRotate(pos, true);   // -- 目的地を向く
    }

    /// <summary>
    /// MoveCollutine設置
    /// </summary>
    void SetMoveCoroutine()
    {
        // Refuses under the same names as MoveNext.
        if (_CoroutineName.CompareTo("KnockBack") == 0)
        {
            return;
        }

        if (_CoroutineName.CompareTo("JumpUp") == 0)
        {
            return;
        }

        if (_CoroutineName.CompareTo("JumpDown") == 0)
        {
            return;
        }

        if (_CoroutineName.CompareTo("AttackForGuest") == 0)
        {
            return;
        }

        if (_CoroutineName.CompareTo("AttackForMaster") == 0)
        {
            return;
        }

        // A running walk or run is stopped by name before a new one starts, so two move loops
        // never drive the object at once.
        if (_CoroutineName.CompareTo("MoveWalk") == 0)
        {
            StopCoroutine(_CoroutineName);
        }

        if (_CoroutineName.CompareTo("MoveRun") == 0)
        {
            StopCoroutine(_CoroutineName);
        }

        // Values other than Walk and Run start nothing, which leaves the enemy without a move
        // coroutine.
        if (_EnemyAI.IsChangeReaction == true)
        {
            switch (_EnemyAI.Reaction)
            {
                case MHEnemyLesserAI.EReaction.Walk:
                    _StartCoroutine("MoveWalk");
                    break;
                case MHEnemyLesserAI.EReaction.Run:
                    _StartCoroutine("MoveRun");
                    break;
            }
        }
        else
        {
            switch (_EnemyAI.ReactionAction)
            {
                case MHEnemyLesserAI.EReactionAction.Walk:
                    _StartCoroutine("MoveWalk");
                    break;
                case MHEnemyLesserAI.EReactionAction.Run:
                    _StartCoroutine("MoveRun");
                    break;
            }
        }
    }

    void _StartCoroutine(string name)
    {
        // Once Dead is recorded no other coroutine can start, so death cannot be overridden.
        if (_CoroutineName.CompareTo("Dead") == 0)
        {
            return;
        }
        _CoroutineName = name;
        StartCoroutine(name);
    }

    void _StopAllCoroutines()
    {
        if (_CoroutineName.CompareTo("Dead") == 0)
        {
            return;
        }
        // Also refuses after Dead, which keeps the death animation and its callback running; every
        // other stop empties the name so the guards reopen.
        _CoroutineName = string.Empty;
        StopAllCoroutines();
    }
}
