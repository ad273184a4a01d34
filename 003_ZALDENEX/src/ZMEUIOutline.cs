/// <summary>
/// アウトラインメニュー管理.
/// </summary>
public class ZMEUIOutlineMng : UnityEngine.MonoBehaviour
{
	/// <summary> 全カード. </summary>
	[UnityEngine.SerializeField] private ZMEUIOutline_All m_Outline_All;
	/// <summary>
	/// セレクトカード.
	/// </summary>
	[UnityEngine.SerializeField] private ZMEUIOutline_Select m_Outline_Select;
	/// <summary> 基内カード. </summary>
	[UnityEngine.SerializeField] private ZMEUIOutline_Base m_Outline_Base;
	/// <summary> 退魔カード. </summary>
	[UnityEngine.SerializeField] private ZMEUIOutline_ReDeath m_Outline_ReDeath;

	/// <summary>
	/// 全カードアウトライン.
	/// </summary>
	public ZMEUIOutline_All Outline_All
	{
		// Init on the manager fills every part and leaves it inactive.
		get { return m_Outline_All; }
	}

	/// <summary>
	/// 選択カードアウトライン.
	/// </summary>
	public ZMEUIOutline_Select Outline_Select
	{
		// Each part starts hidden after Init; SetDispAll shows or hides all four together.
		get { return m_Outline_Select; }
	}

	/// <summary>
	/// 基内カードアウトライン.
	/// </summary>
	public ZMEUIOutline_Base Outline_Base
	{
		get { return m_Outline_Base; }
	}

	/// <summary>
	/// 退魔カードアウトライン.
	/// </summary>
	public ZMEUIOutline_ReDeath Outline_ReDeath
	{
		get { return m_Outline_ReDeath; }
	}

	/// <summary>
	/// 初期化処理.
	/// </summary>
	public void Init(int cardNum, int cardMax, float fExpRatio, float fPointRatio)
	{
		// 全カードの描画を非アクティブにする.
		m_Outline_All.Init(cardNum, cardMax);

		// 選択カードの描画を非アクティブにする.
		m_Outline_Select.Init(cardNum, cardMax);

		// 基内カードの描画を非アクティブにする.
		m_Outline_Base.Init(cardNum, fExpRatio);

		// 退魔カードの描画を非アクティブにする.
		m_Outline_ReDeath.Init(fPointRatio);
	}

	/// <summary>
	/// アウトラインカードの描画を全て設定する.
	/// </summary>
	public void SetDispAll(bool disp)
	{
		// 全カードの描画を設定する.
		m_Outline_All.SetDispCard(disp);

		// 選択カードの描画を設定する.
		m_Outline_Select.SetDispCard(disp);

		// 基内カードの描画を設定する.
		m_Outline_Base.SetDispCard(disp);

		// 退魔カードの描画を設定する.
		m_Outline_ReDeath.SetDispCard(disp);
	}
}

/// <summary>
/// アウトラインメニュー.
/// </summary>
public class ZMEUIOutline_All : MCView
{
	/// <summary>
	/// 初期化処理.
	/// </summary>
	public void Init(int cardIndex, int cardMax)
	{
		// Labels must be collected before SetCard, which looks up "LabelAllCard" by name.
		InitInternalLabel(false);

		// カードの設定処理.
		SetCard(cardIndex, cardMax);

		// カードの描画処理.
		SetDispCard(false);
	}

	/// <summary>
	/// カードの描画処理.
	/// </summary>
	public void SetDispCard(bool bDisp)
	{
		// ゲームオブジェクトの描画処理.
		gameObject.SetActive(bDisp);
	}

	/// <summary>
	/// カードの設定処理.
	/// </summary>
	public void SetCard(int cardIndex, int cardMax)
	{
		// With a zero total the index is shown as given, not advanced, so an empty list reads
		// "0/0" when the index is 0.
		if (cardMax != 0)
		{
			// The index is zero-based; the label is one-based, so index 4 of 10 reads "5/10".
			cardIndex++;
			// アウトラインラベルに全カード数を設定.
			Labels["LabelAllCard"].text = cardIndex.ToString() + "/" + cardMax.ToString();
		}
		else
		{
			// アウトラインラベルに全カード数を設定.
			Labels["LabelAllCard"].text = cardIndex.ToString() + "/" + cardMax.ToString();
		}
	}
}

/// <summary>
/// アウトラインメニュー 基内
/// </summary>
public class ZMEUIOutline_Base : MCView
{
	/// <summary> 経験値ゲージ. </summary>
	[UnityEngine.SerializeField] private UISlider m_UISlider_ExpGauge;

	/// <summary>
	/// 初期化処理.
	/// </summary>
	public void Init(int cardIndex, float fExpRatio)
	{
		// Labels must be collected before OutlineSetCard writes "Num".
		InitInternalLabel(false);

		// カードの設定処理.
		OutlineSetCard(cardIndex, fExpRatio);

		// カードの描画処理.
		SetDispCard(false);
	}

	/// <summary>
	/// カードの描画処理.
	/// </summary>
	public void SetDispCard(bool bDisp)
	{
		// ゲームオブジェクトの描画処理.
		gameObject.SetActive(bDisp);
	}

	/// <summary>
	/// アウトラインカードの数値を設定する.
	/// </summary>
	public void OutlineSetCard(int cardIndex, float fExpRatio)
	{
		// アウトラインラベルに数値を設定.
		Labels["Num"].text = cardIndex.ToString();

		// 経験値ゲージをスライドバーに設定する.
		m_UISlider_ExpGauge.sliderValue = fExpRatio;
	}
}

/// <summary>
/// アウトラインメニュー 退魔行.
/// </summary>
public class ZMEUIOutline_ReDeath : MCView
{
	/// <summary> 撃破率受け渡し. </summary>
	[UnityEngine.SerializeField] private UISlider m_UISlider_ExpGauge;

	/// <summary>
	/// 初期化処理.
	/// </summary>
	public void Init(float fPointRatio)
	{
		// Labels must be collected before OutlineSetCard writes the rate labels.
		InitInternalLabel(false);

		// カードの設定処理.
		OutlineSetCard(fPointRatio);

		// カードの描画処理.
		SetDispCard(false);
	}

	/// <summary>
	/// カードの描画処理.
	/// </summary>
	public void SetDispCard(bool bDisp)
	{
		// ゲームオブジェクトの描画処理.
		gameObject.SetActive(bDisp);
	}

	/// <summary>
	/// 退魔カード倍率の数値を設定する.
	/// </summary>
	public void OutlineSetCard(float fPointRatio)
	{
		// 数値部分を格納
		string[] pointRatio = PercentFormat.FormatToString(fPointRatio * 100.0f, 3, "0.000").Split('.');

		// 退魔カードのアウトラインラベルに倍率の整数部を設定
		Labels["LabelReDeathNum"].text = pointRatio[0] + ".";

		// 退魔カードのアウトラインラベルに倍率の小数部を設定
		Labels["LabelReDeathPer"].text = pointRatio[1];

		// 撃破率を格納
		m_UISlider_ExpGauge.sliderValue = fPointRatio;
	}
}

/// <summary>
/// アウトラインメニュー.
/// </summary>
public class ZMEUIOutline_Select : MCView
{
	/// <summary>
	/// 初期化処理.
	/// </summary>
	public void Init(int cardIndex, int cardMax)
	{
		InitInternalLabel(false);

		// カードの設定処理.
		SetCard(cardIndex, cardMax);

		// カードの描画処理.
		SetDispCard(false);
	}

	/// <summary>
	/// 選択カードの描画処理.
	/// </summary>
	public void SetDispCard(bool bDisp)
	{
		// ゲームオブジェクトの描画処理.
		gameObject.SetActive(bDisp);
	}

	/// <summary>
	/// 選択カードの設定処理.
	/// </summary>
	public void SetCard(int cardIndex, int cardMax)
	{
		// With a zero total both sides show the total, so an empty list always reads "0/0"
		// whatever the index.
		if (cardMax != 0)
		{
			// Zero-based index shown one-based: index 0 of 3 reads "1/3".
			cardIndex++;
			// アウトラインラベルに選択カードを設定.
			Labels["LabelSelect"].text = cardIndex.ToString() + "/" + cardMax.ToString();
		}
		else
		{
			// アウトラインラベルに選択カードを設定.
			Labels["LabelSelect"].text = cardMax.ToString() + "/" + cardMax.ToString();
		}
	}
}
