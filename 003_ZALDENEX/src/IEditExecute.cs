using UnityEngine;
using System;


/// <summary>
/// デッキ編集画面での処理基底クラス
/// </summary>
public abstract class IEditExecute
{
	//-----------------------------------------------------------------------
	// 処理後に返す返答.
	//-----------------------------------------------------------------------
	public enum EExecResult
	{
		eRetExitScene,  // シーンから戻ります.
		
		eRetModeTop,	// 防衛デッキの画面に戻ります.
		eRetModeEdit,	// デッキ変更画面に遷移します.
		eRetModeDetail,	// 詳細画面に遷移します.
		
		eRetEmpty,      // 何もない
	};


	//-----------------------------------------------------------------------
	// 自身のクラスを一意に特定する列挙.
	//-----------------------------------------------------------------------
	public enum EExecType
	{
		eTypeTop,		// 上段初期
		eTypeEdit,		// 編集画面
		eTypeDetail,	// 詳細
		eTypeEmpty,		// 空
	};


	//-----------------------------------------------------------------------
	// モード保持配列のインデックス.
	//-----------------------------------------------------------------------
	private enum EExecTypeArr
	{
		eIdxMine = 0,  // 自身
		eIdxPrev = 1,  // 1つ前に処理したクラスモード
		/// <summary>
		/// Used to store the next mode (NextType), set by SetNextExecMode.
		/// </summary>
		eIdxReserve,   // 予約
		eIdxNum,
	};

    #region Member
	// モード管理クラスからポインタを渡し
	// 次以降のモード遷移に必要な情報を保持.
	private DeckEditContext m_Context;
    #endregion

    #region Method
	/// <summary>
	/// Runs with no mode object, so ModeObject is null for such an instance.
	/// </summary>
	public IEditExecute() : this( EExecType.eTypeEmpty, null ){}

	// 処理しているクラスのモードを保持するやつ
	private EExecType[]	m_Type = new EExecType[(int)EExecTypeArr.eIdxNum];

	private bool m_bReturn;
	private bool m_bRetBlock;

	private GameObject m_ModeObj;

	//-----------------------------------------------------------------------
	/**
	 * ..ctor.
	 * 
	 * @param[in]  type    タイプ.
	 * @param[in]  modeObj このモード表示に必要な情報が入ってるやつ
	 */
	//-----------------------------------------------------------------------
	protected IEditExecute( EExecType type, GameObject modeObj )
	{
		// 自身のモードを登録し
		m_Type[(int)EExecTypeArr.eIdxMine] = type;

		// 1つ前のモード
		m_Type[(int)EExecTypeArr.eIdxPrev] = EExecType.eTypeEmpty;

		// 2つ前のモード(予約)
		m_Type[(int)EExecTypeArr.eIdxReserve] = EExecType.eTypeEmpty;
		
		m_ModeObj = modeObj;
	}


	//=======================================================================
	// アクセサ
	//=======================================================================

	
	/// <summary>
	/// 共有コンテキスト.
	/// </summary>
	public DeckEditContext ExecContext
	{
		set{ m_Context = value; }
		get{ return m_Context; }
	}


	/// <summary>
	/// 自身のタイプを返します.
	/// </summary>
    public EExecType Type
	{
		get{ return m_Type[(int)EExecTypeArr.eIdxMine]; }
	}
	
	/// <summary>
	/// 画面を切り替える前のモードタイプを返します.
	/// </summary>
	protected EExecType PrevType
	{
		set{ m_Type[(int)EExecTypeArr.eIdxPrev] = value; }
		get{ return m_Type[(int)EExecTypeArr.eIdxPrev]; }
	}

	/// <summary>
	/// 次に移行するモードタイプを返します.
	/// </summary>
	protected EExecType NextType
	{
		set{ m_Type[(int)EExecTypeArr.eIdxReserve] = value; }
		get{ return m_Type[(int)EExecTypeArr.eIdxReserve]; }
	}

	
	/// <summary>
	/// 戻るなのか？
	/// </summary>
	protected bool isReturn
	{
		get{ return m_bReturn; }
	}
	
	/// <summary>
	/// 戻るボタン押下後の処理を止める？
	/// </summary>
	protected bool ReturnBlock
	{
		get
		{
			// Always returns false whatever was set. Only TapReturn reads m_bRetBlock.
			return false;
		}
		set
		{
			m_bRetBlock = value;
		}
	}
	
	/// <summary>
	/// 対象のモードオブジェクト
	/// </summary>
	protected GameObject ModeObject
	{
		get
		{
			return m_ModeObj;
		}
	}


	//=======================================================================
	// 内部メソッド
	//=======================================================================
	/// <summary>
	/// 初回初期化.
	/// </summary>
	public void Setup()
	{
		// Clears the return flag. Nothing shown here clears it again, so after TapReturn the flag
		// stays set until Setup is called.
		m_bReturn = false;
	}

	/// <summary>
	/// 1つ前のモードタイプを指定.
	/// </summary>
	/// 
	/// <param name="prevExec">前回のクラス.</param>
	public void SetPrevExecMode( ref IEditExecute prevExec )
	{
		if( prevExec == null )
		{
			this.PrevType = EExecType.eTypeEmpty;
			return;
		}

		this.PrevType = prevExec.Type;
	}


	/// <summary>
	/// 次のモードタイプを指定.
	/// </summary>
	/// 
	/// <param name="nextExec">次のクラス.</param>
	public void SetNextExecMode( ref IEditExecute nextExec )
	{
		if( nextExec == null )
		{
			this.NextType = EExecType.eTypeEmpty;
			return;
		}

		this.NextType = nextExec.Type;
	}
	
	/// <summary>
	/// 戻るボタン.
	/// </summary>
	public void TapReturn()
	{
		if( !m_bRetBlock )
		{
			// A return tap is ignored while m_bRetBlock is set.
			m_bReturn = true;
		}
	}

	
	/// <summary>
	/// 初期化.
	/// </summary>
	public abstract void Init();

	/// <summary>
	/// 開始.
	///  
	/// @note  前回のModeから現在のModeへ移行した際に呼ばれる
	/// </summary>
	public abstract void Start();

	/// <summary>
	/// 更新.
	/// eventerから作られた
	/// </summary>
    public abstract EExecResult Update( EventNoticer eventer );

	/// <summary>
	/// 終了.
	/// </summary>
	public abstract void Close();
	#endregion
}
