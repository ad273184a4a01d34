/*
 * Builds full-screen mask overlays from one prefab, placed 10 units back on Z under a parent.
 * Create tints the child sprite and fades it in to MaskAlpha over 0.125 s. Close fades it back to
 * 0 and then destroys it through onFadeEnd. SetMask instead returns a disabled TweenColor on the
 * root for the caller to set up, and its finish also reaches onFadeEnd.
 */
using UnityEngine;

/// <summary>
/// 背景マスク演出クラス.
/// </summary>
public class BattleEffectMask : MonoBehaviour
{
	//==============================================================================
	//| 列挙定義.
	//==============================================================================
	public enum EColor
	{
		/// <summary>
		/// Create returns null for this value, so no mask is made.
		/// </summary>
		eNone = 0,
		eRed,
		eGreen,
		eBlue,
		eWhite,
		eBlackS,
		eBlack,
		ePurple
	}
	
	//==============================================================================
	//| 定数.
	//==============================================================================
	// 暗転及び復帰にかかる時間.
	private const float MaskDuraition = 0.125f;

	//==============================================================================
	//| メンバ変数.
	//==============================================================================
	/// <summary> マスクアルファ. </summary>
	private TweenAlpha m_Alp = null;
    /// <summary> マスク開始アルファ. </summary>
    private float MaskAlpha = 0.5f;

	/// <summary>
	/// 特別処理用：カード攻撃演出用.
	/// 
	/// ※注意：使用後PrefabActivatorを用いた場合、
	/// 		GameObjectの消去ではなく、無効にする形に
	/// 		なるので、PrefabActivatorで読み込んだ、
	/// 		オブジェクトに対して使用しないほうが望ましい。
	/// </summary>
	public static TweenColor SetMask(Transform parent)
	{
        GameObject baseMask = Object.Instantiate(MCSceneAssets.Load("CardBattle/flush_mask")) as GameObject;
		BattleEffectMask mask = baseMask.AddComponent<BattleEffectMask>();
		mask.transform.parent = parent;
		mask.SetPos();

		TweenColor tColor = baseMask.AddComponent<TweenColor>();
		// Kept disabled so the caller can set colors and duration before starting it.
		tColor.enabled = false;
		tColor.callWhenFinished = "onFadeEnd";
		// The root carries BattleEffectMask, so the finished tween reaches onFadeEnd and destroys
		// the mask.
		tColor.eventReceiver = baseMask;

		return tColor;
	}
	
	/// <summary>
	/// 背景画像にアルファ変化かけて作る.
	/// [NGUIの仕様より、Addしただけではタイマーが動作しないので、AddComponentを使用]
	/// </summary>
	public static BattleEffectMask Create(Transform parent, int colorIdx)
    {
		// 光らせない場合はそのまま
		if(colorIdx == 0)
		{
			return null;
		}

        GameObject baseMask = Object.Instantiate(MCSceneAssets.Load("CardBattle/flush_mask")) as GameObject;
		BattleEffectMask mask = baseMask.AddComponent<BattleEffectMask>();
		mask.transform.parent = parent;
		mask.Init(colorIdx);
		return mask;
	}
	
	/// <summary>
	/// 座標初期化.
	/// </summary>
	private void SetPos()
	{
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		transform.localPosition += new Vector3(0, 0, -10.0f);
	}
	
	/// <summary>
	/// 色の取得.
	/// </summary>
	public Color GetColor(EColor colorIdx)
	{
		switch (colorIdx)
		{
			case EColor.eRed:
				return Color.red;
			case EColor.eGreen:
				return Color.green;
			case EColor.eBlue:
				return Color.blue;
            case EColor.eWhite:
				return Color.white;
            case EColor.eBlackS:
			    return Color.black;
			case EColor.eBlack:
				// Black is fully opaque, while eBlackS keeps the default 0.5. Init calls GetColor
				// before it reads MaskAlpha, so the new value is used.
				MaskAlpha = 1f;
				return Color.black;
			case EColor.ePurple:
				return new Color(1f, 0, 1f);
			default:
                return Color.white;

		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(int colorId)
	{
		// 座標処理.
		SetPos();
		Color col = GetColor((EColor)colorId);
		UISprite sprite = transform.GetComponentInChildren<UISprite>();
		sprite.color = col;
		// フェード関連.
		m_Alp = sprite.gameObject.AddComponent<TweenAlpha>();
		m_Alp.from = 0.0f;
		m_Alp.to = MaskAlpha;
		m_Alp.duration = MaskDuraition;
        m_Alp.eventReceiver = this.gameObject;
		// No callback on fade-in, so the mask stays until Close.
		m_Alp.callWhenFinished = string.Empty;
	}
	
	/// <summary>
	/// マスクを閉じる.
	/// </summary>
	public void Close()
	{
		// Needs Init to have created m_Alp. Reset and Play then restart the tween from MaskAlpha
		// down to 0.
		m_Alp.from = MaskAlpha;
		m_Alp.to = 0.0f;
		m_Alp.enabled = true;
		m_Alp.Reset();
		m_Alp.Play(true);
		// On finish, onFadeEnd destroys the whole mask object.
		m_Alp.callWhenFinished = "onFadeEnd";
	}

	/// <summary>
	/// Close終了時.
	/// </summary>
	private void onFadeEnd()
	{
		GameObject.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// 開始
	/// </summary>
	void Start()
	{
	}
	/// <summary>
	/// 更新.
	/// </summary>
	void Update()
	{
	}
}
