/// <summary>
/// ソートメッセージ.
/// </summary>
public class ZMESendSortMessage
{
	private int m_SortIdx;
	private string m_SortLabel = string.Empty;

	/// <summary>
	/// ソートメッセージ更新関数.
	/// </summary>
	public ZMESendSortMessage(int sortIdx, string text)
	{
		m_SortIdx = sortIdx;
		m_SortLabel = text;
	}

	/// <summary>
	/// ソートIDプロパティ.
	/// </summary>
	public int SortIdx { get { return m_SortIdx; } set { } }

	/// <summary>
	/// ソートラベルプロパティ.
	/// </summary>
	public string SortLabel { get { return m_SortLabel; } set { } }

	/// <summary>
	/// セットされているかどうかプロパティ.
	/// </summary>
	public bool isSelected { get { return m_SortLabel != string.Empty; } set { } }
}

/// <summary>
/// ソートリスト.
/// </summary>
public class ZMEUISortList
{
	/// <summary> ステータス: ソートタイプ. </summary>
	public enum ESortType
	{
		/// <summary>
		/// The enum values double as indexes into the two-slot selection array, so eNum must stay
		/// last and only eStatus and eAttribute may index it.
		/// </summary>
		eStatus,
		eAttribute,
		eNum,
	}

	/// <summary> 採用ソートリスト. </summary>
	private ZMESendSortMessage[] m_SortBtnId;
	/// <summary> 採用ソートリストタイプ. </summary>
	private ESortType m_ActiveType;

	/// <summary>
	/// ソートID プロパティ.
	/// </summary>
	public CardSort.ESortOrder SortOrder
	{
		// Slot 0 holds the order choice; until one is chosen its index is 0.
		get { return (CardSort.ESortOrder)m_SortBtnId[0].SortIdx; }
		set { }
	}

	/// <summary>
	/// ソート属性 プロパティ.
	/// </summary>
	public CardSort.ESortAttr SortAttribute
	{
		// Slot 1 holds the attribute choice; until one is chosen its index is 0.
		get { return (CardSort.ESortAttr)m_SortBtnId[1].SortIdx; }
		set { }
	}

	/// <summary>
	/// 初期化関数.
	/// </summary>
	public void Init()
	{
		// リストの準備
		m_SortBtnId = new ZMESendSortMessage[2];
		// Both slots start with index 0 and an empty label, so isSelected reports false until a
		// choice arrives.
		m_SortBtnId[0] = new ZMESendSortMessage(0, string.Empty);
		m_SortBtnId[1] = new ZMESendSortMessage(0, string.Empty);

		// Called with false, this leaves the active type unchanged.
		SetDisp(false);
	}

	/// <summary>
	/// 表示処理処理.
	/// </summary>
	public void SetDisp(bool disp)
	{
		// When showing, the later call wins, so the active type ends as eAttribute.
		SetDisp(disp, ESortType.eStatus);
		SetDisp(disp, ESortType.eAttribute);
	}

	/// <summary>
	/// 表示処理処理.
	/// </summary>
	public void SetDisp(bool disp, ESortType type)
	{
		// 表示しないならスルー
		if (!disp)
			return;

		// 採用リストを切り替え
		m_ActiveType = type;
	}

	/// <summary>
	/// ソートインデックスセット処理.
	/// </summary>
	public void SetSortListIdx(ZMESendSortMessage sortVal)
	{
		// Writes into whichever slot SetDisp last made active.
		m_SortBtnId[(int)m_ActiveType] = sortVal;
	}

	/// <summary>
	/// ソートインデックスセット処理.
	/// </summary>
	public void SetSortListIdx(ESortType type, ZMESendSortMessage sortVal)
	{
		m_SortBtnId[(int)type] = sortVal;
	}

	/// <summary>
	/// ソートのラベルを取得.
	/// </summary>
	public string GetSelectedSortText(ESortType type)
	{
		return m_SortBtnId[(int)type].SortLabel;
	}

	/// <summary>
	/// いずれかのソートでナンカセットされているかどうか.
	/// </summary>
	public bool isSelected(ESortType type)
	{
		// True once the slot's label is non-empty.
		return m_SortBtnId[(int)type].isSelected;
	}
}
