/// <summary>
/// デッキ選択時の情報を一時的に記録する
/// </summary>
public class UIDeckTopMenuModel
{
	/// <summary>
	/// Dirty flags. They stay set until the matching Is...Update call reads them.
	/// </summary>
	bool m_IsFieldUpdate = false;
	bool m_IsArenaUpdate = false;

	// Field 初期化
	int m_FieldIndex = 0;

	// Arena 初期化
	int m_ArenaIndex = 1;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( int fieldIndex, int arenaIndex )
	{
		m_FieldIndex = fieldIndex;
		m_ArenaIndex = arenaIndex;
	}

	/// <summary>
	/// 情報を更新
	/// </summary>
	public void UpdateIndex( int fieldIndex, int arenaIndex )
	{
		// Compares with the old index before overwriting it. The flags are only ever set here,
		// never cleared.
		if( m_FieldIndex != fieldIndex ){
			m_IsFieldUpdate = true;
		}
		if( m_ArenaIndex != arenaIndex ){
			m_IsArenaUpdate = true;
		}

		m_FieldIndex = fieldIndex;
		m_ArenaIndex = arenaIndex;
	}

	/// <summary>
	/// フィールドが更新されているか
	/// </summary>
	public bool IsFieldUpdate()
	{
		// Reading the flag clears it, so each change reports true exactly once.
		if( m_IsFieldUpdate ){
			m_IsFieldUpdate = false;
			return true;
		}

		return false;
	}

	/// <summary>
	/// 収録が更新されているか
	/// </summary>
	public bool IsArenaUpdate()
	{
		if( m_IsArenaUpdate ){
			m_IsArenaUpdate = false;
			return true;
		}

		return false;
	}
}
