/// <summary>
/// Holds the icons the player has unlocked, replaced whole from a server icon list; single-icon
/// messages are ignored. Init (through Reset) must run before the checks, which scan linearly by
/// IconTemplateId. CheckUnLock reports whether a template is held, and CheckNeverSet also needs
/// that icon's IsNew to be nonzero, giving false for templates not held.
/// </summary>
public class PlayerIconInfo
{
	IconInfo[] m_IconAry;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public PlayerIconInfo()
	{
	}

	public void Init()
	{
		Reset();
	}

	public void Dispose()
	{
		if ( m_IconAry != null ) {
			for ( int i = 0; i < m_IconAry.Length; i++ ) {
				if ( m_IconAry[i] != null ) {
					m_IconAry[i] = null;
				}
			}

			m_IconAry = null;
		}
	}

	public void Reset()
	{
		m_IconAry = new IconInfo[ 0 ];
	}

	public bool CheckUnLock( int templateID )
	{
		bool ret = false;

		for ( int i = 0; i < m_IconAry.Length; i++ ) {
			if ( m_IconAry[i].IconTemplateId == templateID ) {
				ret = true;
				break;
			}
		}

		return ret;
	}

	public bool CheckNeverSet( int templateID )
	{
		bool ret = false;

		for ( int i = 0; i < m_IconAry.Length; i++ ) {
			if ( m_IconAry[i].IconTemplateId == templateID ) {
				if ( m_IconAry[i].IsNew != 0 ) {
					ret = true;
				}
				break;
			}
		}

		return ret;
	}

	public void UpdateFrom( ZALDENEX.Net.RocIconList rocIconList )
	{
		// A null message keeps the current icons unchanged.
		if ( rocIconList == null ) {
			return;
		}

		m_IconAry = new IconInfo[ rocIconList.IconList.Length ];

		for ( uint i = 0; i < m_IconAry.Length; i++ ) {
			m_IconAry[i] = IconInfo.CreateIcon( rocIconList.IconList[i] );
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocIcon rocIcon )
	{
		// 仕様変更によりアイコンは一括GetのみになったのでReから得られるRocIconには意味がないので無視します
	}
}
