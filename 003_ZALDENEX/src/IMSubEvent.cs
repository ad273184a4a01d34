/*
 * Drives a sub-event through two steps: the first Exec call runs Init, later calls run SubExec,
 * and Exec returns false once Close clears the running flag.
 */
using UnityEngine;

public abstract class IMSubEvent
{
	// ステップ
	private enum EStep
	{
		eInit,
		eExec,
	}

	private EStep m_Step = new EStep();

	/// <summary>イベントを実行するサブイベントかどうか</summary>
	private bool _isExec = false;

	protected abstract void SubExec();
	
	public IMSubEvent( bool isExec)
	{
		_isExec = isExec;
	}

	public bool Exec()
	{
		if( _isExec==false ){ return false; }

		switch (m_Step)
		{
		case EStep.eInit:
			Init();
			m_Step = EStep.eExec;
			break;

		case EStep.eExec:
			SubExec();
			break;
		}
		return _isExec;
	}

	// サブイベント処理終了
	protected void Close()
	{
		_isExec = false;
	}	
	

	//================================================================================.
	// 継承クラス共通関数群

	// 初期化.
	protected virtual void Init()
	{
		// Without an override, the very first Exec call already returns false.
		Close();
	}
}
