/*
 * Connects the enemy model to the individual enemy components during a hunt. Init loads the hit
 * and shadow prefabs and opens the HP gauge, and EntryCallBack stores the notifications that each
 * spawned enemy later receives. Update polls the model every frame and, on the master client, asks
 * for new spawns through HostCallPopEnemy, which sends the full list of popped and new enemies
 * through the pop notification. InstantiateEnemy then loads a prefab asynchronously and attaches
 * MHEnemyLesser or MHEnemyLesserBird. The damage and effect methods only forward to the given
 * enemy when it is not null.
 */
using UnityEngine;

public class MHEnemyView : MonoBehaviour
{
    Transform _SightTranform = null;              //! <summary>照準</summary>
    GameObject _HitObject = null;                 //! <summary>ヒット演出</summary>
    GameObject _ShadowObject = null;              //! <summary>影</summary>
    UIMHGaugeCtrl _GaugeCtrl = null;              //! <summary>ゲージコントロール</summary>
    MHEnemyModel _Model = null;                   //! <summary>Model</summary>
    Camera _PlayerCamera = null;                  //! <summary>プレイヤーカメラ</summary>
    System.Action<byte, short> _DidPlayerDamage;  //! <summary>プレイヤーにダメージを与えた際の通知</summary>
    System.Action<byte[], byte[]> _DidEnemyPop;   //! <summary>モブをPopしてよい際の通知</summary>
    System.Action<Transform, int> _DidGetReward;  //! <summary>報酬取得無いがあった事の通知</summary>
    System.Action _DidFinishWave;                 //! <summary>ウェーブ終了した事の通知</summary>

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="model"></param>
    /// <param name="playerCamera"></param>
    /// <param name="Camera2D"></param>
    /// <param name="sightTranform"></param>
    public void Init(MHEnemyModel model, Camera playerCamera, Camera Camera2D, Transform sightTranform)
    {
        _Model = model;
        _PlayerCamera = playerCamera;
        _SightTranform = sightTranform;
        // Loaded once and reused: each hit effect clones _HitObject, and each spawn whose
        // silhouette is not 4 clones _ShadowObject.
        _HitObject = MCSceneAssets.Load("MultiHunt/Hit") as GameObject;
        _ShadowObject = MCSceneAssets.Load("MultiHunt/EnemyShadow") as GameObject;
        _GaugeCtrl = UIMHGaugeCtrl.Open(playerCamera, Camera2D);
    }

    /// <summary>
    /// 破棄
    /// </summary>
    public void Dispose()
    {
        _GaugeCtrl.Dispose();
        // With _Model null, Update returns before any pop or wave check.
        _Model = null;
        _DidPlayerDamage = null;
        _DidEnemyPop = null;
        _DidGetReward = null;
        _DidFinishWave = null;
        _HitObject = null;
    }

    /// <summary>
    /// 通知を渡しておく
    /// </summary>
    /// <param name="didPlayerDamage"></param>
    /// <param name="didEnemyPop"></param>
    /// <param name="didGetReward"></param>
    /// <param name="didFinishWave"></param>
    public void EntryCallBack(
        System.Action<byte, short> didPlayerDamage
        , System.Action<byte[], byte[]> didEnemyPop
        , System.Action<Transform, int> didGetReward
        , System.Action didFinishWave
    )
    {
        _DidPlayerDamage = didPlayerDamage;
        _DidEnemyPop = didEnemyPop;
        _DidGetReward = didGetReward;
        _DidFinishWave = didFinishWave;
    }

    /// <summary>
    /// モブ生成要請
    /// </summary>
	public void HostCallPopEnemy()
    {
        byte[] popEnemyIndex = _Model.GetEnemyLesserIndex();
        byte[] popEnemyPointIndex = _Model.GetPopIndexList(popEnemyIndex);

        // The point list is fetched before this check, and an empty request ends here without
        // taking the lock.
        if (popEnemyIndex.Length == 0)
        {
            return;
        }

        byte[] currentPopEnemyIndex = _Model.GetPopedEnemyIndexArray();
        byte[] currentPopEnemyPointIndex = _Model.GetPopedPointIndexArray();
        // Both arrays hold the already popped enemies first and then the new ones, at matching
        // indices. For example, 2 popped plus 1 new gives length 3, with the new entry at index 2.
        byte[] concatEnemyIndex = new byte[popEnemyIndex.Length + currentPopEnemyIndex.Length];
        byte[] concatEnemyPointIndex = new byte[popEnemyIndex.Length + currentPopEnemyIndex.Length];

        int index = 0;
        for (int i = 0; i < currentPopEnemyIndex.Length; i++)
        {
            concatEnemyIndex[index] = currentPopEnemyIndex[i];
            concatEnemyPointIndex[index] = currentPopEnemyPointIndex[i];
            index++;
        }
        for (int i = 0; i < popEnemyIndex.Length; i++)
        {
            concatEnemyIndex[index] = popEnemyIndex[i];
            concatEnemyPointIndex[index] = popEnemyPointIndex[i];
            index++;
        }

        if (_DidEnemyPop != null)
        {
            // The lock is taken for the number of new enemies just before notifying, and only when
            // a listener exists; while LockPopEnemy is true, Update stops requesting.
            _Model.LockEnemyPop(popEnemyIndex.Length);
            _DidEnemyPop(concatEnemyIndex, concatEnemyPointIndex);
        }
    }

    /// <summary>
    /// モブロード
    /// </summary>
    /// <param name="enemyIndex"></param>
    /// <param name="enemyPopIndex"></param>
    /// <param name="isInitPopEnemy"></param>
    /// <param name="didLoad"></param>
    public void InstantiateEnemy(int enemyIndex, byte enemyPopIndex, bool isInitPopEnemy, System.Action<MHEnemyBase> didLoad)
    {
        MultiPlayEnemyInfo enemyInfo = _Model.PopEnemyLesser(enemyIndex);
        MHEnemyLesserStatus enemyStatus = new MHEnemyLesserStatus(enemyInfo.EnemyID);
        // Silhouette 4 gets MHEnemyLesserBird and no HP gauge; every other value gets
        // MHEnemyLesser with a gauge. Both receive the stored damage and reward callbacks.
        PopEnemy(enemyStatus.Silhouette, (GameObject enemy) =>
            {
                if (enemyStatus.Silhouette != 4)
                {
                    MHEnemyLesser lesser = enemy.AddComponent<MHEnemyLesser>();
                    lesser.Init(enemyInfo, enemyPopIndex, _Model.MapInfo, enemyStatus, _PlayerCamera, _ShadowObject, _Model.IsMasterClient);
                    lesser.EntryCallBack(_DidPlayerDamage, _DidGetReward);
                    _GaugeCtrl.InitHPGauge(lesser);

                    // Without isInitPopEnemy the caller must call StartAIAction later, or the
                    // enemy stays idle.
                    if (isInitPopEnemy)
                    {
                        lesser.StartAIAction();
                    }

                    if (didLoad != null)
                    {
                        didLoad(lesser);
                    }
                }
                else
                {
                    MHEnemyLesserBird lesser = enemy.AddComponent<MHEnemyLesserBird>();
                    lesser.Init(enemyInfo, enemyPopIndex, _Model.MapInfo, enemyStatus, _PlayerCamera, _ShadowObject, _Model.IsMasterClient);
                    lesser.EntryCallBack(_DidPlayerDamage, _DidGetReward);

                    if (isInitPopEnemy)
                    {
                        lesser.StartAIAction();
                    }

                    if (didLoad != null)
                    {
                        didLoad(lesser);
                    }
                }
            }
        );
    }

    /// <summary>
    /// 攻撃を受けた時の処理
    /// </summary>
    /// <param name="enemy"></param>
    /// <param name="regionIndex"></param>
    /// <param name="didDead"></param>
    public void DamageHitEnemyLesser(MHEnemyBase enemy, int regionIndex, System.Action<byte, bool> didDead)
    {
        // A null enemy is ignored, and in that case didDead is never called.
        if (enemy != null)
        {
            enemy.DamageCalculation(regionIndex, didDead);
        }
    }

    /// <summary>
    /// 被弾エフェクト表示
    /// </summary>
    /// <param name="enemy"></param>
    /// <param name="enemyRegionIndex"></param>
    public void DamageAddulationForGuest(MHEnemyBase enemy, int enemyRegionIndex)
    {
        if (enemy != null)
        {
            enemy.DamageAddulationForGuest(enemyRegionIndex);
        }
    }

    /// <summary>
    /// 被弾エフェクト表示
    /// </summary>
    /// <param name="enemy"></param>
    /// <param name="enemyRegionIndex"></param>
    public void DamageEffectEnemyLesser(MHEnemyBase enemy, int enemyRegionIndex)
    {
        if (enemy != null)
        {
            enemy.DamageEffect(_HitObject, enemyRegionIndex);
        }
    }

    /// <summary>
    /// HEMに対するヘッドショットの表示要請
    /// </summary>
    /// <param name="viewTransform"></param>
    /// <param name="didEnd"></param>
    public void InstantiateHeadShot(Transform viewTransform, System.Action didEnd)
    {
        MHHeadShotEffect.Open(_PlayerCamera, _SightTranform, viewTransform, didEnd);
    }

    void Update()
    {
        if (_GaugeCtrl != null)
        {
            _GaugeCtrl.UpdateGaugeCtrl();
        }

        // The gauge still updates before Init or after Dispose; everything below needs a model.
        if (_Model == null)
        {
            return;
        }

        if (_Model.LockPopEnemy == true)
        {
            return;
        }

        // While the wave is over and popping is unlocked, the finish notification fires every
        // frame.
        if (_Model.IsEndWave == true)
        {
            if (_DidFinishWave != null)
            {
                _DidFinishWave();
            }
            return;
        }

        // Only the master client requests spawns.
        if (_Model.IsMasterClient == false)
        {
            return;
        }

        if (_Model.IsInValidPopEnemy == true)
        {
            return;
        }

        HostCallPopEnemy();
    }

    void PopEnemy(int silhouetteID, System.Action<GameObject> didLoad)
    {
        // The prefab name is the prefix plus the silhouette ID padded to two digits, so 7 gives
        // men07. Each loaded prefab is cloned, and only the clone is handed on.
        string name = "men" + silhouetteID.ToString("00");
        ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(0, name, (int idx, GameObject obj) =>
            {
                if (didLoad != null)
                {
                    didLoad(Instantiate(obj));
                }
            }
        );
    }
}
