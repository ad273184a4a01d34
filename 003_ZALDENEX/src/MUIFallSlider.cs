using UnityEngine;

/// <summary>
/// Timing slider minigame: a needle swings across a bar and succeeds when stopped inside a randomly
/// sized clear area. Call Init before AnimStart, and AnimStart before StopAnim.
/// </summary>
public class MUIFallSlider : MonoBehaviour
{
	// Inspector参照用

	// クリアエリアオブジェクト
	public GameObject	m_ClearAreaObj;

	// スライダーオブジェクト
	public GameObject	m_SliderObj;

	// 背景オブジェクト
	public GameObject	m_BackObj;

	// True---アニメーション中
	bool				m_bActive;

	// エリア生成
	AreaGenerator		m_Area;

	// 時間
	float				m_Time;

	// クリアエリアの初期スケール
	Vector3				m_DefaultScale	= Vector3.zero;

	// スライダーの初期位置
	Vector3				m_DefaultPos	= Vector3.zero;

	// ローカルポジション
	Vector3				m_SliderPos		= Vector3.zero;

	// 表示時間
	Timer				m_Timer			= new Timer(true, 0.3f);

	#region MonoBehaviour ( 共用関数 )
	void Start(){}

	// 更新
	void Update()
	{
		// 隠し制御
		if(!isHide)
		{
			// After StopAnim the widgets stay visible for the 0.3 second timer, then hide
			// themselves once.
			m_Timer.Update();

			if(m_Timer.End)
			{
				m_ClearAreaObj.SetActive(false);
				m_SliderObj.SetActive(false);
				m_BackObj.SetActive(false);

				isHide	= true;
			}
		}

		// The needle only moves between AnimStart and StopAnim; the hide countdown above runs
		// regardless.
		if(!m_bActive)			return;

		// 時間経過
		if(m_Time > 360)
		{
			// Wraps the phase in degrees so the cosine input stays small; 360 and 0 give the same
			// position.
			m_Time	= 0;
		}
		// A larger clear area also swings faster: Speed is Ratio*100/5, so 5 gives 1 degree per
		// frame and 29 gives 5.8.
		m_Time	+= m_Area.Speed;

		// 位置を補正
		SetPos();
	}
	#endregion

	#region 共有関数
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// 初期スケール、位置
		m_DefaultScale		= m_ClearAreaObj.transform.localScale;
		// The slider's starting x is both the centre offset and the swing amplitude used by
		// SetPos.
		m_DefaultPos		= m_SliderObj.transform.localPosition;

		// 現在のスケールと仮定
		m_SliderPos			= m_SliderObj.transform.localPosition;

		// Hide
		isHide				= true;

		// 初期位置
		m_ClearAreaObj.transform.localScale	= m_DefaultScale;
		m_SliderObj.transform.localPosition	= m_DefaultPos;

		// エリア生成
		m_Area			= new AreaGenerator(5);

		// クリアエリアのスケールを調整
		m_ClearAreaObj.transform.localScale	= new Vector3(
			m_DefaultScale.x * m_Area.Ratio,
			m_DefaultScale.y, m_DefaultScale.z);

		// A random start phase keeps the needle from always starting at the same end.
		m_Time	= Random.Range(0, 360);		// 開始時間をランダムで決定
		SetPos();							// 位置を補正

		// 一時的にオフにする
		m_bActive	= false;

		// オブジェクトを表示
		m_ClearAreaObj.SetActive(true);
		m_SliderObj.SetActive(true);
		m_BackObj.SetActive(true);
	}

	/// <summary>
	/// アニメーション始まり
	/// </summary>
	public void AnimStart()
	{
		m_bActive	= true;
		isHide		= true;
	}

	/// <summary>
	/// アニメーションを止める
	/// </summary>
	public void StopAnim()
	{
		// 非表示にする
		m_bActive	= false;
		m_Timer.Reset();
		isHide		= false;
	}

	/// <summary>
	/// 成功か？
	/// </summary>
	public bool IsSuccess()
	{
		// Success when |cos| <= Ratio, so the needle must be near the bar centre. For example
		// Ratio 0.2 accepts phases within about 78 to 102 degrees of travel on each pass.
		float	angle	= Mathf.Abs(Mathf.Cos(m_Time / 180 * Mathf.PI));
		return angle <= m_Area.Ratio;
	}	

	/// <summary>
	/// 表示終了判定
	/// </summary>
	public bool isHide{ get; private set; }
	#endregion

	#region 内部関数
	/// <summary>
	/// スライダー位置を制御
	/// </summary>
	void SetPos()
	{
		// x = base + base*cos, so the needle sweeps from 0 to twice the stored x, centred on it.
		float	angle	= Mathf.Cos(m_Time / 180 * Mathf.PI);
		m_SliderObj.transform.localPosition	=
			new Vector3(
				m_SliderPos.x + m_SliderPos.x * angle,
				m_SliderPos.y,
				m_SliderPos.z
			);
	}
	#endregion

	#region 生成区域

	/// <summary>
	/// クリア区域を生成
	/// </summary>
	class AreaGenerator
	{
		/// <summary>
		/// 乱数で調整
		/// </summary>
		/// <param name="min">最小値</param>
		public AreaGenerator(int min)
		{
			// Range(int, int) excludes the maximum, so the value is 5..29 and Ratio is 0.05..0.29.
			int artio	= Random.Range(min, 30);
			Ratio	= artio * 0.01f;
			Speed	= (float)artio / (float)min;
		}

		/// <summary>
		/// クリアエリアの比率
		/// </summary>
		public float Ratio{ get; private set; }

		/// <summary>
		/// 針の移動速度
		/// </summary>
		public float Speed{ get; private set; }
	}
	#endregion
}
