using UnityEngine;

/// <summary>
/// Floating energy-cost label that fades out over one second.
/// </summary>
public class MUIUseEnergy : MonoBehaviour
{
	UILabel	m_Label;	// 表示用ラベル
	const float	DISP_TIME	= 1f;
	Timer			m_Tiemr	= new Timer(DISP_TIME);	// 制御タイマー
	
	/// <summary>
	/// 作成＆初期化
	/// </summary>
	public void Init()
	{
		// コンポーネントを取得
		m_Label	= GetComponent<UILabel>();
		m_Label.enabled	= false;
	}

	/// <summary>
	/// 演出開始
	/// </summary>
	public void Play(int val)
	{
		m_Label.enabled	= true;

		// The value is always shown as negative or zero, whatever its sign.
		if(val > 0)				val	*= -1;
		m_Label.text	= val.ToString();

		// タイマーをリセット
		m_Tiemr.Reset();
	}

	void Start(){}

	/// <summary>
	/// 演出
	/// </summary>
	void Update()
	{
		// 表示中？
		if(m_Label.enabled)
		{
			// 終了？
			if(m_Tiemr.Update())
			{
				m_Label.enabled	= false;
			}
			else
			{
				Color	color	= m_Label.color;
				// Alpha follows the remaining time ratio, so the label fades from opaque to clear.
				color.a			= m_Tiemr.RestRate;
				m_Label.color	= color;
			}
		}
	}
}
