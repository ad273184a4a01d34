/*
 * Fades the bomb enemy out and back in with a four-step state in m_Step, advanced in Update.
 * Disappear(true) starts a 0.15 s fade-out and turns the colliders off, but only from eAppear. At
 * the end of the fade-out the renderers, break points and shadow are hidden. Disappear(false)
 * starts a 0.1 s fade-in, but only from eDisapp, and the colliders come back at its end. Calls in
 * any other step are ignored.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 敵処理：ボム用（消える）
/// </summary>
public class HEnemyDisapp05 : MonoBehaviour
{
	private enum EStep
	{
		eAppear,			// 表示
		eFadeOut,			// 消えていく

		eDisapp,			// 消えている
		eFadeIn,			// 表示
	}
	
	private const float FADE_OUT_TIME	= 0.15f;
	private const float FADE_IN_TIME	= 0.1f;


	
	// 親
	private	HEnemyBase				m_EnemyBase;

	// レンダー
	private ArrayList				m_Renderer = new ArrayList();

	// ステップ
	private	EStep					m_Step;
	// タイマー
	private	float					m_Time;



	public void Init(HEnemyBase enemyBase)
	{
		m_EnemyBase = enemyBase;

		// Fading covers only these two renderers: the root mesh and the eye.
		m_Renderer.Add(enemyBase.transform.FindChild("Root").GetComponent<Renderer>());
		m_Renderer.Add(enemyBase.transform.FindChild("Root/tall/body/waist/chest/neck/head/en05_eye").GetComponent<Renderer>());

		Invisible(false);

		m_Step = EStep.eAppear;
	}

	public void Disappear(bool dis)
	{
		switch(m_Step){
		// 表示中
		case EStep.eAppear:
			if(dis){
				Invisible(false);					// 非表示じゃない
				Alpha(1.0f);						// 透明じゃない
				Coli(false);						// コライダー無効
				m_Time = FADE_OUT_TIME;		// タイマーセット
				m_Step = EStep.eFadeOut;			// 消えるに移行
			}
			break;

		// 消えてる
		case EStep.eDisapp:
			if(!dis){
				Invisible(false);					// 非表示じゃなくする
				Alpha(0.0f);						// 透明に
				m_Time = FADE_IN_TIME;			// タイマーセット
				m_Step = EStep.eFadeIn;				// 表示に移行
			}
			break;
		}
	}



	void Start()
	{
	}

	void Update()
	{
		switch(m_Step){
		case EStep.eAppear:
			break;

		// 消えてる
		case EStep.eFadeOut:
			m_Time -= Time.deltaTime;

			if(m_Time <= 0.0f){
				Invisible(true);					// 非表示に
				m_Step = EStep.eDisapp;
			}
			else{
				// Alpha is the remaining time over FADE_OUT_TIME; with 0.05 s left it is about
				// 0.33.
				Alpha(m_Time / FADE_OUT_TIME);
			}

			break;

		case EStep.eDisapp:
			break;

		// 表示していく
		case EStep.eFadeIn:
			m_Time -= Time.deltaTime;

			if(m_Time <= 0.0f){
				Invisible(false);					// 非表示じゃなくする
				Alpha(1.0f);						// 透明じゃなくする
				Coli(true);
				m_Step = EStep.eAppear;
			}
			else{
				// Alpha rises as 1 minus the remaining share; with 0.025 s of 0.1 s left it is
				// 0.75.
				Alpha(1.0f - m_Time / FADE_IN_TIME);
			}

			break;
		}
	}




	// 何も映らなくしたり、映るようにしたり
	void Invisible(bool dis)
	{
		// Sets the enemy's Invisible flag and turns the renderers, break point displays and shadow
		// on or off together.
		m_EnemyBase.Invisible = dis;	// 非表示フラグ

		bool	isEnabled = !dis;
		foreach(Renderer rend in m_Renderer){
			rend.enabled = isEnabled;
		}

		// ブレイクポイント
		if(m_EnemyBase.BreakPoint != null){
			foreach(HEnemyBreakPoint breakPoint in m_EnemyBase.BreakPoint){
				breakPoint.Disp(isEnabled);
			}
		}
		
		// 影
		m_EnemyBase.Shadow.Disp(isEnabled);
	}

	// コライダーの有効化
	void Coli(bool enabled)
	{
		foreach(HEnemyColi coli in m_EnemyBase.EnemyColi){
			coli.Valid(enabled);
		}
	}

	// 透明度
	void Alpha(float alpha)
	{
		Color	color;
		foreach(Renderer rend in m_Renderer){
			// Writes through rend.material, which gives each renderer its own material instance.
			color = rend.material.color;
			color.a = alpha;
			rend.material.color = color;
		}
	}
}
