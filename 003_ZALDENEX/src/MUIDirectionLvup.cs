using UnityEngine;

/// <summary>
/// Level-up display of the mission: shows the old and new level and the experience still needed,
/// and plays for a fixed time after StartAnim.
/// </summary>
public class MUIDirectionLvup : MonoBehaviour
{
	private const float ANIM_TIME = 2.0f;

	private UILabel m_Label;
	private string m_Format;
	private float m_Time;

	public bool isAnim { get; private set; }

	public int PrevLv { get; private set; }
	public int NewLv { get; private set; }
	public int NeedExp { get; private set; }

	/// <summary>
	/// label: where the levels are written (null: the first label under this object); format:
	/// text with {0} old level, {1} new level, {2} experience needed (empty: "Lv{0} → Lv{1}").
	/// </summary>
	public void Init( UILabel label, string format )
	{
		m_Label		= ( label != null ) ? label : GetComponentInChildren<UILabel>();
		m_Format	= string.IsNullOrEmpty( format ) ? "Lv{0} → Lv{1}" : format;
		isAnim		= false;
	}

	public void Set( int prevLv, int newLv, int needExp )
	{
		PrevLv	= prevLv;
		NewLv	= newLv;
		NeedExp	= needExp;
		if( m_Label != null )
		{
			m_Label.text = string.Format( m_Format, prevLv, newLv, needExp );
		}
	}

	/// <summary>Level states before and after (mission player level-up).</summary>
	public void Set( LvupDefine.PlayerLvState prev, LvupDefine.PlayerLvState next, int needExp )
	{
		Set( prev != null ? prev.Lv : 0, next != null ? next.Lv : 0, needExp );
	}

	public void StartAnim()
	{
		m_Time	= 0f;
		isAnim	= true;
	}

	private void Update()
	{
		if( !isAnim )
		{
			return;
		}
		m_Time += AppMng.DeltaTime;
		if( m_Time >= ANIM_TIME )
		{
			isAnim = false;
		}
	}
}
