/*
 * Prepares and spawns battle effects for the current battle. Init gathers the effect ids in use
 * and drops duplicate ids and duplicate config effects. It sizes the asset cache from their file
 * counts and creates one BattleEffectObject per distinct config effect. Each object lowers
 * m_LoadNum when its loading reports back, so isLoad stays true until every counted file is in.
 * CreateAnimation later copies the loaded prefab under a new node below this object's parent. It
 * then attaches BattleEffect3D and routes its end message and reactions to the manager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// エフェクト生成管理クラス.
/// </summary>
public class BattleEffectHolder : MonoBehaviour
{
	//==============================================================================
	//| 定数.
	//==============================================================================
	/// <summary>
	/// エフェクトのセット位置.
	/// </summary>
	public Vector3 EffectPos_Player1 = new Vector3(0f, 0f, 600f);
	/// <summary>
	/// For a reversal config, SetNodeTransform uses the Player1 position for Player2, and
	/// BattleEffect3D.SetReversal then mirrors X.
	/// </summary>
	public Vector3 EffectPos_Player2 = new Vector3(0f, 0f, 600f);

	// 3Dモデルのシェーダーが入る
	public Shader[] _CustamShaders = new Shader[0];


	//==============================================================================
	//| メンバ変数.
	//==============================================================================
	/// <summary> エフェクトマネージャのクラス. </summary>
	private BattleEffectMng m_EffectMng = null;
	/// <summary> 親オブジェクト(EffectObject). </summary>
	private GameObject m_Parent = null;
	/// <summary> エフェクトコンフィグ情報. </summary>
	private BattleEffectConfigMng m_Config = null;
	/// <summary> 読み込んでいるものの数. </summary>
	private int m_LoadNum = 0;
	/// <summary> エフェクトオブジェクト一覧. </summary>
	private List<BattleEffectObject> m_obj = new List<BattleEffectObject>();

	/// <summary> コールするクラス用. </summary>
	private string m_callAnimEndFunc = string.Empty;

	/// <summary> エフェクト一覧. </summary>
	private List<int> m_EffectId = new List<int>();

	/// <summary> 早送り速度調整値. </summary>
	public float FastSpeedRate { get ; set ; }
	/// <summary> 読み込み中か. </summary>
	public bool isLoad { get { return m_LoadNum > 0; } }

	/// <summary>
	/// 初期化.
	/// </summary>
	void Start()
	{
		// CreateAnimation parents new nodes here, so Start must have run before the first effect
		// is created.
		m_Parent = transform.parent.gameObject;
	}
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
	}

	/// <summary>
	/// 初期設定
	/// </summary>
	public void Init(BattleEffectMng effectMng, string functionName, BattleEffectConfigMng config, bool isDebug = true)
	{
		// 変数を格納しておく.
		m_EffectMng = effectMng;
		// Method name sent to the manager's GameObject when an effect ends or cannot be created.
		m_callAnimEndFunc = functionName;

		// デバッグ再生.
		if(isDebug) {
			//データセットアップ
			ZALDENEXApp.SharedInstance.BattleEffectAssets.ReInit(20u);

			// コンフィグ情報参照.
			m_Config = config;

			// In debug mode no effect objects are made, so CreateAnimation finds nothing and
			// answers at once with the end message.
			return;
		}

		// 現在のバトル情報取得.
		if(TutorialMng.Inst.IsEnd == false && GameMng.Inst.isColosseumBattle == true) {
			// コロポンバトル.
			SetEffectIdList( TutorialMng.Inst.Colosseum.BattleMng.GetEffectIdArray() );
		} else if(TutorialMng.Inst.IsEnd == false && TutorialMng.Inst.Colosseum.GetPracticeBattle() == true) {
			// チュートリアル中のコロポンバトル.
			SetEffectIdList( TutorialMng.Inst.Colosseum.BattleMng.GetEffectIdArray() );
		} else {
			// メインストーリー.
			SetEffectIdList( GameMng.Inst.BattleMng.GetEffectIdArray() );
		}

		// 読み込むべき数の計算(ペアアニメーションで重複を認めない).
		EffectConfigInfo effectConfigInfo = null;
		// Example: ids 5 and 7 both map to EffectId 3 with LoadFileNum 2, giving loadNum 2 rather
		// than 4.
		int loadNum = 0;
		List<int> overlapList = new List<int>();
		for(int ii = 0; ii < m_EffectId.Count; ii++) {
			// 大抵の場合、コンフィグが無ければアニメーションも再生しない.
			effectConfigInfo = config.GetInfo(m_EffectId[ii]);
			if(effectConfigInfo == null) {
				continue;
			}
			if(overlapList.Contains(effectConfigInfo.EffectId) == true) {
				continue;
			}
			overlapList.Add(effectConfigInfo.EffectId);
			loadNum += effectConfigInfo.LoadFileNum;
		}
		overlapList.Clear();
		overlapList = null;

		// The asset cache is sized to the number of files counted above.
		ZALDENEXApp.SharedInstance.BattleEffectAssets.ReInit( (uint)loadNum );
		
		// データの確保.
		for(int ii = 0; ii < m_EffectId.Count; ii++) {
			// 大抵の場合、コンフィグが無ければアニメーションも再生しない.
			effectConfigInfo = config.GetInfo(m_EffectId[ii]);
			if(effectConfigInfo == null) {
				continue;
			}
			// 重複させないよう.
			int index = m_obj.FindIndex(obj => obj.EffectId == effectConfigInfo.EffectId);
			if(index != -1) {
				continue;
			}

			// ロード待機数.
			m_LoadNum += effectConfigInfo.LoadFileNum;
			// BattleEffectオブジェクトの生成.
			m_obj.Add(new BattleEffectObject(effectConfigInfo, () =>
			{
				// Runs once per loaded file. When every counted file has reported, isLoad turns
				// false.
				--m_LoadNum;
			}));
		}

		// コンフィグ情報参照.
		m_Config = config;
		
		// 本処理を止めておく.
		// [Mainで制御するよう変更(AppLoad)
		this.enabled = false;
	}

	/// <summary>
	/// 破棄する時.
	/// </summary>
	public void Dispose()
	{
		m_EffectId.Clear();
		m_obj.Clear();
	}

	//==========================================================================
	//| 標準操作.
	//==========================================================================
	/// <summary>
	/// エフェクトアニメーションを作る.
	/// </summary>
	public bool CreateAnimation(int effectId, BattleDefine.EEffectPos target, bool bSkip, int playCount, bool isDebugDisp = false)
	{
		// 再生元のエフェクトオブジェクト.
		GameObject effectObject = null;

		// エフェクトオブジェクトの取得.
		int index = m_obj.FindIndex(bfo => bfo.EffectId == effectId);
		if(index == -1) {
            // The end message is sent even on failure so the manager does not wait for an effect
            // that never plays.
            m_EffectMng.gameObject.SendMessage(m_callAnimEndFunc);
			return false;
		}
		// 再生オブジェクトの生成.
		effectObject = m_obj[index].GetObject(bSkip);
		if(effectObject == null) {
            m_EffectMng.gameObject.SendMessage(m_callAnimEndFunc);
			return false;
		}
		// エフェクトオブジェクトのノード作成.
		GameObject makeNode = new GameObject("effectId_" + effectId.ToString());

		// 3Dエフェクトの実態生成.effect
		GameObject makeEffect = Instantiate(effectObject) as GameObject;

		// 座標調整してactiveアできるように
		makeNode.transform.parent = m_Parent.transform;
		// The copy sits under the named node, and the node under m_Parent, so BattleEffect3D works
		// on the node and reaches the effect as a child.
		makeEffect.transform.parent = makeNode.transform;

		// Position is set before Init and SetReversal, so SetReversal mirrors the position chosen
		// here.
		SetNodeTransform(makeNode, target, effectId);

		// クラスのセット.   
		BattleEffect3D effectBase = makeNode.AddComponent<BattleEffect3D>();
		effectBase.Init(m_EffectMng.gameObject, m_callAnimEndFunc, m_Config.GetInfo(effectId), isDebugDisp);

		// カードアクションのコール.
		effectBase.DidReaction += (dat) =>
		{
			m_EffectMng.OnReaction(dat);
		};
		
		// 再生スピードによる再生設定(スキップとか).
		effectBase.fastSpeedRate = this.FastSpeedRate;		// 倍速サイズ(入れとけで問題ないと思う)
		// fastSpeedRate is assigned first so the no-config fallback in SetSpeed uses the holder's
		// rate.
		effectBase.SetSpeed(bSkip);
		effectBase.SetReversal(target == BattleDefine.EEffectPos.ePlayer2);

		// リプレイ時の反転動作.
		if(playCount > 0 && playCount % 2 == 1) {
			effectBase.ForceReversal();
		}
        return true;
	}

	/// <summary>
	/// スクリプトによる座標設定.
	/// </summary>
	private void SetNodeTransform(GameObject obj, BattleDefine.EEffectPos target, int effectId)
	{
		// conf is dereferenced, so the id must have config info.
		EffectConfigInfo conf = m_Config.GetInfo(effectId);

		Vector3 traPlayer1 = EffectPos_Player1;
		Vector3 traPlayer2 = (conf.isReversal == true) ? EffectPos_Player1 : EffectPos_Player2;

		// 位置指定
		if(target == BattleDefine.EEffectPos.eCenter) {
			// The center uses only the Player2 depth, e.g. (0, 0, 600) with the defaults.
			obj.transform.localPosition = new Vector3(0, 0, EffectPos_Player2.z);
		} else if(target == BattleDefine.EEffectPos.ePlayer1) {
			obj.transform.localPosition = traPlayer1;
		} else if(target == BattleDefine.EEffectPos.ePlayer2) {
			obj.transform.localPosition = traPlayer2;
		}
		obj.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// 演出で使う必要のあるエフェクトのIDを取得.
	/// </summary>
	private void SetEffectIdList(int[] idArray)
	{
		m_EffectId.Clear();

		// エフェクトIDのリストで、重複させないものを加える.
		for(int ii = 0; ii < idArray.Length; ii++) {
			// Order is kept and repeats are dropped, e.g. [3, 5, 3] becomes [3, 5].
			if(m_EffectId.Contains(idArray[ii]) == true) {
				continue;
			}
			m_EffectId.Add(idArray[ii]);
		}
	}
}
