/*
 * Spawns a one-shot block or damage flash under a parent. It sits at the local origin, pushed back
 * on Z, and is destroyed when its child alpha tween finishes and calls onBFXEnd. Boost halves the
 * tween duration of every flash under a parent, at most once per flash.
 */
using UnityEngine;

public class BattleEffectDamageFlush : MonoBehaviour
{
	private bool m_isBoost = false;

	public static void Create(Transform parent, bool isBlock, float speed = 1.0f)
	{
		GameObject baseEffect = null;
		//memo ブロックで処理を判定してるらしい
		if( isBlock ) {//ブロック
            // isBlock picks the prefab path; the loaded asset is instantiated.
            baseEffect = Object.Instantiate(MCSceneAssets.Load("CardBattle/flush_block")) as GameObject;

        } else {//ダメージ
            baseEffect = Object.Instantiate(MCSceneAssets.Load("CardBattle/flush_dmg")) as GameObject;
        }
		BattleEffectDamageFlush b = baseEffect.AddComponent<BattleEffectDamageFlush>();
		// Parented before Init so Init's local position and scale apply relative to the parent.
		b.transform.parent = parent;
		b.Init(speed);
	}
	
	/// <summary>
	/// 繰り返しを加速する.
	/// </summary>
	public static void Boost(Transform parent)
	{
		// GetComponentsInChildren also checks the parent object itself.
		BattleEffectDamageFlush[] flush = parent.GetComponentsInChildren<BattleEffectDamageFlush>();
		if(flush == null || flush.Length == 0) {
			return;
		}
		foreach(BattleEffectDamageFlush f in flush) {
			f.Boost();
		}
	}
	private void Boost()
	{
		// The flag stops repeat boosts, so a duration of 0.4 s drops to 0.2 s once and then stays
		// there.
		if(m_isBoost) return;
		
		var fade = transform.GetComponentInChildren<TweenAlpha>();
		fade.duration *= 0.5f;
		m_isBoost = true;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	private void Init(float speed)
	{
		// 座標の整理をする.
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		// Z of -11 for the flash; the mask in BattleEffectMask uses -10.
		transform.localPosition += new Vector3(0, 0, -11.0f);

		// ノードを繰り返し操作する.
		var alphaFade = transform.GetComponentInChildren<TweenAlpha>();
		alphaFade.ignoreTimeScale = false;
		alphaFade.eventReceiver = this.gameObject;
		// The tween sends this name to this GameObject when it finishes, which reaches onBFXEnd
		// below.
		alphaFade.callWhenFinished = "onBFXEnd";
	}

	/// <summary>
	/// 開始
	/// </summary>
	void Start()
	{
		// Only this component's Update stops; the tween runs on its own component.
		this.enabled = false;
	}
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
	}

	/// <summary>
	/// 再生終了時
	/// </summary>
	private void onBFXEnd()
	{
		GameObject.Destroy(this.gameObject);
	}
}
